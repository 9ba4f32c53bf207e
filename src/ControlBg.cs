/*
 * Keeps a scrolling background endless. Pieces that fall far enough left of the camera are moved
 * or rebuilt past the rightmost piece, two layers drift with the player's speed, and one sprite
 * tracks the camera. Start sets up the music, builds the first three random pieces with
 * createGroupBg, then lays out group4's seven pieces. Update copies the static speed into
 * speedPlayer and runs UpdateMap1 every frame. Each recycled layer keeps its own running x cursor
 * (widthMapT, widthG4, widthG5, widthG6), so a piece is placed where the previous one ended, and
 * these cursors only grow.
 */
using UnityEngine;

public class ControlBg : MonoBehaviour {
	public Camera camera;
	public GameObject group1;
	public GameObject group2;
	public GameObject group3;
	/// <summary>
	/// nha
	/// </summary>
	public GameObject group4;
	/// <summary>
	/// cay
	/// </summary>
	public GameObject group5;
	/// <summary>
	/// duoi
	/// </summary>
	public GameObject group6;

	/// <summary>
	/// nha 
	/// </summary>
	public GameObject nhaS;

	/// <summary>
	/// nha do
	/// </summary>
	public GameObject nhaT;

	/// <summary>
	/// bg
	/// </summary>
	public GameObject Bg;

	public float speedPlayer = 1f;
	private GameObject[] groupMap;
	/// <summary>
	/// Holds the width of the piece currently in each of the first three groups, in the integer
	/// units read from InfoComponentBg; multiplying by 0.01 gives world units.
	/// </summary>
	private int[] widthGroup;
	/// <summary>
	/// Running right end of the first three groups in those integer units, where the next rebuilt
	/// group starts; widthMapD grows only for an index of 3 or more.
	/// </summary>
	private int widthMapT = 0;
	private int widthMapD = 0;
	/// <summary>
	/// Toc do map.
	/// </summary>
	public static float speed;

	private float widthG4;
	private float widthG5 = 10.64f;

	private float widthG6 = 18.09f;

