/*
 * Declares a component that holds six land prefab references, a list of shown land objects and a
 * list of ItemLandInfo records. ItemLandInfo is a plain data class for one land segment: its kind,
 * its game objects, position, floor index, size and a show flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateMapTrenKhong : MonoBehaviour {

	GameObject prefabLandNgangTren;
	GameObject prefabLandNgangDuoi;
	GameObject prefabLandDocXuong;
	GameObject prefabLandDocLen;
	GameObject prefabLandDe1;
	GameObject prefabLandDe2;

	List<GameObject> arrPrefabLandShow = new List<GameObject>();

	List<ItemLandInfo> arrLandInfo = new List<ItemLandInfo>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/// <summary>
/// Not a MonoBehaviour, so instances are made with new rather than attached to game objects.
/// </summary>
public class ItemLandInfo {
	public enum TYPE_LAND_INFO{
		NGANG_DUOI,
		NGANG_TREN,
		LEN,
		XUONG,
		DE,
		TREN_NGANG_DUOI,
		TREN_XUONG,
		TREN_LEN
	}

	public TYPE_LAND_INFO typeInfo;
	/// <summary>
	/// Starts as an empty list, so objects can be added without a null check.
	/// </summary>
	public List<GameObject> listLand = new List<GameObject>();
	public float positionLandX;
	public float positionLandY;
	public int indexTang;
	public float width;
	public float height;
	public bool checkShow;
}
