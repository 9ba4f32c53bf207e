/*
 * Bobs the object by adding speed to its local y each frame and reversing the sign every 0.4
 * seconds.
 */
using UnityEngine;

public class MuiTen : MonoBehaviour {
	
	public float speed = 0.007f;
	private bool isUp;
	private float countTime = 0;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		countTime += Time.deltaTime;
		this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + speed, this.gameObject.transform.localPosition.z);
		// Steps are per frame, so the travel depends on frame rate. At 60 frames per second, about
		// 24 steps of 0.007 give roughly 0.17 units each way.
		if(countTime >= 0.4f)
		{
			if(isUp)
			{
				speed = -speed;
				isUp = false;
				countTime = 0;
			}
			else
			{
				speed = -speed;
				isUp = true;
				countTime = 0;
				
			}
		}
	}
}