	public AudioClip musicBg;

	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().clip = musicBg;
		if(GameSetting.isMusicOn()){
			GetComponent<AudioSource>().Play();
		}
		groupMap = new GameObject[6];
		groupMap[0] = group1;
		groupMap[1] = group2;
		groupMap[2] = group3;
		groupMap[3] = group4;
		groupMap[4] = group5;
		groupMap[5] = group6;
		widthGroup = new int[3];
		for(int i=0;i<3;i++){
			createGroupBg(i);
		}
		createGroup4();
	}
	public void playMusic(){
		Debug.Log(GameSetting.isMusicOn());
		if(GameSetting.isMusicOn()){
			Debug.Log("bat nhac");
			GetComponent<AudioSource>().Play();
		}else{
			Debug.Log("tat nhac");
			GetComponent<AudioSource>().Stop();
		}
	}	
	// Update is called once per frame
	void Update () {
		// Overwrites any Inspector value of speedPlayer with the shared static speed every frame.
		speedPlayer = speed;
		UpdateMap1();
	}

	/// <summary>
	/// Updates the map.
	/// </summary>
	private void UpdateMap1(){
		for(int i=0;i<3;i++){
			// Rebuilds a group once its right edge plus one unit is behind the camera: a group at
			// x 0 with width 800 is rebuilt when the camera passes x 9, since 0 < 9.1 - 8 - 1.
			if(groupMap[i].transform.position.x<camera.transform.position.x-widthGroup[i]*0.01f-1){
				createGroupBg(i);
			}
		}
		for(int i=0;i<group4.transform.childCount;i++){
			// A child more than 4 units left of the camera jumps to the group4 cursor, which then
			// advances one 2.01 step, so the seven pieces cycle in order.
			if(group4.transform.GetChild(i).transform.localPosition.x<camera.transform.position.x-4){
				// ControlFan pieces call resetQuat before they are moved forward.
				if(group4.transform.GetChild(i).transform.GetComponent<ControlFan>() != null){
					group4.transform.GetChild(i).transform.GetComponent<ControlFan>().resetQuat();
				}
				group4.transform.GetChild(i).transform.localPosition = new Vector3(widthG4,0,0);
				widthG4 += 2.01f;
			}
		}
		for(int i=0;i<group5.transform.childCount;i++){
			// Uses the same leapfrog as group4 for group5, with a 2-unit threshold and 1.33
			// spacing, and keeps these pieces at z -0.1.
			if(group5.transform.GetChild(i).transform.localPosition.x<camera.transform.position.x-2){
				group5.transform.GetChild(i).transform.localPosition = new Vector3(widthG5,0,-0.1f);
				widthG5 += 1.33f;
			}
		}
		for(int i=0;i<group6.transform.childCount;i++){
			if(group6.transform.GetChild(i).transform.localPosition.x<camera.transform.position.x-7){
				// Destroy takes effect at the end of the frame, so the loop's indices stay valid
				// and the childCount check below still counts this child.
				Destroy(group6.transform.GetChild(i).gameObject);
				if(group6.transform.childCount<4){
					// Random.Range with ints excludes the maximum, so k is 1, 2 or 3. The new
					// piece goes at the group6 cursor and keeps its prefab's y, then the cursor
					// advances 6.03.
					int k = Random.Range(1,4);
					GameObject under = Instantiate(Resources.Load("BgMap1/under"+k,typeof(GameObject))) as GameObject;
					under.transform.parent = group6.transform;
					under.transform.localPosition = new Vector3(widthG6,under.transform.position.y,0);
					widthG6+=6.03f;
				}
			}
		}
		if(nhaS!=null){
			Vector3 nhaSPos = nhaS.transform.position;
			// Shifts the layer right by 0.005 × speedPlayer × ControlCreate.isPause each frame, so
			// it lags the pieces that stay fixed; nhaT below moves at half that rate.
			nhaS.transform.position = new Vector3(nhaSPos.x + 0.005f * speedPlayer * ControlCreate.isPause ,nhaSPos.y,nhaSPos.z);
			// The two children leapfrog: whichever falls 14 units behind the camera is put 13
			// units past the other. nhaT uses 8 and 8.
			if(nhaS.transform.GetChild(0).transform.position.x<camera.transform.position.x - 14){
				nhaS.transform.GetChild(0).transform.localPosition = new Vector3(nhaS.transform.GetChild(1).transform.localPosition.x + 13,0,0);
			}
			if(nhaS.transform.GetChild(1).transform.position.x<camera.transform.position.x - 14){
				nhaS.transform.GetChild(1).transform.localPosition = new Vector3(nhaS.transform.GetChild(0).transform.localPosition.x + 13,0,0);
			}
		}
		if(nhaT!=null){
			Vector3 nhaTPos = nhaT.transform.position;
			nhaT.transform.position = new Vector3(nhaTPos.x + 0.00250f * speedPlayer * ControlCreate.isPause ,nhaTPos.y,nhaTPos.z);
			if(nhaT.transform.GetChild(0).transform.position.x<camera.transform.position.x - 8){
				nhaT.transform.GetChild(0).transform.localPosition = new Vector3(nhaT.transform.GetChild(1).transform.localPosition.x + 8,0,0);
			}
			if(nhaT.transform.GetChild(1).transform.position.x<camera.transform.position.x - 8){
				nhaT.transform.GetChild(1).transform.localPosition = new Vector3(nhaT.transform.GetChild(0).transform.localPosition.x + 8,0,0);
			}
		}
		if(Bg!=null){
			// Bg follows only the camera's x and keeps its own y and z.
			Bg.transform.position = new Vector3(camera.transform.position.x,Bg.transform.position.y,Bg.transform.position.z);
		}
	}

	/// <summary>
	/// Create Child.
	/// </summary>
	/// <param name="idxG">Index Group.</param>
	private void createGroupBg(int idxG){
		// Each group holds one piece. The old piece is destroyed and the group moves to the
		// cursor. Example: with widthMapT at 1600 the group moves to x 16, and a new piece of
		// width 800 raises the cursor to 2400.
		if(groupMap[idxG].transform.childCount!=0){
			Destroy(groupMap[idxG].transform.GetChild(0).gameObject);
		}
		groupMap[idxG].transform.position = new Vector3(widthMapT*0.01f,groupMap[idxG].transform.position.y,-3.1f);
		// Picks one of the prefabs lock1 to lock8, which must carry InfoComponentBg or reading its
		// width throws.
		int k = Random.Range(1,9);
		int widthTotal = 0;
		widthGroup[idxG] = 0;
			GameObject ob = Instantiate(Resources.Load("BgMap1/lock"+k,typeof(GameObject))) as GameObject;
			ob.transform.parent = groupMap[idxG].transform;
			ob.transform.localPosition = new Vector3(0,0,0);
			widthTotal += ob.GetComponent<InfoComponentBg>().width;
			ob.SetActive(true);
		widthGroup[idxG] = widthTotal;
		if(idxG<3){
			widthMapT += widthTotal;
		}else{
			widthMapD += widthTotal;
		}
	}

	private void createGroup4(){
		// Places seven pieces at 2.01 spacing starting from widthG4, which begins at 0; the first
		// and fourth use lock10 and the rest use lock9.
		for(int i = 0;i<7 ;i++){
			GameObject ob=null;
			if(i==0 || i==3){
				ob = Instantiate(Resources.Load("BgMap1/lock10",typeof(GameObject))) as GameObject;
			} else{
				ob = Instantiate(Resources.Load("BgMap1/lock9",typeof(GameObject))) as GameObject;
			}
			ob.transform.parent = group4.transform;
			ob.transform.localPosition = new Vector3(widthG4,0,0);
			widthG4 += 2.01f;
		}
	}
}
