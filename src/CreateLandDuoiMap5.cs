/*
 * Scrolls the layered scenery for map five. Start sets musicBg on the AudioSource and plays it
 * when music is on. Each frame the background follows the player. Direct children of this object
 * that fall behind the camera are moved forward and reused. The children of group1 to group5 and
 * ThangMay are destroyed once they fall a set distance behind the camera. Each group is then
 * topped up from Resources prefabs, placed at that group's own x cursor (wGroupN), which grows by
 * a fixed stride after every spawn.
 */
using UnityEngine;

public class CreateLandDuoiMap5 : MonoBehaviour {
	public Camera camera;
	public GameObject bg;
	public GameObject group1;
	public GameObject group2;
	public GameObject group3;
	public GameObject group4;
	public GameObject group5;
	private float hesoSpeed;
	public GameObject ThangMay;
	public AudioClip musicBg;

	/// <summary>
	/// Running x cursor for reused direct children. It starts at 24.09 and grows by 8.03 each time
	/// a child is moved.
	/// </summary>
	private float widthD = 24.09f;
	/// <summary>
	/// Per-group spawn cursors: each holds the local x for the next prefab of its group and only
	/// ever increases.
	/// </summary>
	private float wGroup1 = 48.18f;
	private float wGroup2 = 48.18f;
	private float wGroup3 = 10f;
	private float wGroup4 = 15.27f;
	private float wGroup5 = 38.54f;

	// Use this for initialization
	void Start () {
		this.GetComponent<AudioSource>().clip = musicBg;
		if(GameSetting.isMusicOn()) {
			this.GetComponent<AudioSource>().Play(); 
		}

		hesoSpeed = 1f;
	}

	public void createThangMay() {
		GameObject land = Instantiate(Resources.Load("BgMap5/TMmap5", typeof(GameObject))) as GameObject;
		land.transform.parent = ThangMay.transform;
		land.transform.localPosition = new Vector3(wGroup4, 0f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(ControlCreate.player != null && bg != null) {
			// Keeps the background 1.7 units left of the player's world x at a fixed height of 5,
			// once both references exist.
			bg.transform.localPosition = new Vector3(ControlCreate.player.transform.position.x - 1.7f,5f,0f);
		}

		for(int i=0; i<this.transform.childCount; i++) {
			if(this.transform.GetChild(i).transform.localPosition.x < camera.transform.position.x - 10f) {
				// A child more than 10 units behind the camera jumps to the cursor, the first to
				// 24.09 and the next to 32.12, so these children are reused rather than destroyed.
				this.transform.GetChild(i).transform.localPosition = new Vector3(widthD, 0f, 0f);
				widthD += 8.03f;
			}
		}

		for(int i=0; i<ThangMay.transform.childCount; i++) {
			if(camera != null) {
				if(ThangMay.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 8f) {
					Destroy( ThangMay.transform.GetChild(i).gameObject);
				}
			}
		}

		for(int i=0; i<group4.transform.childCount; i++) {
			if(group4.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 6f) {
				Destroy( group4.transform.GetChild(i).gameObject);
			}
		}

		// Destroy takes effect after the frame's updates, so this count still includes the
		// children removed above and a replacement arrives on a later frame. At most one piece per
		// group is added per frame.
		if(group4.transform.childCount < 3) {
			GameObject land = Instantiate(Resources.Load("BgMap5/bgdat1", typeof(GameObject))) as GameObject;
			land.transform.parent = group4.transform;
			land.transform.localPosition = new Vector3(wGroup4, 0f, 0f);

			// Range(0, 100) yields 0 to 99, so roll <= 10 matches 11 values, an 11% chance for
			// each new tile.
			int roll = Random.Range(0, 100);
			if(roll <= 10) {
				// Runs before wGroup4 advances, so the ThangMay piece gets the same x as the
				// bgdat1 tile just placed.
				createThangMay();
			}
			wGroup4 += 5.09f;
		}

		for(int i=0; i<group5.transform.childCount; i++) {
			if(group5.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 7f) {
				Destroy( group5.transform.GetChild(i).gameObject);
			}
		}
		
		if(group5.transform.childCount < 2) {
			// The integer Range excludes its upper bound, so this picks chan1, chan2 or chan3.
			int numRa = Random.Range(1, 4);
			Debug.Log(numRa);
			GameObject land = Instantiate(Resources.Load("BgMap5/chan" + numRa , typeof(GameObject))) as GameObject;
			land.transform.parent = group5.transform;
			land.transform.localPosition = new Vector3(wGroup5, 0f, 0f);
			wGroup5 += 10.18f;
		}

		for(int i=0; i<group3.transform.childCount; i++) {
			if(group3.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 7f) {
				Destroy( group3.transform.GetChild(i).gameObject);
			}
		}
		
		if(group3.transform.childCount < 3) {
			// Picks only day1 or day2. Each one is placed 5 units past the previous one.
			int numRa = Random.Range(1, 3);
			GameObject land = Instantiate(Resources.Load("BgMap5/day" + numRa , typeof(GameObject))) as GameObject;
			land.transform.parent = group3.transform;
			land.transform.localPosition = new Vector3(wGroup3, 0f, 0f);
			wGroup3 += 5f;
		}
		
		
		// Groups 1 and 2 keep children up to 17 units behind the camera, a wider margin than the
		// other groups, before removing them.
		for(int i=0; i<group1.transform.childCount; i++) {
			if(group1.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 17f) {
				Destroy( group1.transform.GetChild(i).gameObject);
			}
		}

		for(int i=0; i<group2.transform.childCount; i++) {
			if(group2.transform.GetChild(i).transform.localPosition.x <  camera.transform.position.x - 17f) {
				Destroy( group2.transform.GetChild(i).gameObject);
			}
		}

		if(group1.transform.childCount < 3) {
			// Picks variant 1 to 3. Each new piece sits 16.06 past the previous one in group1, the
			// same stride group2 uses.
			int numRa = Random.Range(1, 4);
			Debug.Log(numRa);
			GameObject land = Instantiate(Resources.Load("BgMap5/phithuyen" + numRa , typeof(GameObject))) as GameObject;
			land.transform.parent = group1.transform;
			land.transform.localPosition = new Vector3(wGroup1, 0f, 0f);
			wGroup1 += 16.06f;
		}

		if(group2.transform.childCount < 3) {
			int numRa = Random.Range(1, 4);
			Debug.Log(numRa);
			GameObject land = Instantiate(Resources.Load("BgMap5/nui" + numRa , typeof(GameObject))) as GameObject;
			land.transform.parent = group2.transform;
			land.transform.localPosition = new Vector3(wGroup2, 0f, 0f);
			wGroup2 += 16.06f;
		}
	}
}
