/*
 * Tags a land sprite with its kind and size; setupBefore measures the tk2d sprite's untrimmed
 * bounds and overwrites width and height with the box's extent on each axis.
 */
using UnityEngine;

public class LandTideScript : MonoBehaviour {


	public enum TYPE_LAND{
		NGANG_DUOI,
		NGANG_TREN,
		DOC_LEN,
		DOC_XUONG,
		DE,
		TREN_NGANG_DUOI,
		TREN_DOC_LEN,
		TREN_DOC_XUONG
	}

	public TYPE_LAND typeLand;
	public float width;
	public float height;
	public bool checkDestroyRigidbody;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setupBefore(){
		Bounds bounds = gameObject.GetComponent<tk2dSprite>().GetUntrimmedBounds();
		height = (bounds.max.y - bounds.min.y);
		width = (bounds.max.x - bounds.min.x);
	}
}
