/*
 * Scrolls the layered scenery of a map. The background tracks the camera at height 7.2 until it
 * passes rangeMap - 9.5. Ground tiles under this object jump ahead once passed. group4 and group3
 * are pruned once behind the camera and topped up with random prefabs. group2's two children drift
 * and swap places.
 */
using UnityEngine;

public class CreateLandDuoiMap4 : MonoBehaviour {
    public Camera camera;
    public GameObject bg;
    private float widthD = 14.07f;

    public GameObject group2;
    public GameObject group3;
    public GameObject group4;

    float wGroup2 = 18.09f;
    float wGroup3 = 12.06f;
    float wGroup4 = 16.08f;

    private float hesoSpeed;
    // Use this for initialization
    void Start () {
        hesoSpeed = (ControlCreate.rangeMap - 8f) / (ControlCreate.rangeMap);
    }

    // Update is called once per frame
    void Update () {
        if (ControlCreate.player != null && bg != null) {
            // Past rangeMap - 9.5 the background switches to the player's x minus 9.5, at height
            // 5.58.
            if(bg.transform.localPosition.x<ControlCreate.rangeMap -9.5f)
                bg.transform.localPosition = new Vector3((camera.transform.position.x), 7.2f, 0);
            else
                bg.transform.localPosition = new Vector3(ControlCreate.player.transform.position.x -9.5f, 5.58f, 0);
        }

        for (int index = 0; index < transform.childCount; index++) {
            if (transform.GetChild (index).transform.localPosition.x < camera.transform.position.x - 4f) {
                // Each passed tile is reused at widthD, which grows by one tile width of 2.01.
                transform.GetChild(index).transform.localPosition =new Vector3(widthD, 0,0) ;
                widthD += 2.01f;

            }	
        }
        for (int index = 0; index < group4.transform.childCount; index++) {
            if (group4.transform.GetChild (index).transform.localPosition.x < camera.transform.position.x - 5f) {
                Destroy ( group4.transform.GetChild (index).gameObject);

            }	
        }
        // The refill sits outside the removal loop, so it adds at most one piece per frame until
        // five exist. Each piece is bgdat1 or bgdat2, since Random.Range(1, 3) yields 1 or 2, and
        // pieces are spaced 4.02 apart.
        if (group4.transform.childCount < 5) {
            int pRandom = Random.Range (1, 3);
            Debug.Log (pRandom);
            GameObject group4Child = Instantiate (Resources.Load ("BgMap4/bgdat" + pRandom, typeof(GameObject))) as GameObject;
            group4Child.transform.parent = group4.transform;
            group4Child.transform.localPosition =new Vector3(wGroup4, 0,0) ;
            wGroup4 += 4.02f;
        }

        for (int index = 0; index < group3.transform.childCount; index++) {
            if (group3.transform.GetChild (index).transform.localPosition.x < camera.transform.position.x - 9f) {
                Destroy ( group3.transform.GetChild (index).gameObject);
            }	
        }
        // Keeps up to three far-layer pieces, bg1 or bg2, spaced 8.02 apart; removal waits until a
        // piece is 9 units behind the camera.
        if (group3.transform.childCount < 3) {
            int pRandom = Random.Range (1, 3);
            GameObject group3Child = Instantiate (Resources.Load ("BgMap4/bg" + pRandom, typeof(GameObject))) as GameObject;
            group3Child.transform.parent = group3.transform;
            group3Child.transform.localPosition =new Vector3(wGroup3, 0,0) ;
            wGroup3 += 8.02f;
        }

        if (group2 != null) {
            Vector3 oldPos = group2.transform.position;
            // The drift is scaled by ControlCreate.isPause, so it stops while that value is 0.
            group2.transform.position = new Vector3 (oldPos.x + 0.005f * ControlBg.speed*(ControlCreate.isPause), oldPos.y, oldPos.z);
            // The two children leapfrog with a 12-unit margin and 11.07 spacing.
            if (group2.transform.GetChild (0).position.x < camera.transform.position.x-12f) {
                group2.transform.GetChild (0).localPosition = new Vector3 (group2.transform.GetChild (1).localPosition.x + 11.07f, 0, 0);
            }

            if (group2.transform.GetChild (1).position.x < camera.transform.position.x-12f) {
                group2.transform.GetChild (1).localPosition = new Vector3 (group2.transform.GetChild (0).localPosition.x + 11.07f, 0, 0);
            }
        }
    }

}
