/*
 * Moves the player between two fixed heights by teleporting rather than by moving a lift object.
 * startThangMay stops the action buttons, zeroes the player's velocity and runs the ride
 * coroutine. After a further 1 s, stopThangMay restores the buttons, sets koHoatDongNua and clears
 * controlPlayer, so every later start needs a newly assigned player.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ThangMayMap5 : MonoBehaviour {
	public bool koHoatDongNua;
	public bool active;
	public ControlPlayer controlPlayer;
	private float yCu;
	public float heightUpTM = 4.8f;
	public float yDungT = 0.6f, yDungD = 4.4f;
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
		StartCoroutine (startThangMayMap5 ());
	}
	IEnumerator startThangMayMap5()
	{
		bool isDuoi = false;
		// Players below y 4 count as isDuoi; e.g. a player at y 1 is set to yDungD (4.4) and, 2 s
		// later, to yDungT (0.6), while a player at y 5 takes the reverse path.
		if (ControlCreate.player.transform.position.y < 4f) {
			controlPlayer.transform.position = new Vector3 (transform.position.x, yDungD, controlPlayer.transform.position.z);
			isDuoi = true;
		} else {
			isDuoi = false;
			controlPlayer.transform.position = new Vector3 (transform.position.x, yDungT, controlPlayer.transform.position.z);
		}
		controlPlayer.isEffectBoddy = true;
		yield return new WaitForSeconds (2f);
		if (isDuoi) {
			controlPlayer.transform.position = new Vector3 (transform.position.x, yDungT, controlPlayer.transform.position.z);
		} else {
			controlPlayer.transform.position = new Vector3 (transform.position.x, yDungD, controlPlayer.transform.position.z);
		}
		yield return new WaitForSeconds (1f);
		stopThangMay ();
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
