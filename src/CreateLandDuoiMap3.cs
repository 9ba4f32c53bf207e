/*
 * Scrolls the layered scenery of a map. The background follows the player with a parallax factor.
 * The direct children and group4 hold ground tiles that jump ahead once they fall behind the
 * camera, while group1 and group3 hold pieces that are destroyed and replaced with random prefabs.
 * group2's two children drift and leapfrog each other. Start also assigns the map music and plays
 * it when music is on.
 */
using UnityEngine;

public class CreateLandDuoiMap3 : MonoBehaviour {
	public Camera camera;
	public GameObject bg;
	private float widthD = 14.07f;

	public GameObject group1;
	public GameObject group2;
	public GameObject group3;
	public GameObject group4;

	float wGroup2 = 18.09f;
	float wGroup3 = 12.06f;
	float wGroup4 = 12.06f;

	private float hesoSpeed;


	public AudioClip musicBg;
	// Use this for initialization
	void Start () {
		// With rangeMap 100, hesoSpeed = 92 / 100 = 0.92, so the background moves at 92% of the
		// player's x until it nears the map end.
		hesoSpeed = (ControlCreate.rangeMap - 8f) / (ControlCreate.rangeMap);
		GetComponent<AudioSource> ().clip = musicBg;
		if(GameSetting.isMusicOn())
			GetComponent<AudioSource> ().Play ();
	}

	// Update is called once per frame
	void Update () {
		if (ControlCreate.player != null && bg != null) {
			// Once the background reaches rangeMap - 9.5, it locks to the player at a fixed offset
			// of -9.5.
			if(bg.transform.localPosition.x<ControlCreate.rangeMap -9.5f)
				bg.transform.localPosition = new Vector3(((hesoSpeed))*ControlCreate.player.transform.position.x -1.5f, 5.58f, 0);
			else
			bg.transform.localPosition = new Vector3(ControlCreate.player.transform.position.x -9.5f, 5.58f, 0);
		}

		for (int index = 0; index < transform.childCount; index++) {
			if (transform.GetChild (index).transform.localPosition.x < camera.transform.position.x - 4f) {
				// Tiles are reused rather than destroyed: each passed tile jumps to widthD, which
				// then grows by one tile width of 2.01.
				transform.GetChild(index).transform.localPosition =new Vector3(widthD, 0,0) ;
				widthD += 2.01f;

			}	
		}
		for (int index = 0; index < group4.transform.childCount; index++) {
			if (group4.transform.GetChild (index).transform.localPosition.x < camera.transform.position.x - 4f) {
				group4.transform.GetChild(index).transform.localPosition =new Vector3(wGroup4, 0,0) ;
				wGroup4 += 2.01f;

			}	
		}

		for (int index = 0; index < group1.transform.childCount; index++) {
			// Trees use a wider 7-unit margin. Replacements are cay1 to cay3, placed at the
			// wGroup2 counter and spaced 6.03 apart.
			if (group1.transform.GetChild (index).transform.localPosition.x < camera.transform.position.x - 7f) {
				Destroy ( group1.transform.GetChild (index).gameObject);
				if (group1.transform.childCount < 4) {
					int pRandom = Random.Range (1, 4);
					GameObject group1Child = Instantiate (Resources.Load ("BgMap3/cay" + pRandom, typeof(GameObject))) as GameObject;
					group1Child.transform.parent = group1.transform;
					group1Child.transform.localPosition =new Vector3(wGroup2, 0,0) ;
					wGroup2 += 6.03f;
				}
			}	
		}

		for (int index = 0; index < group3.transform.childCount; index++) {
			if (group3.transform.GetChild (index).transform.localPosition.x < camera.transform.position.x - 4f) {
				Destroy ( group3.transform.GetChild (index).gameObject);
				if (group3.transform.childCount < 4) {
					int pRandom = Random.Range (1, 4);
					// Random.Range(1, 4) over integers gives 1, 2 or 3; the replacements are
					// spaced 4.02 apart.
					GameObject group3Child = Instantiate (Resources.Load ("BgMap3/hr" + pRandom, typeof(GameObject))) as GameObject;
					group3Child.transform.parent = group3.transform;
					group3Child.transform.localPosition =new Vector3(wGroup3, 0,0) ;
					wGroup3 += 4.02f;
				}
			}	
		}

		if (group2 != null) {
			Vector3 oldPos = group2.transform.position;
			// The drift is multiplied by ControlCreate.isPause, which the pause popup sets to 0
			// when paused, so the layer stops.
			group2.transform.position = new Vector3 (oldPos.x + 0.005f * ControlBg.speed*(ControlCreate.isPause), oldPos.y, oldPos.z);
			// Each of the two children is 9.99 wide; whichever falls 10 units behind the camera
			// moves to just after the other.
			if (group2.transform.GetChild (0).position.x < camera.transform.position.x-10f) {
				group2.transform.GetChild (0).localPosition = new Vector3 (group2.transform.GetChild (1).localPosition.x + 9.99f, 0, 0);
			}

			if (group2.transform.GetChild (1).position.x < camera.transform.position.x-10f) {
				group2.transform.GetChild (1).localPosition = new Vector3 (group2.transform.GetChild (0).localPosition.x + 9.99f, 0, 0);
			}
		}
	}



}
