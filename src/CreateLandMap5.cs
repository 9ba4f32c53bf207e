/*
 * Reuses this object's existing children as a strip. Each frame, any child more than 4 units
 * behind the camera is moved to the widthMap cursor, which starts at 16.08 and advances by 2.01.
 * Start derives hesoSpeed from ControlCreate.rangeMap. A tile-or-gap builder and an obstacle
 * spawner, both working from the same cursor, follow the same pattern as in map four.
 */
using UnityEngine;

public class CreateLandMap5 : MonoBehaviour {
	public Camera camera;
	private float widthMap = 16.08f;
	private float hightMap = 6.46f;

	private float hesoSpeed;
	private int countLand;
	
	private int typeNgangDuoi;

	// Use this for initialization
	void Start () {
		// The share of the range left after 8 units; for a rangeMap of 100 this gives 0.92.
		hesoSpeed = (ControlCreate.rangeMap - 8f) / ControlCreate.rangeMap;
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0; i<this.transform.childCount; i++) {
			if(this.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 4f) {
				// Moved children go to y 0 at the cursor, the first to 16.08 and the next to
				// 18.09.
				this.transform.GetChild(i).transform.localPosition = new Vector3(widthMap, 0f, 0f);
				widthMap += 2.01f;
			}
		}
	}

	void createLandElement() {
		GameObject land = null;
		
		if(widthMap >= ControlCreate.rangeMap && CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.END_GAME) {
			return;
		}

		// The same tile-or-gap choice as the map four builder, without the player height check or
		// ThangMay.
		if(typeNgangDuoi <= 3 ) {
			land = Instantiate(Resources.Load("LandElement/Map4/LandTrenMap1" , typeof(GameObject))) as GameObject;
			typeNgangDuoi =  Random.Range(0, 5);
		} else if(typeNgangDuoi >= 4) {
			int numRand = Random.Range(1, 4);
			widthMap += 2.01f * numRand;
			typeNgangDuoi = 0;
		}

		if(land != null) {
			land.transform.parent = this.transform;
			land.transform.localPosition = new Vector3(widthMap, hightMap,0f);
			widthMap += 2.01f;
		}
	}

	/// <summary>
	/// Every fourth call, with a 1 in 2 chance, places one of five obstacles 1 unit past the cursor
	/// and 3 units above the tile row.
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
}
