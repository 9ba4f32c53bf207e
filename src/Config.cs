using UnityEngine;

public class Config : MonoBehaviour {

	/*
	 * status Music(0: off, 1:on)
	 */
	public static int music = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
