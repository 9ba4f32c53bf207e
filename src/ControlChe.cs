/*
 * Fades the assigned sliced sprite's alpha up and down between 0.4 and 0.7, moving 0.02 per frame
 * and turning at each bound; resetControlChe restarts the cycle from 0.4, rising.
 */
using UnityEngine;

public class ControlChe : MonoBehaviour {

	public tk2dSlicedSprite sprite;
	private float aMin = 0.4f;
	private float aMax = 0.7f;
	/// <summary>
	/// True while alpha is rising, false while falling.
	/// </summary>
	private bool isLen = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Color c = sprite.color;
		if(isLen == true){
			c.a += 0.02f;
			if(c.a >= aMax){
				isLen = false;
				c.a = aMax;
			}
			sprite.color = c;
		}else{
			c.a -= 0.02f;
			if(c.a <= aMin){
				isLen = true;
				c.a = aMin;
			}
			sprite.color = c;
		}
	}

	public void resetControlChe(){
		Color c = sprite.color;
		c.a = aMin;
		sprite.color = c;
		isLen = true;
	}
}
