/*
 * Holds a numeric id and a string field, with no behaviour of its own.
 */
using UnityEngine;

public class ReadLanguge : MonoBehaviour {
	public int id;
	public string SHOP = string.Empty;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
