/*
 * Start enables the map chosen by CreateMapDuoiDat.indexMap1: 0 and 1 both give map1, and 5 also
 * registers map5 as ControlCreate.Instance.bgMap5. Any other value enables no map. Afterwards the
 * CreateMapDuoiDat component on objecCreateDuoiDat is enabled.
 */
using UnityEngine;

public class ControlMap : MonoBehaviour {



    public GameObject map1;
    public GameObject map2;
    public GameObject map3;
	public GameObject map4;
	public GameObject map5;
    public GameObject objecCreateDuoiDat;
    // Use this for initialization
    void Start() {
        switch(CreateMapDuoiDat.indexMap1){
            case 0:
				map1.SetActive(true);
				break;
            case 1:
                map1.SetActive(true);
                break;
            case 2:
                map2.SetActive(true);
                break;
            case 3:
                map3.SetActive(true);
                break;
		case 4:
			map4.SetActive(true);
			break;
		case 5:
			map5.SetActive(true);
			ControlCreate.Instance.bgMap5 = map5;
			break;
        }

        objecCreateDuoiDat.GetComponent<CreateMapDuoiDat>().enabled = true;
    }

    // Update is called once per frame
    void Update() {

    }
}
