/*
 * Stores a background piece's size; ControlBg reads width to place pieces end to end.
 */
using UnityEngine;

public class InfoComponentBg : MonoBehaviour {
	
	public int width;
	public int height;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
