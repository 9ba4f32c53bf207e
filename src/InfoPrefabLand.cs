/*
 * Measures a land prefab from its direct children, preparing each one's LandTideScript and sizing
 * the prefab from the rightmost and highest child.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfoPrefabLand : MonoBehaviour {

	public float prefabWidth;

	public float prefabHeight;

	Transform childMaxX;

	Transform childMaxY;

	List<GameObject> listLand = new List<GameObject>();

	// Use this for initialization
	void Start ()
	{
		
	}

	void LateUpdate(){

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Ties keep the first child found. Example: children at x 0 and 4, the second 2 wide, give
	/// prefabWidth 6; with no children both sizes stay as they were.
	/// </summary>
	public void setupBefore(){
		float maxX = float.MinValue;
		float maxY = float.MinValue;
		foreach(Transform child in transform){
			child.GetComponent<LandTideScript>().setupBefore();
			if(child.position.x > maxX){
				maxX = child.position.x;
				childMaxX = child;
			}
			if(child.position.y > maxY){
				maxY = child.position.y;
				childMaxY = child;
			}
		}
		if(childMaxX!=null && childMaxX.GetComponent<LandTideScript>()!=null){
			prefabWidth =  maxX + childMaxX.GetComponent<LandTideScript>().width;
			prefabHeight =  maxY + childMaxY.GetComponent<LandTideScript>().height;
		}
	}
}
