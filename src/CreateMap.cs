using UnityEngine;
using System.Collections.Generic;
public class CreateMap : MonoBehaviour {
	public Camera camera;
	private tk2dCamera tk2dCameraO;
	public float rangeMap = 5000f;
	public float rangeStart = 0; // khzoi diem bat dau
	public float rangeTaoTruoc = 200; //bat dau tao truoc * noi bat dau tao prefab neu camere bat dau tro toi
	public float rangeMinShow;
	public float minRageTowPrefab; //khoang cach giua hai prefab o hai truc x,z

	public List<GameObject> arrPrefab; // mang cac prefab o duoi dat
	public float maxRageTowPrefab = 100f; // khoang cach lon nhat giua hai prefab o hai truc x,z
	public float rangeHeightTowPrefab = 50; // do chenh lech cao do giua cac prefab*

	private List<Vector3> arrPosition = new List<Vector3>();// vi tri tao cac vat the tren prefab*
	public GameObject parentLandTide;
	private List<int> arrIndexLand = new List<int>();
	private List<GameObject> arrPrefabLandShow = new List<GameObject>();
	// Use this for initialization
	void Start () {
		tk2dCameraO = camera.GetComponent<tk2dCamera>();
		foreach (GameObject prefabO in arrPrefab) {
			prefabO.GetComponent<InfoPrefabLand>().setupBefore();
		}
		createRandonMap();
	}
	
	// Update is called once per frame
	void Update () {
		updateShowLand();
	}
	
	void createRandonMap() {
		float xNow = rangeStart;
		
		while(xNow < rangeMap)
		{
			int indexPrefab = Random.Range(0, arrPrefab.Count);
			float y = 0;
			
			if(arrPosition.Count == 0) {
				y = 0;
			}else
			{
				float dy = Random.Range(0, rangeHeightTowPrefab);
				y = arrPosition[arrPosition.Count - 1].y + dy;
				
				float dx = Random.Range(minRageTowPrefab, maxRageTowPrefab);
				xNow += dx;
			}
			
			arrIndexLand.Add(indexPrefab);
			arrPosition.Add(new Vector3(xNow,y,0));
			InfoPrefabLand prefabInfo = arrPrefab[indexPrefab].GetComponent<InfoPrefabLand>();
			
			xNow += prefabInfo.prefabWidth;
		}
	}
	
	void updateShowLand() {
		float xEnd = camera.gameObject.transform.position.x + tk2dCameraO.nativeResolutionWidth + rangeTaoTruoc;
		
		float xStart = camera.gameObject.transform.position.x - rangeMinShow;
		
		for(int i = 0; i < arrPosition.Count; i++) {
			if(arrPosition[i].z == 0) {
				InfoPrefabLand prefabInfo = arrPrefab[arrIndexLand[i]].GetComponent<InfoPrefabLand>();
				if(arrPosition[i].x + prefabInfo.prefabWidth >= xStart) {
					if(arrPosition[i].x <= xEnd) {
						arrPosition[i] = new Vector3(arrPosition[i].x,arrPosition[i].y,1);
						
						int indexPrefabRan = arrIndexLand[i];
						GameObject objClone = (GameObject) Instantiate(arrPrefab[indexPrefabRan]);
						objClone.transform.parent = parentLandTide.transform;
						objClone.transform.position = new Vector3(arrPosition[i].x,arrPosition[i].y, objClone.transform.position.z + parentLandTide.transform.position.z);
						objClone.SetActive(true);
						arrPrefabLandShow.Add(objClone);
					}
				}
			}

			if(arrPosition[i].x > xEnd) {
				break;
			}
		}
	}
	
	void updateDestroyLand() {
	}
}
