/*
 * Moves the object 2 units along x and back forever with exponential easing, starting after a 0.1
 * s delay.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		//just an easy way to get a gameObject loop 3D test objects as an example...
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType",  "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
	
}
