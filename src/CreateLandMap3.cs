/*
 * Builds a row of floor tiles at height 4 using a state machine held in typeNgangDuoi. A segment
 * opens with NgangDuoi1, continues with NgangDuoi2 or NgangDuoi3 pieces and closes with
 * NgangDuoi4. A gap of one to three tile widths follows, and the cycle then restarts. widthMap is
 * the x cursor, advancing 2.01 per tile. Start pre-builds ten elements. Each frame Update destroys
 * children more than 4 units behind the camera and adds one element while fewer than ten remain.
 * In the end-game mode, once the cursor passes ControlCreate.rangeMap, building stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateLandMap3 : MonoBehaviour {
	public Camera camera;
	private float widthMap;
	public GameObject ThangMay;
	private float hightMap = 4f;

	private int oldHome;
	private int countLand;
	/// <summary>
	/// Builder state: 0 start piece, 1 and 2 middle pieces, 3 end piece, 4 gap, 5 finished in
	/// end-game mode.
	/// </summary>
	private int typeNgangDuoi;

	private List<ItemLandInfo> arrLandInfo = new List<ItemLandInfo>();
	private List<ItemLandInfo> arrLandInfoT = new List<ItemLandInfo>();

	void Start () {
		if (CreateMapDuoiDat.indexMap1 != 3) {
			this.gameObject.SetActive (true);
		}
		// The return values are discarded; each Instantiate below loads its prefab again by path.
		Resources.Load("LandElement/Map3/NgangDuoi1");
		Resources.Load("LandElement/Map3/NgangDuoi2");
		Resources.Load("LandElement/Map3/NgangDuoi3");
		Resources.Load("LandElement/Map3/NgangDuoi4");
		for(int i=0; i<10; i++) {
			createLandElement();
		}
	}

	void Update () {
		for(int i=0; i<this.transform.childCount; i++) {
			if(camera != null) {
				// Destroy is deferred to the end of the frame, so childCount stays fixed during
				// this loop and the refill check below still sees the old count.
				if(this.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 4f) {
					Destroy( this.transform.GetChild(i).gameObject);
				}
			}
		}

		if(this.transform.childCount < 10) {
			createLandElement();
		}

		for(int i=0; i<ThangMay.transform.childCount; i++) {
			if(camera != null) {
				if(ThangMay.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 4f) {
					Destroy( ThangMay.transform.GetChild(i).gameObject);
				}
			}
		}
	}

	void createLandElement() {
		GameObject land = null;

		// In end-game mode past rangeMap, a segment in state 0 to 3 gets one closing NgangDuoi4,
		// which falls through and is placed below. State 5 matches no branch, so every later call
		// returns with nothing built.
		if(widthMap >= ControlCreate.rangeMap && CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.END_GAME) {
			if(typeNgangDuoi < 4) {
				land = Instantiate(Resources.Load("LandElement/Map3/NgangDuoi4" , typeof(GameObject))) as GameObject;
			}
			typeNgangDuoi = 5;
			if(land == null) return;
		}
		
		
		if(typeNgangDuoi == 0) {
			land = Instantiate(Resources.Load("LandElement/Map3/NgangDuoi1" , typeof(GameObject))) as GameObject;
			typeNgangDuoi = 1;
		} else if(typeNgangDuoi == 1 || typeNgangDuoi == 2) {
			// The middle piece is NgangDuoi2 or NgangDuoi3. There is then a 3 in 4 chance to stay
			// in the middle and 1 in 4 to move to the end piece, so a segment averages four middle
			// pieces.
			int num = Random.Range(2, 4);
			land = Instantiate(Resources.Load("LandElement/Map3/NgangDuoi" + num , typeof(GameObject))) as GameObject;
			num = Random.Range(0, 4);
			if(num != 0) {
				typeNgangDuoi = 2;
			} else {
				typeNgangDuoi = 3;
			}
		} else if(typeNgangDuoi == 3) {
			land = Instantiate(Resources.Load("LandElement/Map3/NgangDuoi4" , typeof(GameObject))) as GameObject;
			typeNgangDuoi = 4;
		} else if(typeNgangDuoi == 4) {
			// A gap of 1 to 3 tile widths: numRand 2 advances widthMap by 4.02 without placing a
			// tile. Only a one-tile gap gets a ThangMay, set at the gap's start because widthMap
			// has not advanced yet.
			int numRand = Random.Range(1, 4);
			if(numRand == 1) {
				createThangMay();
			}
			widthMap += 2.01f * numRand;
			typeNgangDuoi = 0;
		}
		
		if(land != null) {
			land.transform.parent = this.transform;
			land.transform.localPosition = new Vector3(widthMap, hightMap,0f);
			widthMap += 2.01f;
		}
		
	}

	public void createThangMay() {
		if(ControlCreate.player != null) {
			// No ThangMay is created while the player is at height 4 or above.
			if(ControlCreate.player.transform.localPosition.y >= 4)
				return;
		}
		
		GameObject land = Instantiate(Resources.Load("BgMap3/ThangMay" , typeof(GameObject))) as GameObject;
		land.transform.parent = ThangMay.transform;
		land.transform.localPosition = new Vector3(widthMap, 0f, 0f);	
	}

	/// <summary>
	/// On every fourth call there is a 1 in 2 chance to place one of five obstacle prefabs, chosen
	/// evenly. It goes 1 unit past the cursor, 3 above the tile row and slightly forward in z.
	/// Values 0 to 4 cover every case, so vatcan is set before use.
	/// </summary>
	void createVatCan() {
		countLand ++;

		if(countLand == 4) {
			countLand = 0;
			int num = Random.Range(0, 2);

			if(num == 0) {
				GameObject vatcan = null;
				num = Random.Range(0, 5);
				if(num == 0) {
					vatcan = Instantiate(Resources.Load("VatCan/Barrier" , typeof(GameObject))) as GameObject;
				}
				
				if(num == 1) {
					vatcan = Instantiate(Resources.Load("VatCan/DenGT" , typeof(GameObject))) as GameObject;
				}
				
				if(num == 2) {
					vatcan = Instantiate(Resources.Load("VatCan/MayATM" , typeof(GameObject))) as GameObject;
				}
				
				if(num == 3) {
					vatcan = Instantiate(Resources.Load("VatCan/PoliceCar" , typeof(GameObject))) as GameObject;
				}
				if(num == 4) {
					vatcan = Instantiate(Resources.Load("VatCan/ThungRac" , typeof(GameObject))) as GameObject;
				}
				
				vatcan.transform.parent = this.transform;
				vatcan.transform.localPosition = new Vector3(widthMap + 1f, hightMap + 3f, -0.2f);
			}
		}
	}

	/// <summary>
	/// Has a 1 in 5 chance (num 0 or 1 of 0 to 9) to place a Map2 upper tile 3.3 above the row. Its
	/// world position and its 2.01 by 0.95 size are recorded in arrLandInfoT.
	/// </summary>
	void createLandTop() {
		if(hightMap >= 4) {
			int num = Random.Range(0, 10);
			if(num < 2) {
				GameObject land = Instantiate(Resources.Load("LandElement/Map2/Map2ElementLandNgangTren1" , typeof(GameObject))) as GameObject;
				land.transform.parent = this.transform;
				land.transform.localPosition = new Vector3(widthMap, hightMap + 3.3f, -0.2f);
				
				ItemLandInfo info = new ItemLandInfo();
				info.typeInfo = ItemLandInfo.TYPE_LAND_INFO.TREN_NGANG_DUOI;
				info.positionLandX = land.transform.position.x;
				info.positionLandY = land.transform.position.y;
				info.width = 2.01f;
				info.height = 0.95f;
				arrLandInfoT.Add(info);
			}
		}
	}
}
