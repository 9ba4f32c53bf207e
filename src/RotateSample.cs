/*
 * Rocks the object a quarter turn about x and back forever with easing that overshoots, starting
 * after a 0.4 s delay.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		//just an easy way to get a gameObject loop 3D test objects as an example...
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
	
}
