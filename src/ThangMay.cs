/*
 * Raises objecThang by heightUpTM over three seconds with iTween while the assigned player rides
 * it with action buttons stopped. controlPlayer must be set before startThangMay. stopThangMay
 * runs as iTween's onComplete, restores the buttons, sets koHoatDongNua and clears controlPlayer.
 */
using UnityEngine;

public class ThangMay : MonoBehaviour {
	public GameObject objecThang;
	public bool koHoatDongNua;
	public bool active;
	public ControlPlayer controlPlayer;
	private float yCu;
	public float heightUpTM = 4.8f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	public void startThangMay(){
		active = true;
		controlPlayer.isThangMay = true;
		ControlCreate.Instance.stopActionBtn ();
		controlPlayer.checkActionJump = true;
		controlPlayer.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Velocity is zeroed and the player is placed 1 unit right of this object's x before the
		// ride starts.
		controlPlayer.transform.position = new Vector3 (transform.position.x+1f, controlPlayer.transform.position.y, controlPlayer.transform.position.z);
		iTween.MoveTo(objecThang, iTween.Hash("y", objecThang.transform.position.y+heightUpTM, "time", 3f, "easetype", iTween.EaseType.linear, "onComplete", "stopThangMay"));
	}
	void stopThangMay()
	{
		ControlCreate.Instance.resumeActionBtn ();
		koHoatDongNua = true;
		controlPlayer.isThangMay = false;
		controlPlayer.boActionBlock ();
		active = false;
		controlPlayer = null;
	}
}
