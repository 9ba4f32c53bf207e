/*
 * Builds a side-scrolling level as data at startup, then on every physics step turns the part of
 * that data near the camera into live objects and discards what has fallen far behind. Start
 * prepares inactive template land pieces. A chain of generators then fills arrLandInfo and
 * arrLandInfoT with land records in ascending x, and further passes derive obstacle, bomb item,
 * enemy and boss coordinates from those records, keeping them as Vector3 lists whose z marks
 * whether the item is still waiting to appear. For maps 0 and 1 the ground cycles through a raised
 * zone with floating platforms, a stepped descent, low terraces and a stepped climb until the
 * cursor countWidthMap reaches rangeMap; maps 2 to 5 get enemy and boss coordinates and prebuilt
 * enemy pools. FixedUpdate spawns from these lists between a look-ahead x and a trailing x,
 * returns enemies to pools by their enemyLoai and, for maps 0 and 1, keeps appending flat ground
 * as the camera nears the end.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the generated level data and the live objects built from it. The data lists are filled in
/// Start, except arrLandInfo, which createLandBossDiBo can extend during play; the show lists and
/// enemy pools change on every FixedUpdate.
/// </summary>
public class CreateMapDuoiDat : MonoBehaviour {
	/// <summary>
	/// Its x drives both the spawn horizon and the despawn line in updateShowLand and
	/// createLandBossDiBo, and its tk2dCamera component, fetched in Start, supplies
	/// nativeResolutionWidth for the horizon.
	/// </summary>
	public Camera camera;
	/// <summary>
	/// Static map selector read by most methods. 0 and 1 build generated ground with obstacles; 2
	/// to 5 only place enemies and a boss; larger values match neither branch of createSetupMap.
	/// Being static, one value is shared by every instance of this component.
	/// </summary>
	public static int indexMap1 = 0;
	/// <summary>
	/// X at which createRdEnemy and createRdEnemyMapHon2 place their first enemy coordinate.
	/// </summary>
	public float rangeEnemyStart = 8;
	/// <summary>
	/// Target end x for ground generation. createSetupMap overwrites it from ControlCreate.rangeMap
	/// before any generation runs, so the inspector value is replaced.
	/// </summary>
	public float rangeMap = 500;
	/// <summary>
	/// Start copies this into countWidthMap, so generated ground begins at this x.
	/// </summary>
	public float rangeStart = 0;//chieu rong cua level
	private tk2dCamera tk2dCameraO;
	/// <summary>
	/// Extra distance beyond the screen width, added to the camera x in world units, within which
	/// stored items are spawned; see toiNoi in updateShowLand.
	/// </summary>
	public float rangeTaoTruoc=5;
	/// <summary>
	/// How far behind the camera x spawned objects are kept before they are destroyed or pooled;
	/// widthLandInput is subtracted as well to give the despawn line.
	/// </summary>
	public float rangeMinShow = 100;
	public float maxRageTowPrefab=100;
	public float minRageTowPrefab;
	public float rangeHeightTowPrefab=50;
	/// <summary>
	/// Parent of every spawned piece, obstacle, enemy and boss. Its z is added to each object's own
	/// z when that object is first positioned.
	/// </summary>
	public GameObject parentLandTide;
	/// <summary>
	/// Highest tier createRandonMap may climb to; together with minTang it bounds indexTang. At
	/// either limit the next step direction is forced rather than random.
	/// </summary>
	public int maxTang=1;
	public int minTang;
	/// <summary>
	/// Current terrace tier while createRandonMap runs, and the tier used by createLandBossDiBo
	/// afterwards. A createRandonMap pass brings it back to 0 before it ends, unless the pass
	/// returns early because rangeMap was reached.
	/// </summary>
	public int indexTang =0;
	public bool checkUpTang = true;//check xem 1 khoi nao do dang phai tang dan hay la giam dan
	/// <summary>
	/// With indexNhayLandRdLand this sets how many flat pieces come between steps: Random.Range(0,
	/// 20/10) gives 0 or 1, and (that + 1) * 10 gives runs of 10 or 20 pieces with the defaults.
	/// </summary>
	public int maxIndexLandAfterRdLand = 20;
	public int minIndexLandAfterRdLand = 10;
	public int indexNhayLandRdLand=10;
	public float maxHeightRdMap=600;
	/// <summary>
	/// Percent chance, at the lowest or highest tier, that a step climbs or drops two tiers instead
	/// of one; the second step is only added when the tier range still allows it.
	/// </summary>
	public int tileLenTangNua = 15;
	/// <summary>
	/// Percent chance that a run of flat pieces ends in a gap one flat piece wide instead of a
	/// step.
	/// </summary>
	public int tileXuatHienHo = 10;
	
	
	/// <summary>
	/// Inactive copies made in setupCreateForMap. Generation reads the width and height from their
	/// LandTideScript, and updateShowLand clones the flat, upper and base copies directly.
	/// </summary>
	private GameObject prefabLandNgangTren;
	private GameObject prefabLandNgangDuoi;
	private GameObject prefabLandDocXuong;
	private GameObject prefabLandDocLen;
	private GameObject prefabLandDe1;
	private GameObject prefabLandDe2;
	
	/// <summary>
	/// Slope templates for the transitions into and out of the raised zone; only their dimensions
	/// are read while generating.
	/// </summary>
	private GameObject prefabLandDocLenT1;
	private GameObject prefabLandDocXuongT1;
	/// <summary>
	/// Template for floating platforms; its width and height are used for every entry in
	/// arrLandInfoT.
	/// </summary>
	private GameObject prefabLandNgangDuoiT;
	
	/// <summary>
	/// Live ground objects, including the base blocks stacked under raised pieces; entries left of
	/// the despawn line are destroyed and removed.
	/// </summary>
	private List<GameObject> arrPrefabLandShow =new List<GameObject>();
	/// <summary>
	/// Ground records in the order they were built, which is ascending positionLandX.
	/// updateShowLand stops its scan at the first record past the spawn horizon, which relies on
	/// that order.
	/// </summary>
	public List<ItemLandInfo> arrLandInfo =new List<ItemLandInfo>();
	
	/// <summary>
	/// Live floating platform objects, culled the same way as the ground objects.
	/// </summary>
	private List<GameObject> arrPrefabLandShowT =new List<GameObject>();
	/// <summary>
	/// Floating platform records, filled by creatLandTrenKhu2 and createLandTren and spawned only
	/// for maps 0 and 1.
	/// </summary>
	private List<ItemLandInfo> arrLandInfoT =new List<ItemLandInfo>();
	
	public float minTang1;
	/// <summary>
	/// Bounds of the raised zone: its flat ground sits at minTang2 - 0.95, platform series start at
	/// minTang2 + heightBegin, and creatLandTrenKhu2 steers them to stay roughly between minTang2
	/// and maxTang2.
	/// </summary>
	public float minTang2=6.5f;
	public float maxTang1=3.25f;
	public float maxTang2=9.5f;
	
	/// <summary>
	/// Length of each raised-zone stretch laid by createMapKhu2; rangeKhu1 is the least length of
	/// terraces laid per createRandonMap pass.
	/// </summary>
	public float rangeKhu2 = 100;
	public float rangeKhu1 = 100;
	
	/// <summary>
	/// Every generated piece moves the cursor by its width minus this, so neighbouring pieces
	/// overlap by 0.005 instead of meeting edge to edge.
	/// </summary>
	private float themVaoX = 0.005f;
	
	//bat dau tao enemy
	
	private List<GameObject> arrEnemy1=new List<GameObject>();
	/// <summary>
	/// Pools of inactive enemies, one list per enemyLoai from 1 to 10. updateShowLand takes from
	/// the front of a list, and puts enemies back into the list that matches their enemyLoai.
	/// </summary>
	private List<GameObject> arrEnemy2=new List<GameObject>();
	private List<GameObject> arrEnemy3=new List<GameObject>();
	private List<GameObject> arrEnemy4=new List<GameObject>();
	private List<GameObject> arrEnemy5=new List<GameObject>();
	private List<GameObject> arrEnemy6=new List<GameObject>();
	private List<GameObject> arrEnemy7=new List<GameObject>();
	private List<GameObject> arrEnemy8=new List<GameObject>();
	private List<GameObject> arrEnemy9=new List<GameObject>();
	private List<GameObject> arrEnemy10=new List<GameObject>();
	
	private List<GameObject> arrBoss1=new List<GameObject>();
	
	/// <summary>
	/// Cleared by setupEndMission; while false, updateShowLand spawns no new enemies, and pending
	/// coordinates keep their z of 0.
	/// </summary>
	private bool isShowEnemy =true;
	public static int indexCountKill = 10;
	public static int indexCountTime=180;
	/// <summary>
	/// Number of enemies of each type built in advance by loadResourceTrc.
	/// </summary>
	public int indexCountETruoc=10;
	//vat can bay
	private List<Vector3> arrItemMuaBom=new List<Vector3>();
	/// <summary>
	/// In this list and the obstacle lists below, z is 0 (or 0.5 for a stacked box) while an item
	/// waits, and is set to 1 once it is spawned, so each entry spawns at most once.
	/// </summary>
	private List<GameObject> arrItemMuaBomShow=new List<GameObject>();
	private List<Vector3> arrTrapMin=new List<Vector3>();
	private List<Vector3> arrVCHom=new List<Vector3>();
	private List<Vector3> arrCotSet=new List<Vector3>();
	private List<Vector3> arrHomHoaChat=new List<Vector3>();
	
	/// <summary>
	/// Live obstacle objects, destroyed once they are left of the despawn line; the trap, chemical
	/// drum and bomb lists are also cleared of objects that have gone inactive.
	/// </summary>
	private List<GameObject> arrCotSetShow =new List<GameObject>();
	private List<GameObject> arrTrapShow =new List<GameObject>();
	private List<GameObject> arrHomShow =new List<GameObject>();
	private List<GameObject> arrHomHoaChatShow =new List<GameObject>();
	/// <summary>
	/// Height of one box; createHom uses it to seat the top box of a pile above the pair below.
	/// </summary>
	private float heightHom = 0.86f;
	private float heightTrap = 0.48f;
	
	/// <summary>
	/// Footprint widths. Each is used to snap an obstacle's x to half its width past the start of a
	/// piece, and to size the window that checks a piece for other obstacles.
	/// </summary>
	private float widthHom = 0.93f;
	private float widthCotSet = 0.85f;
	private float widthTrap = 0.89f;
	/// <summary>
	/// Step between placement attempts in every obstacle pass; each step gets one roll against the
	/// matching percent chance below.
	/// </summary>
	private float kcVatCan = 8;
	/// <summary>
	/// Percent chances per step, compared with Random.Range(0,100); a value of 5 means about five
	/// steps in a hundred try to place an obstacle.
	/// </summary>
	public int tileXhHom=5;
	public int tileXhTrap=5;
	public int tileXhCotSet=5;
	public int tileXhHomhoaChat=5;
	
	private float toiThieu2vat = 3;//toi thieu 2 vat can thi bay
	/// <summary>
	/// Amount subtracted from box heights in createHom; updateShowLand then raises boxes by 1 when
	/// it spawns them.
	/// </summary>
	private float truKhoangMatDuong = 0.7f;
	//vat can cua chan
	public int tileXhCuaChan = 5;
	private List<Vector3> arrCuaChan=new List<Vector3>();
	private List<GameObject> arrCuaChanShow =new List<GameObject>();
	public float widthCuaChan = 0.85f;
	
	//tao map
	private float kcGiua2LandTrenKhu2=1.8f;
	/// <summary>
	/// Gap added before each group of floating platforms in creatLandTrenKhu2. kcCaoLenTrenKhu2 is
	/// the height change per group, and heightBegin is the lift above minTang2 where each series
	/// starts.
	/// </summary>
	private float kcCaoLenTrenKhu2 = 0.6f;
	private float heightBegin = 0.6f;
	/// <summary>
	/// Margin in the bound tests of creatLandTrenKhu2: a series below minTang2 + 0.75 may not step
	/// down, and one above maxTang2 - 0.75 may not step up.
	/// </summary>
	private float heightLandTrenKhu2 = 0.75f;
	//rd Khoi Tren
	public int soLuongKhoiRdLandTrenMin=20;//so luong min
	public int soLuongKhoiRdLandTrenMax=30;
	/// <summary>
	/// Ceiling for createLandTren platforms, which are kept khoangCachHeightThem below it.
	/// </summary>
	public float maxHeight=5;
	/// <summary>
	/// Number of platforms after the first in a createLandTren series: 4 to 6 with the defaults,
	/// again because the int max is excluded.
	/// </summary>
	public int minKhoiRdTren=4;
	public int maxKhoiRdTren=7;
	/// <summary>
	/// How many ground pieces ahead createLandTren inspects, both when looking for rising slopes
	/// and when finding the highest ground under the next platform.
	/// </summary>
	public int xetCacLandTiep=3;
	/// <summary>
	/// Clearance createLandTren keeps above the ground beneath a platform and below maxHeight.
	/// </summary>
	public float khoangCachHeightThem=0.5f;
	/// <summary>
	/// Height step range for createLandTren; the width fields below give its horizontal step range,
	/// and both are float ranges.
	/// </summary>
	public float indexRdHeightT=0.5f;
	public float minRdHeightT = 0.3f;
	public float indexRdWidthT=0.7f;
	public float minRdWidthT=0.3f;
	/// <summary>
	/// Percent chance that createLandTren adds an extra platform continuing in the same direction.
	/// </summary>
	public int tileComboLand=25;
	//rd khoi tren
	
	//rd Enemy-----------------------------
	public float minKhoangCachE=19;
	public float maxKhoangChachE=25;
	public float khoangCachCanhNhau=0.2f;
	
	/// <summary>
	/// Pending enemy positions; z is 0 while an entry waits and 1 once an enemy has been placed
	/// there.
	/// </summary>
	private List<Vector3> arrToaDoE=new List<Vector3>();
	/// <summary>
	/// Enemies and the boss that are currently active. updateShowLand moves them back into pools
	/// when they go inactive or fall behind the despawn line.
	/// </summary>
	public List<GameObject> arrEnemyShow=new List<GameObject>();
	/// <summary>
	/// Distance covered by one group of enemies: a group of n enemies stands khoangTangEnemy / n
	/// apart. tileTangEnemy is added to the group size counter on each pass.
	/// </summary>
	public float khoangTangEnemy=8;
	public float tileTangEnemy = 0.1f;
	//rd Enemy
	
	//rd MapBoss neu danh ben trong thi no se dung duoi dat ma danh
	public enum TYPE_LAND_BOSS
	{
		BAY,
		DIBO
	}
	/// <summary>
	/// Only DIBO makes updateCreateMapBoss extend the ground; BAY leads to no action in this code.
	/// </summary>
	public TYPE_LAND_BOSS typeBoss = TYPE_LAND_BOSS.DIBO;
	/// <summary>
	/// Single prebuilt boss from loadResourceTrc, which is reused when the boss appears.
	/// </summary>
	private GameObject boss1;
	private GameObject boss2;
	
	/// <summary>
	/// Boss markers; only their z is read when spawning, because the boss is placed relative to the
	/// player rather than at the marker's x.
	/// </summary>
	public List<Vector3> arrToaDoBoss = new List<Vector3>();
	/// <summary>
	/// One-shot request set by setShowBoss and cleared by the next updateShowLand.
	/// </summary>
	private bool isBossShow;
	//bat dau tao enemy

	//information Mode Map
	public enum MODEL_GAME
	{
		COUNT_KILL,
		END_GAME,
		COUNT_TIME,
		COUNT_RANGE,
		COUNT_ITEM
	}
	/// <summary>
	/// Only END_GAME is tested in this code. It adds a boss marker and, for maps 0 and 1, moves
	/// ControlCreate.rangeMap to the x where the generated ground ended.
	/// </summary>
	public static MODEL_GAME modelGame = MODEL_GAME.END_GAME;
	public static int lvMap=1;
	//information Mode Map
	private static CreateMapDuoiDat instance;


	/// <summary>
	/// Returns the instance that Awake registered; it stays null until some instance has run Awake.
	/// </summary>
	public static CreateMapDuoiDat Instance
	{
		get
		{
			return instance;
		}
	}
	/// <summary>
	/// Keeps the first instance as the singleton. A later one destroys its whole GameObject and
	/// returns before registering.
	/// </summary>
	void Awake()
	{
		if (instance != null)
		{
			Destroy (this.gameObject);
			return;
		}
		instance = this;
	}
	/// <summary>
	/// The cursor and both template setups must be in place before createSetupMap, because
	/// generation reads template sizes and advances countWidthMap from rangeStart.
	/// </summary>
	void Start () {
		countWidthMap = rangeStart;
		setupCreateForMap ();
		setupCreateForMapT ();
		// Has to be fetched before createSetupMap: for END_GAME on maps 0 and 1 that call reaches
		// createLandBossDiBo, which reads nativeResolutionWidth.
		tk2dCameraO = camera.GetComponent<tk2dCamera> ();

		createSetupMap ();
	}
	/// <summary>
	/// Asks the next updateShowLand to spawn the boss at every pending boss marker.
	/// </summary>
	public void setShowBoss()
	{
		isBossShow = true;
	}
	/// <summary>
	/// Stops new enemy spawns and deactivates the live ones. The next updateShowLand sees them
	/// inactive and returns them to their pools.
	/// </summary>
	public void setupEndMission()
	{
		isShowEnemy = false;
		for(int i = 0; i < arrEnemyShow.Count;i++)
		{
			arrEnemyShow[i].SetActive(false);
		}
	}

	/// <summary>
	/// Runs the build passes in a fixed order: ground, then enemies, then the boss marker, then
	/// obstacles. Enemy and obstacle passes read arrLandInfo, and each obstacle pass checks the
	/// lists filled before it: boxes avoid traps, posts avoid traps and boxes, drums avoid those
	/// three kinds, and doors also avoid platforms.
	/// </summary>
	private void createSetupMap()
	{
		// Replaces the inspector value before any generator reads it.
		rangeMap = ControlCreate.rangeMap;
		if (indexMap1 == 1 || indexMap1==0) {
			// Starts the chain raised zone, descent, terraces, climb, which calls back into itself
			// until countWidthMap reaches rangeMap.
			createMapKhu2 ();
			createRdEnemy ();		
			// createRdEnemy has already spread enemies up to the old ControlCreate.rangeMap minus
			// 6; only here does createBossEnemy move ControlCreate.rangeMap to where the ground
			// actually ended.
			if(modelGame == MODEL_GAME.END_GAME)
			{
				updateCreateMapBoss();
				createBossEnemy ();
			}
			// Ground traps are laid only on map 1.
			if(indexMap1 == 1)
			{
				createTrap ();
			}
			createHom();
			createCotSet();
			createHomHoaChat();
			createCuaChan();
			createItemMuaBoom();
		}else if(indexMap1<6)
		{
			if(indexMap1==2)
			{
				createRdEnemy ();
			}else
			{
				createRdEnemyMapHon2();
			}

			if(modelGame == MODEL_GAME.END_GAME)
			{
				createBossEnemyMapTA();
			}	
		}
		// Pools are built after all coordinates exist; nothing is spawned until the first
		// FixedUpdate.
		loadResourceTrc ();


		// Passes the player id to ControlCreate as text; no call is made when idPlayer is none of
		// P1 to P4.
		if (ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P1) {
			ControlCreate.Instance.setupCreateMatch("P1", string.Empty);
		} else if (ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P2) {
			ControlCreate.Instance.setupCreateMatch("P2", string.Empty);
		} else if (ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P3) {
			ControlCreate.Instance.setupCreateMatch("P3", string.Empty);
		} else if (ControlCreate.idPlayer == ControlCreate.ID_PLAYER.P4) {
			ControlCreate.Instance.setupCreateMatch("P4", string.Empty);
		} 
	}
	/// <summary>
	/// Builds per-map pools of indexCountETruoc inactive enemies for each type, plus one inactive
	/// boss. Each enemy gets the enemyLoai that decides which pool it returns to, so the pairing of
	/// prefab and number here has to match the choices in updateShowLand. Load calls whose result
	/// is discarded only load the asset; the same paths are instantiated later.
	/// </summary>
	private void loadResourceTrc()
	{		
		// Map 0 pools three enemy types.
		if(indexMap1==0)
		{
			//create mon
			Resources.Load("LandElement/ElementLandLen1");
			Resources.Load("LandElement/ElementLandXuong1");
			Resources.Load("LandElement/ElementLandNgangDuoiT1");
			Resources.Load("LandElement/ElementLandLenT1");
			Resources.Load("LandElement/ElementLandXuongT1");
			//create mon
			for(int i =0; i<indexCountETruoc;i++ )
			{
				// Parent first, then world position: only the object's own z is kept, shifted by
				// the parent's z, so the enemy sits at x 0, y 0 until updateShowLand moves it.
				GameObject enemy1 =(GameObject)Instantiate(Resources.Load("Enemy/N1SkeletonAnimation",typeof(GameObject)));
				enemy1.transform.parent= parentLandTide.transform;
				enemy1.transform.position= new Vector3(0,0,enemy1.transform.position.z +parentLandTide.transform.position.z);
				enemy1.GetComponent<MoTaVatThe>().enemyLoai=1;
				enemy1.SetActive(false);
				arrEnemy1.Add(enemy1);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy2 =(GameObject)Instantiate(Resources.Load("Enemy/N2SkeletonAnimation",typeof(GameObject)));
				enemy2.transform.parent= parentLandTide.transform;
				enemy2.transform.position= new Vector3(0,0,enemy2.transform.position.z +parentLandTide.transform.position.z);
				enemy2.GetComponent<MoTaVatThe>().enemyLoai=2;
				enemy2.SetActive(false);
				arrEnemy2.Add(enemy2);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy3 =(GameObject)Instantiate(Resources.Load("Enemy/N3SkeletonAnimation",typeof(GameObject)));
				enemy3.transform.parent= parentLandTide.transform;
				enemy3.transform.position= new Vector3(0,0,enemy3.transform.position.z +parentLandTide.transform.position.z);
				enemy3.GetComponent<MoTaVatThe>().enemyLoai=3;
				enemy3.SetActive(false);
				arrEnemy3.Add(enemy3);
			}
			//create boss 1
			boss1=(GameObject)Instantiate(Resources.Load("Enemy/Boss1SkeletonAnimation",typeof(GameObject)));
			// enemyLoai 101 matches no pool in updateShowLand, so a boss that goes inactive is
			// only deactivated and dropped from the show list.
			boss1.GetComponent<MoTaVatThe>().enemyLoai=101;
			boss1.transform.parent = parentLandTide.transform;
			boss1.transform.position = new Vector3(0,0,boss1.transform.position.z + parentLandTide.transform.position.z);
			boss1.SetActive(false);
			//end clear boss1
		}else if(indexMap1==1 || indexMap1==0)
		{
			// Reached only for map 1, since map 0 takes the branch above; map 1 pools six types.
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy1 =(GameObject)Instantiate(Resources.Load("Enemy/R9SkeletonAnimation",typeof(GameObject)));
				enemy1.transform.parent= parentLandTide.transform;
				enemy1.transform.position= new Vector3(0,0,enemy1.transform.position.z +parentLandTide.transform.position.z);
				enemy1.GetComponent<MoTaVatThe>().enemyLoai=1;
				enemy1.SetActive(false);
				arrEnemy1.Add(enemy1);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy2 =(GameObject)Instantiate(Resources.Load("Enemy/S01SkeletonAnimation",typeof(GameObject)));
				enemy2.transform.parent= parentLandTide.transform;
				enemy2.transform.position= new Vector3(0,0,enemy2.transform.position.z +parentLandTide.transform.position.z);
				enemy2.GetComponent<MoTaVatThe>().enemyLoai=2;
				enemy2.SetActive(false);
				arrEnemy2.Add(enemy2);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy3 =(GameObject)Instantiate(Resources.Load("Enemy/R10SkeletonAnimation",typeof(GameObject)));
				enemy3.transform.parent= parentLandTide.transform;
				enemy3.transform.position= new Vector3(0,0,enemy3.transform.position.z +parentLandTide.transform.position.z);
				enemy3.GetComponent<MoTaVatThe>().enemyLoai=3;
				enemy3.SetActive(false);
				arrEnemy3.Add(enemy3);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				// For types 4 to 6 SetActive comes before the enemyLoai assignment; the resulting
				// state is the same.
				GameObject enemy4 =(GameObject)Instantiate(Resources.Load("Enemy/SU4SkeletonAnimation",typeof(GameObject)));
				enemy4.transform.parent= parentLandTide.transform;
				enemy4.transform.position= new Vector3(0,0,enemy4.transform.position.z +parentLandTide.transform.position.z);
				enemy4.SetActive(false);
				enemy4.GetComponent<MoTaVatThe>().enemyLoai=4;
				arrEnemy4.Add(enemy4);
			}

			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy5 =(GameObject)Instantiate(Resources.Load("Enemy/S1M1SkeletonAnimation",typeof(GameObject)));
				enemy5.transform.parent= parentLandTide.transform;
				enemy5.transform.position= new Vector3(0,0,enemy5.transform.position.z +parentLandTide.transform.position.z);
				enemy5.SetActive(false);
				enemy5.GetComponent<MoTaVatThe>().enemyLoai=5;
				arrEnemy5.Add(enemy5);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy6 =(GameObject)Instantiate(Resources.Load("Enemy/S2M1SkeletonAnimation",typeof(GameObject)));
				enemy6.transform.parent= parentLandTide.transform;
				enemy6.transform.position= new Vector3(0,0,enemy6.transform.position.z +parentLandTide.transform.position.z);
				enemy6.SetActive(false);
				enemy6.GetComponent<MoTaVatThe>().enemyLoai=6;
				arrEnemy6.Add(enemy6);
			}
			//create boss 1
			boss1=(GameObject)Instantiate(Resources.Load("Enemy/Boss1SkeletonAnimation",typeof(GameObject)));
			boss1.GetComponent<MoTaVatThe>().enemyLoai=101;
			boss1.transform.parent = parentLandTide.transform;
			boss1.transform.position = new Vector3(0,0,boss1.transform.position.z + parentLandTide.transform.position.z);
			boss1.SetActive(false);
			//end clear boss1
		}else if(indexMap1==2)
		{
			//create mon
			Resources.Load("LandElement/Map2/Map2ElementLandLen1");
			Resources.Load("LandElement/Map2/Map2ElementLandXuong1");
			Resources.Load("LandElement/Map2/ElementLandNgangDuoiT1");
			Resources.Load("LandElement/Map2/ElementLandLenT1");
			Resources.Load("LandElement/Map2/ElementLandXuongT1");
			//create mon
			for(int i =0; i<indexCountETruoc;i++ )
			{
				// Map 2 pools six types with its own prefabs and uses a different boss.
				GameObject enemy1 =(GameObject)Instantiate(Resources.Load("Enemy/R5SkeletonAnimation",typeof(GameObject)));
				enemy1.transform.parent= parentLandTide.transform;
				enemy1.transform.position= new Vector3(0,0,enemy1.transform.position.z +parentLandTide.transform.position.z);
				enemy1.SetActive(false);
				enemy1.GetComponent<MoTaVatThe>().enemyLoai=1;
				arrEnemy1.Add(enemy1);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy2 =(GameObject)Instantiate(Resources.Load("Enemy/S1SkeletonAnimation",typeof(GameObject)));
				enemy2.transform.parent= parentLandTide.transform;
				enemy2.transform.position= new Vector3(0,0,enemy2.transform.position.z +parentLandTide.transform.position.z);
				enemy2.SetActive(false);
				enemy2.GetComponent<MoTaVatThe>().enemyLoai=2;
				arrEnemy2.Add(enemy2);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy3 =(GameObject)Instantiate(Resources.Load("Enemy/SU1SkeletonAnimation",typeof(GameObject)));
				enemy3.transform.parent= parentLandTide.transform;
				enemy3.transform.position= new Vector3(0,0,enemy3.transform.position.z +parentLandTide.transform.position.z);
				enemy3.SetActive(false);
				enemy3.GetComponent<MoTaVatThe>().enemyLoai=3;
				arrEnemy3.Add(enemy3);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy4 =(GameObject)Instantiate(Resources.Load("Enemy/R6SkeletonAnimation",typeof(GameObject)));
				enemy4.transform.parent= parentLandTide.transform;
				enemy4.transform.position= new Vector3(0,0,enemy4.transform.position.z +parentLandTide.transform.position.z);
				enemy4.SetActive(false);
				enemy4.GetComponent<MoTaVatThe>().enemyLoai=4;
				arrEnemy4.Add(enemy4);
			}
			
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy5 =(GameObject)Instantiate(Resources.Load("Enemy/S1M2SkeletonAnimation",typeof(GameObject)));
				enemy5.transform.parent= parentLandTide.transform;
				enemy5.transform.position= new Vector3(0,0,enemy5.transform.position.z +parentLandTide.transform.position.z);
				enemy5.SetActive(false);
				enemy5.GetComponent<MoTaVatThe>().enemyLoai=5;
				arrEnemy5.Add(enemy5);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy6 =(GameObject)Instantiate(Resources.Load("Enemy/S2M2SkeletonAnimation",typeof(GameObject)));
				enemy6.transform.parent= parentLandTide.transform;
				enemy6.transform.position= new Vector3(0,0,enemy6.transform.position.z +parentLandTide.transform.position.z);
				enemy6.SetActive(false);
				enemy6.GetComponent<MoTaVatThe>().enemyLoai=6;
				arrEnemy6.Add(enemy6);
			}
			//create boss 1
			boss1=(GameObject)Instantiate(Resources.Load("Enemy/Boss2SkeletonAnimation",typeof(GameObject)));
			boss1.GetComponent<MoTaVatThe>().enemyLoai=101;
			boss1.transform.parent = parentLandTide.transform;
			boss1.transform.position = new Vector3(0,0,boss1.transform.position.z + parentLandTide.transform.position.z);
			boss1.SetActive(false);
			//end clear boss1
		}
		else if(indexMap1==3)
		{			
			// Map 3 keeps the same six-slot layout and its own boss; the slot numbers here match
			// the map 3 choices in updateShowLand.
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy1 =(GameObject)Instantiate(Resources.Load("Enemy/R7SkeletonAnimation",typeof(GameObject)));
				enemy1.transform.parent= parentLandTide.transform;
				enemy1.transform.position= new Vector3(0,0,enemy1.transform.position.z +parentLandTide.transform.position.z);
				enemy1.SetActive(false);
				enemy1.GetComponent<MoTaVatThe>().enemyLoai=1;
				arrEnemy1.Add(enemy1);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy2 =(GameObject)Instantiate(Resources.Load("Enemy/S5SkeletonAnimation",typeof(GameObject)));
				enemy2.transform.parent= parentLandTide.transform;
				enemy2.transform.position= new Vector3(0,0,enemy2.transform.position.z +parentLandTide.transform.position.z);
				enemy2.SetActive(false);
				enemy2.GetComponent<MoTaVatThe>().enemyLoai=2;
				arrEnemy2.Add(enemy2);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy3 =(GameObject)Instantiate(Resources.Load("Enemy/SU2SkeletonAnimation",typeof(GameObject)));
				enemy3.transform.parent= parentLandTide.transform;
				enemy3.transform.position= new Vector3(0,0,enemy3.transform.position.z +parentLandTide.transform.position.z);
				enemy3.SetActive(false);
				enemy3.GetComponent<MoTaVatThe>().enemyLoai=3;
				arrEnemy3.Add(enemy3);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy4 =(GameObject)Instantiate(Resources.Load("Enemy/R8SkeletonAnimation",typeof(GameObject)));
				enemy4.transform.parent= parentLandTide.transform;
				enemy4.transform.position= new Vector3(0,0,enemy4.transform.position.z +parentLandTide.transform.position.z);
				enemy4.SetActive(false);
				enemy4.GetComponent<MoTaVatThe>().enemyLoai=4;
				arrEnemy4.Add(enemy4);
			}
			
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy5 =(GameObject)Instantiate(Resources.Load("Enemy/S1M3SkeletonAnimation",typeof(GameObject)));
				enemy5.transform.parent= parentLandTide.transform;
				enemy5.transform.position= new Vector3(0,0,enemy5.transform.position.z +parentLandTide.transform.position.z);
				enemy5.SetActive(false);
				enemy5.GetComponent<MoTaVatThe>().enemyLoai=5;
				arrEnemy5.Add(enemy5);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy6 =(GameObject)Instantiate(Resources.Load("Enemy/S2M3SkeletonAnimation",typeof(GameObject)));
				enemy6.transform.parent= parentLandTide.transform;
				enemy6.transform.position= new Vector3(0,0,enemy6.transform.position.z +parentLandTide.transform.position.z);
				enemy6.SetActive(false);
				enemy6.GetComponent<MoTaVatThe>().enemyLoai=6;
				arrEnemy6.Add(enemy6);
			}
			//create boss 1
			boss1=(GameObject)Instantiate(Resources.Load("Enemy/Boss3SkeletonAnimation",typeof(GameObject)));
			boss1.GetComponent<MoTaVatThe>().enemyLoai=101;
			boss1.transform.parent = parentLandTide.transform;
			boss1.transform.position = new Vector3(0,0,boss1.transform.position.z + parentLandTide.transform.position.z);
			boss1.SetActive(false);
			//end clear boss1
		}else if(indexMap1==4)
		{			
			// Map 4 has the same layout; in updateShowLand its slot 2 is drawn by roll 2 and slot
			// 4 by the last roll.
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy1 =(GameObject)Instantiate(Resources.Load("Enemy/R12SkeletonAnimation",typeof(GameObject)));
				enemy1.transform.parent= parentLandTide.transform;
				enemy1.transform.position= new Vector3(0,0,enemy1.transform.position.z +parentLandTide.transform.position.z);
				enemy1.SetActive(false);
				enemy1.GetComponent<MoTaVatThe>().enemyLoai=1;
				arrEnemy1.Add(enemy1);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy2 =(GameObject)Instantiate(Resources.Load("Enemy/R11SkeletonAnimation",typeof(GameObject)));
				enemy2.transform.parent= parentLandTide.transform;
				enemy2.transform.position= new Vector3(0,0,enemy2.transform.position.z +parentLandTide.transform.position.z);
				enemy2.SetActive(false);
				enemy2.GetComponent<MoTaVatThe>().enemyLoai=2;
				arrEnemy2.Add(enemy2);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy3 =(GameObject)Instantiate(Resources.Load("Enemy/SU5SkeletonAnimation",typeof(GameObject)));
				enemy3.transform.parent= parentLandTide.transform;
				enemy3.transform.position= new Vector3(0,0,enemy3.transform.position.z +parentLandTide.transform.position.z);
				enemy3.SetActive(false);
				enemy3.GetComponent<MoTaVatThe>().enemyLoai=3;
				arrEnemy3.Add(enemy3);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy4 =(GameObject)Instantiate(Resources.Load("Enemy/S6SkeletonAnimation",typeof(GameObject)));
				enemy4.transform.parent= parentLandTide.transform;
				enemy4.transform.position= new Vector3(0,0,enemy4.transform.position.z +parentLandTide.transform.position.z);
				enemy4.SetActive(false);
				enemy4.GetComponent<MoTaVatThe>().enemyLoai=4;
				arrEnemy4.Add(enemy4);
			}
			
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy5 =(GameObject)Instantiate(Resources.Load("Enemy/S1M4SkeletonAnimation",typeof(GameObject)));
				enemy5.transform.parent= parentLandTide.transform;
				enemy5.transform.position= new Vector3(0,0,enemy5.transform.position.z +parentLandTide.transform.position.z);
				enemy5.SetActive(false);
				enemy5.GetComponent<MoTaVatThe>().enemyLoai=5;
				arrEnemy5.Add(enemy5);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy6 =(GameObject)Instantiate(Resources.Load("Enemy/S2M4SkeletonAnimation",typeof(GameObject)));
				enemy6.transform.parent= parentLandTide.transform;
				enemy6.transform.position= new Vector3(0,0,enemy6.transform.position.z +parentLandTide.transform.position.z);
				enemy6.SetActive(false);
				enemy6.GetComponent<MoTaVatThe>().enemyLoai=6;
				arrEnemy6.Add(enemy6);
			}
			//create boss 1
			boss1=(GameObject)Instantiate(Resources.Load("Enemy/Boss4SkeletonAnimation",typeof(GameObject)));
			boss1.GetComponent<MoTaVatThe>().enemyLoai=101;
			boss1.transform.parent = parentLandTide.transform;
			boss1.transform.position = new Vector3(0,0,boss1.transform.position.z + parentLandTide.transform.position.z);
			boss1.SetActive(false);
			//end clear boss1
		}else if(indexMap1==5)
		{			
			// Map 5 mirrors map 4's slot use with its own enemies and boss.
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy1 =(GameObject)Instantiate(Resources.Load("Enemy/R14SkeletonAnimation",typeof(GameObject)));
				enemy1.transform.parent= parentLandTide.transform;
				enemy1.transform.position= new Vector3(0,0,enemy1.transform.position.z +parentLandTide.transform.position.z);
				enemy1.SetActive(false);
				enemy1.GetComponent<MoTaVatThe>().enemyLoai=1;
				arrEnemy1.Add(enemy1);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy2 =(GameObject)Instantiate(Resources.Load("Enemy/R13SkeletonAnimation",typeof(GameObject)));
				enemy2.transform.parent= parentLandTide.transform;
				enemy2.transform.position= new Vector3(0,0,enemy2.transform.position.z +parentLandTide.transform.position.z);
				enemy2.SetActive(false);
				enemy2.GetComponent<MoTaVatThe>().enemyLoai=2;
				arrEnemy2.Add(enemy2);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy3 =(GameObject)Instantiate(Resources.Load("Enemy/SU6SkeletonAnimation",typeof(GameObject)));
				enemy3.transform.parent= parentLandTide.transform;
				enemy3.transform.position= new Vector3(0,0,enemy3.transform.position.z +parentLandTide.transform.position.z);
				enemy3.SetActive(false);
				enemy3.GetComponent<MoTaVatThe>().enemyLoai=3;
				arrEnemy3.Add(enemy3);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy4 =(GameObject)Instantiate(Resources.Load("Enemy/S7SkeletonAnimation",typeof(GameObject)));
				enemy4.transform.parent= parentLandTide.transform;
				enemy4.transform.position= new Vector3(0,0,enemy4.transform.position.z +parentLandTide.transform.position.z);
				enemy4.SetActive(false);
				enemy4.GetComponent<MoTaVatThe>().enemyLoai=4;
				arrEnemy4.Add(enemy4);
			}
			
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy5 =(GameObject)Instantiate(Resources.Load("Enemy/S1M5SkeletonAnimation",typeof(GameObject)));
				enemy5.transform.parent= parentLandTide.transform;
				enemy5.transform.position= new Vector3(0,0,enemy5.transform.position.z +parentLandTide.transform.position.z);
				enemy5.SetActive(false);
				enemy5.GetComponent<MoTaVatThe>().enemyLoai=5;
				arrEnemy5.Add(enemy5);
			}
			for(int i =0; i<indexCountETruoc;i++ )
			{
				GameObject enemy6 =(GameObject)Instantiate(Resources.Load("Enemy/S2M5SkeletonAnimation",typeof(GameObject)));
				enemy6.transform.parent= parentLandTide.transform;
				enemy6.transform.position= new Vector3(0,0,enemy6.transform.position.z +parentLandTide.transform.position.z);
				enemy6.SetActive(false);
				enemy6.GetComponent<MoTaVatThe>().enemyLoai=6;
				arrEnemy6.Add(enemy6);
			}
			//create boss 1
			boss1=(GameObject)Instantiate(Resources.Load("Enemy/Boss5SkeletonAnimation",typeof(GameObject)));
			boss1.GetComponent<MoTaVatThe>().enemyLoai=101;
			boss1.transform.parent = parentLandTide.transform;
			boss1.transform.position = new Vector3(0,0,boss1.transform.position.z + parentLandTide.transform.position.z);
			boss1.SetActive(false);
			//end clear boss1
		}
		
		// These two loads run for every map value, including values with no branch above.
		Resources.Load("Bay/BayMin");
		Resources.Load("VatCan/HomSat");
	}
	/// <summary>
	/// Lays bomb item markers at random gaps of 15 to 30 units. A new marker is added while the
	/// previous one is more than 30 short of countWidthMap, so the last can land up to 30 past that
	/// point. Their y is never read, because updateShowLand drops them 3 above the player.
	/// </summary>
	private void createItemMuaBoom()
	{
		// The cursor is shared with every obstacle pass, so each pass resets it before use.
		countWidthVatCanTrap = 0;
		while (countWidthVatCanTrap < countWidthMap - 30) {
			
			countWidthVatCanTrap+=Random.Range(15f,30f);
			arrItemMuaBom.Add(new Vector3(countWidthVatCanTrap,0,0));
		}
	}
	//bat dau createTrap-----------
	private void createTrap()
	{
		// Walks the ground in steps of kcVatCan and, on a successful roll, places one or two traps
		// on flat pieces only. A candidate on a slope is moved forward to the next flat piece, and
		// after each placement the cursor jumps 3 to 7 units past the trap.
		countWidthVatCanTrap=0;
		while (countWidthVatCanTrap < countWidthMap) {
			
			countWidthVatCanTrap+=kcVatCan;
			// A roll from 0 to 99 against tileXhTrap; with 5, about one step in twenty tries to
			// place traps.
			int tileRd =Random.Range(0,100);
			if(tileRd<tileXhTrap)
			{
				float heightMat=0f;
				// The candidate x lies anywhere in the 7.5 units after the step.
				float widthMat=Random.Range(0, 7.5f)+countWidthVatCanTrap;
				// One or two traps; the second search starts from the first trap's x plus 3 to 7.
				int soLuongTrap = Random.Range (1, 3);
				for(int j = 0; j<soLuongTrap;j++)
				{
					// A candidate in a gap between pieces matches no piece, so that attempt places
					// nothing.
					for (int i = 0; i < arrLandInfo.Count; i++) {
				
						if (widthMat >= arrLandInfo [i].positionLandX && widthMat <= arrLandInfo [i].positionLandX + arrLandInfo [i].width) {
							
							// Snaps to the start of the piece plus half a trap; for a piece
							// starting at 40, the trap x becomes 40 + 0.89 / 2 = 40.445.
							widthMat = arrLandInfo [i].positionLandX + widthTrap / 2f;
							heightMat=arrLandInfo[i].positionLandY+arrLandInfo[i].height;
							
							// Slope pieces are skipped: the walk moves on to the first following
							// piece that is not one of the four slope types and places the trap on
							// its top.
							if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
							{
								// If every piece after this one is a slope, the walk runs off the
								// end and places nothing.
								int tiep=1;
								while(i+tiep<arrLandInfo.Count)
								{
									if(i+tiep<arrLandInfo.Count)
									{
										widthMat=arrLandInfo[i+tiep].positionLandX+widthTrap/2f;
										if(arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
										{
											tiep++;
										}else
										{
											heightMat=arrLandInfo[i+tiep].positionLandY+arrLandInfo[i+tiep].height;
											arrTrapMin.Add(new Vector3(widthMat,heightMat,0));
											// This break leaves only the while loop; the for loop
											// over i continues with the advanced widthMat, so a
											// later piece containing that x can take another trap
											// in the same round.
											widthMat+= Random.Range(3f,7f);
											countWidthVatCanTrap=widthMat;
											break;
										}										
									}else
									{
										break;
									}
								}
							}else
							{
								// On a flat piece the trap sits on its top, and the break ends the
								// search for this trap.
								arrTrapMin.Add(new Vector3(widthMat,heightMat,0));
								widthMat+= Random.Range(3f,7f);
								countWidthVatCanTrap=widthMat;
								break;
							}
						}
					}
				}
				
			}
		}
	}
	//end createTrap--------------
	
	//bat dau createHom
	private void createHom()
	{
		// Places single boxes or piles of three on flat pieces. A piece that is a slope, or whose
		// span already holds a trap, is passed over for the next flat piece free of traps. At most
		// one placement is made per successful roll, because check ends the scan over pieces.
		countWidthVatCanTrap = 0;
		while (countWidthVatCanTrap < countWidthMap) {
			
			countWidthVatCanTrap += kcVatCan;
			int tileRd = Random.Range (0, 100);
			if (tileRd < tileXhHom) {
				float heightMat=0f;
				// The float form of Random.Range includes both ends; widthMat starts anywhere from
				// the step to 7.5 past it.
				float widthMat = Random.Range (0, 7.5f) + countWidthVatCanTrap;
				// 1 for a single box, 2 for a pile; the int max 3 is excluded.
				int soVatCan = Random.Range(1,3);
				for (int i = 0; i < arrLandInfo.Count; i++) {
					bool check=false;
					if (widthMat >= arrLandInfo [i].positionLandX && widthMat <= arrLandInfo [i].positionLandX + arrLandInfo [i].width) {
						
						widthMat = arrLandInfo [i].positionLandX + widthHom / 2f;
						// Boxes are recorded 0.7 below the top of the piece; updateShowLand adds 1
						// when spawning.
						heightMat=arrLandInfo[i].positionLandY+arrLandInfo[i].height-truKhoangMatDuong;
						bool occupied=false;
						// Because widthMat was just snapped to the piece start plus widthHom / 2,
						// the window from widthMat - widthHom / 2 to widthMat + width - widthHom /
						// 2 is exactly the piece's span; a piece at 40 of width 2 tests traps with
						// x from 40 to 42. The first trap past the right edge ends the scan, which
						// treats arrTrapMin as ordered by x.
						for(int j=0; j<arrTrapMin.Count;j++)
						{
							if(arrTrapMin[j].x>widthMat+arrLandInfo[i].width-widthHom/2f)
							{
								break;
							}else if(arrTrapMin[j].x>=widthMat-widthHom/2f)
							{
								if(arrTrapMin[j].x<=widthMat+arrLandInfo[i].width-widthHom/2f)
								{
									occupied=true;
									break;
								}
							}
						}
						// Slopes and occupied pieces both send the search forward.
						if(occupied || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
						{
							int tiep=1;
							while(i+tiep<arrLandInfo.Count)
							{
								if(i+tiep<arrLandInfo.Count)
								{
									widthMat=arrLandInfo[i+tiep].positionLandX+widthHom/2f;
									if(arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG )
									{
										tiep++;
									}else
									{
										bool nextOccupied=false;
										for(int j=0; j<arrTrapMin.Count;j++)
										{
											// The window is measured from the candidate piece's
											// start but still uses the width of the starting
											// piece.
											if(arrTrapMin[j].x>widthMat+arrLandInfo[i].width-widthHom/2f)
											{
												break;
											}else if(arrTrapMin[j].x>=widthMat-widthHom/2f)
											{
												if(arrTrapMin[j].x<=widthMat+arrLandInfo[i].width-widthHom/2f)
												{
													nextOccupied=true;
													break;
												}
											}
										}
										if(nextOccupied)
										{
											tiep++;
										}else
										{
											heightMat=arrLandInfo[i+tiep].positionLandY+arrLandInfo[i+tiep].height-truKhoangMatDuong;
											// A pile puts two boxes side by side 0.001 apart and a
											// third on top, centred over the pair and raised
											// heightHom + 0.1; with widthHom 0.93 the second box
											// is 0.931 further on and the top one 0.465 on. Its z
											// of 0.5 marks the stacked box for updateShowLand.
											if(soVatCan==1)
											{
												arrVCHom.Add(new Vector3(widthMat,heightMat,0));
											}else if(soVatCan==2)
											{
												arrVCHom.Add(new Vector3(widthMat,heightMat,0));
												arrVCHom.Add(new Vector3(widthMat+widthHom+0.001f,heightMat,0));
												arrVCHom.Add(new Vector3(widthMat+widthHom/2f,heightMat+heightHom+0.1f,0.5f));
											}
											widthMat+= Random.Range(3f,7f);
											countWidthVatCanTrap=widthMat;
											// Set so the for loop over pieces also stops once the
											// forward walk has placed something.
											check=true;
											break;
										}
									}
								}else
								{
									break;
								}
							}
						}else
						{
							if(soVatCan==1)
							{
								arrVCHom.Add(new Vector3(widthMat,heightMat,0));
							}else if(soVatCan==2)
							{
								arrVCHom.Add(new Vector3(widthMat,heightMat,0));
								arrVCHom.Add(new Vector3(widthMat+widthHom+0.001f,heightMat,0));
								arrVCHom.Add(new Vector3(widthMat+widthHom/2f,heightMat+heightHom+0.1f,0.5f));
							}
							widthMat += Random.Range (3f, 7f);
							countWidthVatCanTrap = widthMat;
							break;
						}						
					}
					// Without this, the for loop would keep testing later pieces against the moved
					// widthMat.
					if(check)
					{
						break;
					}
				}
			}
		}
	}
	//end createHom---------------
	
	//createCotSet --------------
	private void createCotSet()
	{
		// Places lightning posts the same way as boxes, on the full top of a flat piece, and
		// avoids pieces holding a trap or a box in the same window.
		countWidthVatCanTrap = 0;
		while (countWidthVatCanTrap < countWidthMap) {
			
			countWidthVatCanTrap += kcVatCan;
			int tileRd = Random.Range (0, 100);
			if (tileRd < tileXhCotSet) {
				float heightMat=0f;
				float widthMat = Random.Range (0, 7.5f) + countWidthVatCanTrap;
				for (int i = 0; i < arrLandInfo.Count; i++) {
					bool check=false;
					if (widthMat >= arrLandInfo [i].positionLandX && widthMat <= arrLandInfo [i].positionLandX + arrLandInfo [i].width) {
						
						widthMat = arrLandInfo [i].positionLandX + widthCotSet / 2f;
						heightMat=arrLandInfo[i].positionLandY+arrLandInfo[i].height;
						bool occupied=false;
						for(int j=0; j<arrTrapMin.Count;j++)
						{
							if(arrTrapMin[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
							{
								break;
							}else if(arrTrapMin[j].x>=widthMat-widthCotSet/2f)
							{
								if(arrTrapMin[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
								{
									occupied=true;
									break;
								}
							}
						}
						// Boxes are checked only when no trap was found, over the same piece span.
						if(!occupied)
						{
							for (int j=0; j<arrVCHom.Count; j++) {
								if( arrVCHom[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
								{
									break;
								}else if(arrVCHom[j].x>=widthMat-widthCotSet/2f)
								{
									if(arrVCHom[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
									{
										occupied=true;
										break;
									}
								}
							}
						}
						
						// Slopes and occupied pieces send the search on to the next flat piece
						// that is free of both.
						if(occupied|| arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
						{
							int tiep=1;
							while(i+tiep<arrLandInfo.Count)
							{
								if(i+tiep<arrLandInfo.Count)
								{
									widthMat=arrLandInfo[i+tiep].positionLandX+widthCotSet/2f;
									if(arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG )
									{
										tiep++;
									}else
									{
										bool nextOccupied=false;
										for(int j=0; j<arrTrapMin.Count;j++)
										{
											if(arrTrapMin[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
											{
												break;
											}else if(arrTrapMin[j].x>=widthMat-widthCotSet/2f)
											{
												if(arrTrapMin[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
												{
													nextOccupied=true;
													break;
												}
											}
										}
										if(!nextOccupied)
										{
											for (int j=0; j<arrVCHom.Count; j++) {
												if( arrVCHom[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
												{
													break;
												}else if(arrVCHom[j].x>=widthMat-widthCotSet/2f)
												{
													if(arrVCHom[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
													{
														nextOccupied=true;
														break;
													}
												}
											}
										}
										if(nextOccupied)
										{
											tiep++;
										}else
										{
											// Posts are always recorded with z 0, so
											// updateShowLand always raises them by 1.
											heightMat=arrLandInfo[i+tiep].positionLandY+arrLandInfo[i+tiep].height;
											arrCotSet.Add(new Vector3(widthMat,heightMat,0));
											widthMat+= Random.Range(3f,7f);
											countWidthVatCanTrap=widthMat;
											check=true;
											break;
										}
									}
								}else
								{
									break;
								}
							}
						}else
						{
							arrCotSet.Add(new Vector3(widthMat,heightMat,0));
							widthMat += Random.Range (3f, 7f);
							countWidthVatCanTrap = widthMat;
							break;
						}						
					}
					if(check)
					{
						break;
					}
				}
			}
		}
	}
	//end createCotSet-------------
	
	//createHomHoaChat------------
	private void createHomHoaChat()
	{
		// Places chemical drums on flat pieces. It snaps with the post width and avoids pieces
		// holding a trap, box or post; in the forward walk only traps and boxes are rechecked.
		countWidthVatCanTrap = 0;
		while (countWidthVatCanTrap < countWidthMap) {
			
			countWidthVatCanTrap += kcVatCan;
			int tileRd = Random.Range (0, 100);
			if (tileRd < tileXhHomhoaChat) {
				float heightMat=0f;
				float widthMat = Random.Range (0, 7.5f) + countWidthVatCanTrap;
				for (int i = 0; i < arrLandInfo.Count; i++) {
					bool check=false;
					if (widthMat >= arrLandInfo [i].positionLandX && widthMat <= arrLandInfo [i].positionLandX + arrLandInfo [i].width) {
						
						widthMat = arrLandInfo [i].positionLandX + widthCotSet / 2f;
						heightMat=arrLandInfo[i].positionLandY+arrLandInfo[i].height;
						bool occupied=false;
						for(int j=0; j<arrTrapMin.Count;j++)
						{
							if(arrTrapMin[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
							{
								break;
							}else if(arrTrapMin[j].x>=widthMat-widthCotSet/2f)
							{
								if(arrTrapMin[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
								{
									occupied=true;
									break;
								}
							}
						}
						
						if(!occupied)
						{
							for (int j=0; j<arrVCHom.Count; j++) {
								if( arrVCHom[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
								{
									break;
								}else if(arrVCHom[j].x>=widthMat-widthCotSet/2f)
								{
									if(arrVCHom[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
									{
										occupied=true;
										break;
									}
								}
							}
						}
						
						// Posts are checked only when neither a trap nor a box was found.
						if(!occupied)
						{
							for (int j=0; j<arrCotSet.Count; j++) {
								if( arrCotSet[j].x>widthMat+arrLandInfo[i].width-widthCuaChan/2f)
								{
									break;
								}else if(arrCotSet[j].x>=widthMat-widthCotSet/2f)
								{
									if(arrCotSet[j].x<=widthMat+arrLandInfo[i].width-widthCuaChan/2f)
									{
										occupied=true;
										break;
									}
								}
							}
						}
						if(!occupied)
						{
							for (int j=0; j<arrCotSet.Count; j++) {
								if( arrCotSet[j].x>widthMat+arrLandInfo[i].width-widthCuaChan/2f)
								{
									break;
								}else if(arrCotSet[j].x>=widthMat-widthCotSet/2f)
								{
									if(arrCotSet[j].x<=widthMat+arrLandInfo[i].width-widthCuaChan/2f)
									{
										occupied=true;
										break;
									}
								}
							}
						}
						
						if(occupied|| arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
						{
							int tiep=1;
							while(i+tiep<arrLandInfo.Count)
							{
								if(i+tiep<arrLandInfo.Count)
								{
									widthMat=arrLandInfo[i+tiep].positionLandX+widthCotSet/2f;
									if(arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG )
									{
										tiep++;
									}else
									{
										bool nextOccupied=false;
										for(int j=0; j<arrTrapMin.Count;j++)
										{
											if(arrTrapMin[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
											{
												break;
											}else if(arrTrapMin[j].x>=widthMat-widthCotSet/2f)
											{
												if(arrTrapMin[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
												{
													nextOccupied=true;
													break;
												}
											}
										}
										if(!nextOccupied)
										{
											for (int j=0; j<arrVCHom.Count; j++) {
												if( arrVCHom[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
												{
													break;
												}else if(arrVCHom[j].x>=widthMat-widthCotSet/2f)
												{
													if(arrVCHom[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
													{
														nextOccupied=true;
														break;
													}
												}
											}
										}
										if(nextOccupied)
										{
											tiep++;
										}else
										{
											heightMat=arrLandInfo[i+tiep].positionLandY+arrLandInfo[i+tiep].height;
											arrHomHoaChat.Add(new Vector3(widthMat,heightMat,0));
											widthMat+= Random.Range(3f,7f);
											countWidthVatCanTrap=widthMat;
											check=true;
											break;
										}
									}
								}else
								{
									break;
								}
							}
						}else
						{
							arrHomHoaChat.Add(new Vector3(widthMat,heightMat,0));
							widthMat += Random.Range (3f, 7f);
							countWidthVatCanTrap = widthMat;
							break;
						}						
					}
					if(check)
					{
						break;
					}
				}
			}
		}
	}
	//end createHomHoaChat----------
	
	//createCuaChan-----------
	private void createCuaChan()
	{
		// Places doors only on pieces whose y is at least 5.55, which with the default minTang2 of
		// 6.5 includes the raised-zone ground at 6.5 - 0.95 = 5.55. A door avoids pieces holding a
		// trap, a floating platform, a box, a post or a drum.
		countWidthVatCanTrap = 0;
		while (countWidthVatCanTrap < countWidthMap) {
			
			countWidthVatCanTrap += kcVatCan;
			int tileRd = Random.Range (0, 100);
			if (tileRd < tileXhCuaChan) {
				float heightMat=0f;
				float widthMat = Random.Range (0, 7.5f) + countWidthVatCanTrap;
				for (int i = 0; i < arrLandInfo.Count; i++) {
					// Lower pieces are skipped before any test, so a candidate over terrace ground
					// finds no piece and places nothing.
					if(arrLandInfo[i].positionLandY<5.55f)
					{
						continue;
					}
					bool check=false;
					if (widthMat >= arrLandInfo [i].positionLandX && widthMat <= arrLandInfo [i].positionLandX + arrLandInfo [i].width) {
						
						widthMat = arrLandInfo [i].positionLandX + widthCotSet / 2f;
						heightMat=arrLandInfo[i].positionLandY+arrLandInfo[i].height;
						bool occupied=false;
						for(int j=0; j<arrTrapMin.Count;j++)
						{
							if(arrTrapMin[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
							{
								break;
							}else if(arrTrapMin[j].x>=widthMat-widthCotSet/2f)
							{
								if(arrTrapMin[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
								{
									occupied=true;
									break;
								}
							}
						}
						if(!occupied)
						{
							// A platform counts when it starts at or after the window's left edge
							// and its midpoint is at or before the right edge; the first platform
							// whose midpoint lies past the right edge ends the scan.
							for (int j=0; j<arrLandInfoT.Count; j++) {
								if( arrLandInfoT[j].positionLandX+arrLandInfoT[j].width/2f>widthMat+arrLandInfo[i].width-widthCuaChan/2f)
								{
									break;
								}else if(arrLandInfoT[j].positionLandX>=widthMat-widthCuaChan/2f && arrLandInfoT[j].positionLandX+arrLandInfoT[j].width/2f<=widthMat+arrLandInfo[i].width-widthCuaChan/2f)
								{									
										occupied=true;
										break;
								}
							}
						}
						
						if(!occupied)
						{
							for (int j=0; j<arrVCHom.Count; j++) {
								if( arrVCHom[j].x>widthMat+arrLandInfo[i].width-widthCuaChan/2f)
								{
									break;
								}else if(arrVCHom[j].x>=widthMat-widthCotSet/2f)
								{
									if(arrVCHom[j].x<=widthMat+arrLandInfo[i].width-widthCuaChan/2f)
									{
										occupied=true;
										break;
									}
								}
							}
						}
						if(!occupied)
						{
							for (int j=0; j<arrCotSet.Count; j++) {
								if( arrCotSet[j].x>widthMat+arrLandInfo[i].width-widthCuaChan/2f)
								{
									break;
								}else if(arrCotSet[j].x>=widthMat-widthCotSet/2f)
								{
									if(arrCotSet[j].x<=widthMat+arrLandInfo[i].width-widthCuaChan/2f)
									{
										occupied=true;
										break;
									}
								}
							}
						}
						if(!occupied)
						{
							for (int j=0; j<arrHomHoaChat.Count; j++) {
								if( arrHomHoaChat[j].x>widthMat+arrLandInfo[i].width-widthCuaChan/2f)
								{
									break;
								}else if(arrHomHoaChat[j].x>=widthMat-widthCotSet/2f)
								{
									if(arrHomHoaChat[j].x<=widthMat+arrLandInfo[i].width-widthCuaChan/2f)
									{
										occupied=true;
										break;
									}
								}
							}
						}
						
						if(occupied|| arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
						{
							int tiep=1;
							while(i+tiep<arrLandInfo.Count)
							{
								if(i+tiep<arrLandInfo.Count)
								{
									widthMat=arrLandInfo[i+tiep].positionLandX+widthCotSet/2f;
									if(arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN|| arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN || arrLandInfo[i+tiep].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG )
									{
										tiep++;
									}else
									{
										bool nextOccupied=false;
										for(int j=0; j<arrTrapMin.Count;j++)
										{
											if(arrTrapMin[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
											{
												break;
											}else if(arrTrapMin[j].x>=widthMat-widthCotSet/2f)
											{
												if(arrTrapMin[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
												{
													nextOccupied=true;
													break;
												}
											}
										}
										if(!nextOccupied)
										{
											// In the forward walk both bounds are tested on the
											// platform's midpoint, and only traps, platforms and
											// boxes are rechecked.
											for (int j=0; j<arrLandInfoT.Count; j++) {
												if( arrLandInfoT[j].positionLandX+arrLandInfoT[j].width/2f>widthMat+arrLandInfo[i].width-widthCuaChan/2f)
												{
													break;
												}else if(arrLandInfoT[j].positionLandX+arrLandInfoT[j].width/2f>=widthMat-widthCuaChan/2f && arrLandInfoT[j].positionLandX+arrLandInfoT[j].width/2f<=widthMat+arrLandInfo[i].width-widthCuaChan/2f)
												{									
													nextOccupied=true;
													break;
												}
											}
										}
										
										if(!nextOccupied)
										{
											for (int j=0; j<arrVCHom.Count; j++) {
												if( arrVCHom[j].x>widthMat+arrLandInfo[i].width-widthCotSet/2f)
												{
													break;
												}else if(arrVCHom[j].x>=widthMat-widthCotSet/2f)
												{
													if(arrVCHom[j].x<=widthMat+arrLandInfo[i].width-widthCotSet/2f)
													{
														nextOccupied=true;
														break;
													}
												}
											}
										}
										if(nextOccupied)
										{
											tiep++;
										}else
										{
											heightMat=arrLandInfo[i+tiep].positionLandY+arrLandInfo[i+tiep].height;
											arrCuaChan.Add(new Vector3(widthMat,heightMat,0));
											widthMat+= Random.Range(3f,7f);
											countWidthVatCanTrap=widthMat;
											check=true;
											break;
										}
									}
								}else
								{
									break;
								}
							}
						}else
						{
							arrCuaChan.Add(new Vector3(widthMat,heightMat,0));
							widthMat += Random.Range (3f, 7f);
							countWidthVatCanTrap = widthMat;
							break;
						}						
					}
					if(check)
					{
						break;
					}
				}
			}
		}
	}
	//end createCuaChan-------
	
	//bat dau tao map
	private void setupCreateForMap()
	{

		// Maps 0 and 1 use the default land set, and every other value uses the Map2 set for the
		// slopes and flats; the base blocks and raised-zone slopes come from the same paths for
		// all maps.
		if (indexMap1 == 1 || indexMap1 == 0) {
			prefabLandDocLen =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandLen1",typeof(GameObject)));
			prefabLandDocXuong = (GameObject)Instantiate(Resources.Load("LandElement/ElementLandXuong1",typeof(GameObject)));
			prefabLandNgangDuoi =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandNgangDuoi1",typeof(GameObject)));
			prefabLandDe1=(GameObject)Instantiate(Resources.Load("LandElement/ElementLandDe1",typeof(GameObject)));
			prefabLandNgangTren=(GameObject)Instantiate(Resources.Load("LandElement/ElementLandNgangTren1",typeof(GameObject)));
			prefabLandDe2=(GameObject)Instantiate(Resources.Load("LandElement/ElementLandDe2",typeof(GameObject)));
			
			prefabLandDocLenT1=(GameObject)Instantiate(Resources.Load("LandElement/ElementLandLenT1",typeof(GameObject)));
			prefabLandDocXuongT1 = (GameObject)Instantiate(Resources.Load("LandElement/ElementLandXuongT1",typeof(GameObject)));
		} else {
			prefabLandDocLen =(GameObject)Instantiate(Resources.Load("LandElement/Map2/Map2ElementLandLen1",typeof(GameObject)));
			prefabLandDocXuong = (GameObject)Instantiate(Resources.Load("LandElement/Map2/Map2ElementLandXuong1",typeof(GameObject)));
			prefabLandNgangDuoi =(GameObject)Instantiate(Resources.Load("LandElement/Map2/Map2ElementLandNgangDuoi1",typeof(GameObject)));
			prefabLandDe1=(GameObject)Instantiate(Resources.Load("LandElement/ElementLandDe1",typeof(GameObject)));
			prefabLandNgangTren=(GameObject)Instantiate(Resources.Load("LandElement/Map2/Map2ElementLandNgangTren1",typeof(GameObject)));
			prefabLandDe2=(GameObject)Instantiate(Resources.Load("LandElement/ElementLandDe2",typeof(GameObject)));
			
			prefabLandDocLenT1=(GameObject)Instantiate(Resources.Load("LandElement/ElementLandLenT1",typeof(GameObject)));
			prefabLandDocXuongT1 = (GameObject)Instantiate(Resources.Load("LandElement/ElementLandXuongT1",typeof(GameObject)));
		}
		// Each template gets setupBefore before its sizes are read, then is deactivated; clones of
		// an inactive object start inactive, which is why every spawn calls SetActive(true).
		if (prefabLandDocLen != null) {
			prefabLandDocLen.GetComponent<LandTideScript> ().setupBefore ();
			prefabLandDocLen.SetActive(false);
		}

		if (prefabLandDocXuong != null) {
			prefabLandDocXuong.GetComponent<LandTideScript> ().setupBefore ();
			prefabLandDocXuong.SetActive(false);
		}
		if (prefabLandNgangDuoi != null) {
			prefabLandNgangDuoi.GetComponent<LandTideScript> ().setupBefore ();
			prefabLandNgangDuoi.SetActive(false);
		}
		if (prefabLandDe1 != null) {
			prefabLandDe1.GetComponent<LandTideScript> ().setupBefore ();
			prefabLandDe1.SetActive(false);
		}
		if (prefabLandNgangTren != null) {
			prefabLandNgangTren.GetComponent<LandTideScript> ().setupBefore ();
			prefabLandNgangTren.SetActive(false);
		}
		if (prefabLandDe2 != null) {
			prefabLandDe2.GetComponent<LandTideScript> ().setupBefore ();
			prefabLandDe2.SetActive(false);
		}
		if (prefabLandDocLenT1 != null) {
			prefabLandDocLenT1.GetComponent<LandTideScript> ().setupBefore ();
			prefabLandDocLenT1.SetActive(false);
		}
		if (prefabLandDocXuongT1 != null) {
			prefabLandDocXuongT1.GetComponent<LandTideScript> ().setupBefore ();
			prefabLandDocXuongT1.SetActive(false);
		}
		// Width of one flat piece. It serves as the gap width in createRandonMap and as extra
		// distance behind the despawn line.
		if(prefabLandNgangDuoi!=null)
		{
			widthLandInput = prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
		}
	}
	
	/// <summary>
	/// Prepares the floating platform template from the same path for every map, and records its
	/// width.
	/// </summary>
	private void setupCreateForMapT()
	{
		prefabLandNgangDuoiT =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandNgangDuoiT1",typeof(GameObject)));
		prefabLandNgangDuoiT.GetComponent<LandTideScript>().setupBefore();
		widthLandInputT = prefabLandNgangDuoiT.GetComponent<LandTideScript>().width;
		prefabLandNgangDuoiT.SetActive(false);
	}
	
	private float widthLandInput;
	private float widthLandInputT;
	
	//update map
	void FixedUpdate () {
		// Spawns and culls every physics step; for maps 0 and 1 it also runs updateCreateMapBoss,
		// which keeps appending ground past the generated end while the camera advances.
		updateShowLand ();
		if (indexMap1==1 || indexMap1==0) {
			updateCreateMapBoss();
		}
	}

	
	/// <summary>
	/// Lays terraces: runs of flat pieces at the current tier, each followed by a gap or a step up
	/// or down, until at least rangeKhu1 has been added. It then steps back down to tier 0, adds
	/// three flat pieces, and for maps 0 and 1 hands on to createUpKhu1Len2. Returning because
	/// rangeMap was reached ends the generation chain.
	/// </summary>
	private void createRandonMap()
	{
		// rangeMap is tested only between runs, so a run of 10 or 20 flat pieces may end past
		// rangeMap.
		float  rangeMap1 = countWidthMap + rangeKhu1;
		if(countWidthMap>=rangeMap)
		{
			return;
		}
		while(countWidthMap<rangeMap1)
		{
			if(countWidthMap>=rangeMap)
			{
				return;
			}
			// With the defaults Random.Range(0, 2) gives 0 or 1, so soLuongNhay1 is 10 or 20.
			int soLuongNhay = Random.Range(0,maxIndexLandAfterRdLand/indexNhayLandRdLand);
			int soLuongNhay1 = (soLuongNhay+1)*indexNhayLandRdLand;
			for(int i=0; i<soLuongNhay1;i++)
			{
				ItemLandInfo itemInfo = new ItemLandInfo();
				itemInfo.indexTang=indexTang;
				// Tier 0 pieces are lower flats; any higher tier uses the upper-flat type.
				if(indexTang==0)
				{
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;;	
				}else
				{
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_TREN;	
				}
				float height = 0;
				if(indexTang==0||indexTang==1)
				{
					itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					height =0;
				}else if(indexTang==2)
				{
					itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					height = prefabLandDe2.GetComponent<LandTideScript>().height;
				}
				
				itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
				itemInfo.positionLandX = countWidthMap ;
				itemInfo.positionLandY =height;
				countWidthMap += itemInfo.width- themVaoX;
				arrLandInfo.Add( itemInfo);
			}
			// A gap skips one flat piece's width and keeps the tier unchanged.
			int tileHo = Random.Range(0,100);
			bool hoRanDom = false;
			if(tileHo<tileXuatHienHo)
			{
				countWidthMap+=widthLandInput;
			}else
			{
				// At the bottom tier the step must go up and at the top tier it must go down; only
				// a middle tier chooses at random.
				if(indexTang==minTang)
				{
					checkUpTang=true;
					if(Random.Range(0,100)<tileLenTangNua)
					{						
						hoRanDom=true;
					}
				}else if(indexTang== maxTang){
					checkUpTang=false;
					if(Random.Range(0,100)<tileLenTangNua)
					{						
						hoRanDom=true;
					}
				}else
				{
					// Not reached with the default tiers 0 and 1, because every tier is then a
					// limit.
					if(Random.Range(0,2)==0)
					{
						checkUpTang=true;
					}else
					{
						checkUpTang=false;
					}
				}
				// A rising piece is recorded at the lower tier, and only then is the tier raised.
				if(checkUpTang)
				{
					ItemLandInfo itemInfo = new ItemLandInfo();
					itemInfo.indexTang=indexTang;
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.LEN;							
					float height = 0;
					if(indexTang==0)
					{
						itemInfo.height= prefabLandDocLen.GetComponent<LandTideScript>().height;
						height =0;
					}else if(indexTang==1)
					{
						itemInfo.height= prefabLandDocLen.GetComponent<LandTideScript>().height;
						height = prefabLandDe2.GetComponent<LandTideScript>().height;
					}
					
					itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
					itemInfo.positionLandX = countWidthMap;
					itemInfo.positionLandY =height;
					countWidthMap += itemInfo.width - themVaoX;
					arrLandInfo.Add( itemInfo);
					indexTang++;
					// A second rise needs the raised tier still below maxTang, so with maxTang 1 a
					// double climb from 0 never happens.
					if(hoRanDom && indexTang<maxTang)
					{
						height =0;
						ItemLandInfo itemInfo1 = new ItemLandInfo();
						itemInfo1.indexTang=indexTang;
						itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.LEN;	
						if(indexTang==0)
						{
							itemInfo1.height= prefabLandDocLen.GetComponent<LandTideScript>().height;
							height =0;
						}else if(indexTang==1)
						{
							itemInfo1.height= prefabLandDocLen.GetComponent<LandTideScript>().height;
							height = prefabLandDe2.GetComponent<LandTideScript>().height;
						}
						
						itemInfo1.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
						itemInfo1.positionLandX = countWidthMap;
						itemInfo1.positionLandY =height;
						countWidthMap += itemInfo1.width - themVaoX;
						arrLandInfo.Add( itemInfo1);
						indexTang++;
					}
					
				}else
				{
					// For a drop the tier is lowered first, so the falling piece is recorded at
					// the lower tier.
					indexTang--;
					ItemLandInfo itemInfo = new ItemLandInfo();
					itemInfo.indexTang=indexTang;
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.XUONG;							
					float height = 0;
					if(indexTang==0)
					{
						itemInfo.height= prefabLandDocXuong.GetComponent<LandTideScript>().height;
						height =0;
					}else if(indexTang==1)
					{
						itemInfo.height= prefabLandDocXuong.GetComponent<LandTideScript>().height;
						height = prefabLandDe2.GetComponent<LandTideScript>().height;
					}
					
					itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
					itemInfo.positionLandX = countWidthMap;
					itemInfo.positionLandY =height;
					countWidthMap += itemInfo.width - themVaoX;
					arrLandInfo.Add( itemInfo);
					// A second drop needs the tier still above minTang; with minTang 0 and maxTang
					// 1 it never happens.
					if(hoRanDom && indexTang>minTang)
					{
						indexTang--;
						ItemLandInfo itemInfo1 = new ItemLandInfo();
						itemInfo1.indexTang=indexTang;
						itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.XUONG;							
						height=0;
						if(indexTang==0)
						{
							itemInfo1.height= prefabLandDocXuong.GetComponent<LandTideScript>().height;
							height =0;
						}else if(indexTang==1)
						{
							itemInfo1.height= prefabLandDocXuong.GetComponent<LandTideScript>().height;
							height = prefabLandDe2.GetComponent<LandTideScript>().height;
						}
						
						itemInfo1.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
						itemInfo1.positionLandX = countWidthMap;
						itemInfo1.positionLandY =height;
						countWidthMap += itemInfo1.width - themVaoX;
						arrLandInfo.Add( itemInfo1);
					}
					
				}
				// Every step is followed by one flat piece at the new tier. Tier 1 uses the upper
				// flat's height at y 0, and tier 2 sits on the height of the upper base block.
				ItemLandInfo itemInfo2 = new ItemLandInfo();
				itemInfo2.indexTang=indexTang;
				if(indexTang==0)
				{
					itemInfo2.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;;	
				}else
				{
					itemInfo2.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_TREN;	
				}
				float height1 = 0;
				if(indexTang==0)
				{
					itemInfo2.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					height1 =0;
				}else if(indexTang==1)
				{
					itemInfo2.height= prefabLandNgangTren.GetComponent<LandTideScript>().height;
					height1 =0;
				}else if(indexTang==2)
				{
					itemInfo2.height= prefabLandNgangTren.GetComponent<LandTideScript>().height;
					height1 = prefabLandDe2.GetComponent<LandTideScript>().height;
				}
				
				itemInfo2.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
				itemInfo2.positionLandX = countWidthMap ;
				itemInfo2.positionLandY =height1;
				countWidthMap += itemInfo2.width- themVaoX;
				arrLandInfo.Add( itemInfo2);
			}
		}
		// Closing descent: one falling piece per tier until tier 0.
		while(indexTang>0)
		{
			indexTang--;
			ItemLandInfo itemInfo = new ItemLandInfo();
			itemInfo.indexTang=indexTang;
			itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.XUONG;							
			float height = 0;
			if(indexTang==0)
			{
				itemInfo.height= prefabLandDocXuong.GetComponent<LandTideScript>().height;
				height =0;
			}else if(indexTang==1)
			{
				itemInfo.height= prefabLandDocXuong.GetComponent<LandTideScript>().height;
				height = prefabLandDe2.GetComponent<LandTideScript>().height;
			}
			
			itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
			itemInfo.positionLandX = countWidthMap;
			itemInfo.positionLandY =height;
			countWidthMap += itemInfo.width - themVaoX;
			arrLandInfo.Add( itemInfo);
		}
		// Three flat tier-0 pieces at y 0. createUpKhu1Len2 measures its first rise from the
		// height of the last of these.
		for(int i=0; i<3;i++)
		{
			ItemLandInfo itemInfo1 = new ItemLandInfo();
			itemInfo1.indexTang=indexTang;
			if(indexTang==0)
			{
				itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;;	
			}else
			{
				itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_TREN;	
			}
			float height1 = 0;
			if(indexTang==0||indexTang==1)
			{
				itemInfo1.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
				height1 =0;
			}else if(indexTang==2)
			{
				itemInfo1.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
				height1 = prefabLandDe2.GetComponent<LandTideScript>().height;
			}
			
			itemInfo1.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
			itemInfo1.positionLandX = countWidthMap ;
			itemInfo1.positionLandY =height1;
			countWidthMap += itemInfo1.width- themVaoX;
			arrLandInfo.Add( itemInfo1);
		}
		// The chain only continues for maps 0 and 1.
		if(indexMap1==1 || indexMap1 ==0)
		{
			createUpKhu1Len2();
		}
		
	}
	/// <summary>
	/// Lays the raised zone: flat pieces at minTang2 - 0.95 for rangeKhu2 or up to rangeMap,
	/// floating platforms over that stretch, then the descent, which starts createRandonMap in
	/// turn. Returning at rangeMap is one of the places where the recursive chain ends, so each
	/// full cycle adds one call frame per stage.
	/// </summary>
	private void createMapKhu2()
	{
		
		float  rangeMap1 = countWidthMap + rangeKhu2;
		if(rangeMap1>rangeMap)
		{
			rangeMap1=rangeMap;
		}
		// Start x of this stretch, used as the left limit for its platforms.
		float rangeLand = countWidthMap;
		if(countWidthMap>=rangeMap)
		{
			return;
		}
		while(countWidthMap<rangeMap1)
		{
			if(countWidthMap>=rangeMap)
			{
				break;
			}
			ItemLandInfo itemInfo1 = new ItemLandInfo();
			itemInfo1.indexTang=0;
			itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
			itemInfo1.positionLandY = minTang2-0.95f;
			itemInfo1.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
			itemInfo1.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
			itemInfo1.positionLandX = countWidthMap;
			countWidthMap += itemInfo1.width-themVaoX;
			arrLandInfo.Add( itemInfo1);
		}
		
		//createlan ben tren khu 2
		creatLandTrenKhu2(rangeLand, rangeMap1);
		
		// Runs even when the flat loop stopped at rangeMap; the descent then closes the ground
		// with its end-of-range piece.
		createDownKhu2Xuong1();
	}
	
	/// <summary>
	/// Fills startWidth to endWidth with series of platforms in arrLandInfoT. Each series starts 15
	/// to 23 further on at minTang2 + heightBegin (7.1 with the defaults) and has 5 to 8 groups of
	/// 1 or 2 touching platforms. Between groups there is a 1.8 gap and a height change of -0.6, 0
	/// or +0.6 chosen within the band.
	/// </summary>
	private void creatLandTrenKhu2(float startWidth, float endWidth)
	{
		float width = startWidth;
		while(width < endWidth)
		{
			// Float range, so the jump can be anywhere from 15 to 23.
			float kcNhay= Random.Range(15f,23f);
			width+=kcNhay;
			// Every series restarts at the same height, whatever height the previous series ended
			// at.
			float heightLand = minTang2+heightBegin;
			if(width >= endWidth)
				return;
			
			// Int range, so 5 to 8 groups.
			int soLuongLandTren = Random.Range(5,9);
			for(int i = 0; i < soLuongLandTren; i++)
			{
				int itemRd;
				// The first group keeps the start height. With defaults 7.1 - 0.75 = 6.35 is below
				// 6.5, so the next group can only stay level or rise.
				if(i==0)
				{
					itemRd=3;
				}else if(heightLand+heightLandTrenKhu2>maxTang2)
				{
					itemRd=Random.Range(1,4);
				}else if(heightLand-heightLandTrenKhu2 <minTang2)
				{
					itemRd=Random.Range(3,6);
				}else
				{
					itemRd=Random.Range(1,6);
				}
				// Rolls 1 and 2 lower the series, 3 keeps it, 4 and 5 raise it; near a bound the
				// roll range leaves out the forbidden direction.
				if(itemRd==1||itemRd==2)
				{
					heightLand-=kcCaoLenTrenKhu2;
				}else if(itemRd==3)
				{
				}else if(itemRd==4||itemRd==5)
				{
					heightLand+=kcCaoLenTrenKhu2;
				}
				// The gap is added before each group, including the first.
				width+= kcGiua2LandTrenKhu2;
				// One or two platforms placed edge to edge, each overlapping the previous one by
				// themVaoX.
				int soLuongLandTrenKhu2 = Random.Range(1,3);
				for(int j=0; j<soLuongLandTrenKhu2;j++)
				{
					ItemLandInfo itemInfo1 = new ItemLandInfo();
					itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.TREN_NGANG_DUOI;;					
					itemInfo1.height= prefabLandNgangDuoiT.GetComponent<LandTideScript>().height;
					itemInfo1.width = prefabLandNgangDuoiT.GetComponent<LandTideScript>().width;
					itemInfo1.positionLandX = width;
					itemInfo1.positionLandY =heightLand;
					arrLandInfoT.Add( itemInfo1);
					width+= itemInfo1.width-themVaoX;
					if(width >= endWidth)
						return;
				}
				if(width >= endWidth)
					return;
			}
		}
	}
	
	/// <summary>
	/// Steps the ground down from the raised zone with falling raised-zone slopes and short flat
	/// runs. It stops at the first slope that would bring the top below 1.5, finishing with a flat
	/// piece at that height and one at y 0, and then starts createRandonMap. Reaching rangeMap
	/// instead adds one closing piece and returns, which ends the chain.
	/// </summary>
	private void createDownKhu2Xuong1()
	{
		// Top of the last raised-zone flat piece, its y plus its height.
		float top = arrLandInfo[arrLandInfo.Count-1].positionLandY+arrLandInfo[arrLandInfo.Count-1].height;
		ItemLandInfo itemInfo = new ItemLandInfo();
		itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG;							
		itemInfo.height= prefabLandDocXuongT1.GetComponent<LandTideScript>().height;
		itemInfo.width= prefabLandDocXuongT1.GetComponent<LandTideScript>().width;	
		itemInfo.positionLandX = countWidthMap;
		// The first falling slope is placed so that its own top lines up with that top.
		top -= itemInfo.height;
		itemInfo.positionLandY =top;
		countWidthMap += itemInfo.width-themVaoX;
		arrLandInfo.Add( itemInfo);
		
		// The loop normally ends through the break below, not through this condition.
		while(top>0)
		{
			// The closing piece stands at y 0 with its height set to the running top, after a 0.2
			// reduction when the last piece is a falling slope.
			if(countWidthMap>=rangeMap)
			{
				ItemLandInfo itemInfo1 = new ItemLandInfo();
				itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;							
				itemInfo1.positionLandY =0;
				itemInfo1.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
				if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG)
				{
					top-=0.20f;
				}else if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
				{
					top += arrLandInfo[arrLandInfo.Count-1].height - itemInfo.height;
				}
				itemInfo1.height= top;
				itemInfo1.positionLandX = countWidthMap;
				countWidthMap += itemInfo1.width-themVaoX;
				arrLandInfo.Add( itemInfo1);
				return;
			}
			// Rolls 0 and 1 out of 0 to 3, so half the passes place a slope and half place flat
			// pieces.
			int rdTyLe = Random.Range(0,4);
			if(rdTyLe<2)
			{
				itemInfo = new ItemLandInfo();
				itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG;							
				itemInfo.height= prefabLandDocXuongT1.GetComponent<LandTideScript>().height;
				itemInfo.width= prefabLandDocXuongT1.GetComponent<LandTideScript>().width;	
				itemInfo.positionLandX = countWidthMap;
				// After a flat piece the top drops by the slope's height minus the flat piece's
				// height; after another slope it drops by half the slope's height less 0.01.
				if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI)
				{
					top-=itemInfo.height-arrLandInfo[arrLandInfo.Count-1].height;
				}else
				{
					top-=itemInfo.height/2f-0.01f;
				}
				// The drop is undone and the descent is finished with a flat piece at the current
				// top (0.2 lower right after a slope) and a flat piece at y 0.
				if(top<1.5f)
				{
					if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI)
					{
						top+=itemInfo.height-arrLandInfo[arrLandInfo.Count-1].height;
					}else
					{
						top+=itemInfo.height/2f-0.01f;
					}
					itemInfo = new ItemLandInfo();
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
					if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG)
					{
						top-=0.2f;
					}
					itemInfo.positionLandY =top;
					itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
					itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					itemInfo.positionLandX = countWidthMap;
					countWidthMap += itemInfo.width-themVaoX;
					arrLandInfo.Add( itemInfo);
					itemInfo = new ItemLandInfo();
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;							
					itemInfo.positionLandY =0;
					itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
					itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					itemInfo.positionLandX = countWidthMap;
					countWidthMap += itemInfo.width-themVaoX;
					arrLandInfo.Add( itemInfo);
					break;
				}
				itemInfo.positionLandY =top;
				countWidthMap += itemInfo.width-themVaoX;
				arrLandInfo.Add( itemInfo);
			}else
			{
				// One or two flat pieces; only the first one after a slope is lowered by 0.2,
				// since the second follows a flat piece.
				int soLuongDeCao = Random.Range(1,3);
				for(int i=0; i<soLuongDeCao;i++)
				{
					itemInfo = new ItemLandInfo();
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
					if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG)
					{
						top-=0.2f;
					}
					itemInfo.positionLandY =top;
					itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
					itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					itemInfo.positionLandX = countWidthMap;
					countWidthMap += itemInfo.width-themVaoX;
					arrLandInfo.Add( itemInfo);
				}
				
			}
		}
		// Reached only through the break above, so the terraces start right after the flat piece
		// at y 0.
		createRandonMap();
	}
	
	/// <summary>
	/// Climbs from the terraces to the raised zone with rising raised-zone slopes and short flat
	/// runs. It stops when the next slope would carry its top past minTang2, finishing with a flat
	/// piece whose top meets minTang2, and then starts createMapKhu2. Reaching rangeMap adds one
	/// flat piece at y 0 and returns, which ends the chain.
	/// </summary>
	private void createUpKhu1Len2()
	{
		// Uses only the last piece's height, because the last piece here is a tier-0 flat at y 0
		// from createRandonMap.
		float top = arrLandInfo[arrLandInfo.Count-1].height;
		ItemLandInfo itemInfo = new ItemLandInfo();
		itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.TREN_LEN;							
		itemInfo.height= prefabLandDocLenT1.GetComponent<LandTideScript>().height;
		itemInfo.width= prefabLandDocLenT1.GetComponent<LandTideScript>().width;	
		itemInfo.positionLandX = countWidthMap;
		// The first slope sits half its height, plus 0.01, below that top.
		top -= itemInfo.height/2f+0.01f;
		itemInfo.positionLandY =top;
		countWidthMap += itemInfo.width-themVaoX;
		arrLandInfo.Add( itemInfo);
		// If the first slope already reaches rangeMap, a closing flat piece at y 0 gets the
		// running top as its height, after the same adjustments as in the descent.
		if(countWidthMap>=rangeMap)
		{
			ItemLandInfo itemInfo1 = new ItemLandInfo();
			itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;							
			itemInfo1.positionLandY =0;
			itemInfo1.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
			if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG)
			{
				top-=0.20f;
			}else if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
			{
				top += arrLandInfo[arrLandInfo.Count-1].height - itemInfo.height;
			}
			itemInfo1.height= top;
			itemInfo1.positionLandX = countWidthMap;
			countWidthMap += itemInfo1.width-themVaoX;
			arrLandInfo.Add( itemInfo1);
			return;
		}
		// minTang2 is also the level that createMapKhu2's ground reaches, so the climb aims for
		// it.
		while(top<minTang2)
		{
			if(countWidthMap>=rangeMap)
			{
				ItemLandInfo itemInfo1 = new ItemLandInfo();
				itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;							
				itemInfo1.positionLandY =0;
				itemInfo1.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
				itemInfo1.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
				itemInfo1.positionLandX = countWidthMap;
				countWidthMap += itemInfo1.width-themVaoX;
				arrLandInfo.Add( itemInfo1);
				return;
			}
			// Rolls 0 and 1 out of 0 to 4, so two passes in five place a slope.
			int tileLoai = Random.Range(0,5);
			if(tileLoai<2)
			{
				itemInfo = new ItemLandInfo();
				itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.TREN_LEN;							
				itemInfo.height= prefabLandDocLenT1.GetComponent<LandTideScript>().height;
				itemInfo.width= prefabLandDocLenT1.GetComponent<LandTideScript>().width;	
				itemInfo.positionLandX = countWidthMap;
				// After a flat piece the top rises 0.2; after another slope it rises half the
				// slope's height less 0.01.
				if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI)
				{
					top+=0.2f;
				}else
				{
					top+=itemInfo.height/2f-0.01f;
				}
				// If this slope's top would pass minTang2, the rise is undone. A flat piece is
				// placed at the current top, lifted by the last slope's height minus its own after
				// a slope, and then a flat piece at minTang2 minus its height, so its top is at
				// minTang2.
				if(top+itemInfo.height>minTang2)
				{
					if(arrLandInfo[arrLandInfo.Count-1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI)
					{
						top-=0.2f;
					}else
					{
						top-=itemInfo.height/2f-0.01f;
					}
					itemInfo = new ItemLandInfo();
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
					itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
					itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					if(arrLandInfo[arrLandInfo.Count-1].typeInfo == ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
					{
						top+=arrLandInfo[arrLandInfo.Count-1].height - itemInfo.height;
					}
					itemInfo.positionLandY =top;
					itemInfo.positionLandX = countWidthMap;
					countWidthMap += itemInfo.width-themVaoX;
					arrLandInfo.Add( itemInfo);
					itemInfo = new ItemLandInfo();
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;							
					itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
					itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					// This last piece bridges to the raised-zone ground that createMapKhu2 lays
					// next.
					itemInfo.positionLandY =minTang2 - itemInfo.height;
					itemInfo.positionLandX = countWidthMap;
					countWidthMap += itemInfo.width-themVaoX;
					arrLandInfo.Add( itemInfo);
					break;
				}
				itemInfo.positionLandY =top;
				countWidthMap += itemInfo.width-themVaoX;
				arrLandInfo.Add( itemInfo);
			}else
			{
				// One or two flat pieces; after a rising slope each is lifted so that its top
				// meets the slope's top.
				int soLuongDeCao = Random.Range(1,3);
				for(int i=0; i<soLuongDeCao;i++)
				{
					itemInfo = new ItemLandInfo();
					itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
					itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;
					itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
					if(arrLandInfo[arrLandInfo.Count-1].typeInfo == ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
					{
						top+=arrLandInfo[arrLandInfo.Count-1].height - itemInfo.height;
					}
					itemInfo.positionLandY =top;
					itemInfo.positionLandX = countWidthMap;
					countWidthMap += itemInfo.width-themVaoX;
					arrLandInfo.Add( itemInfo);
				}
				
			}
		}
		// Loops back into the raised zone, so the four stages repeat until one of them reaches
		// rangeMap.
		createMapKhu2();
		
		
	}
	/// <summary>
	/// Shared cursor for all obstacle passes; each pass resets it to 0 before its own walk.
	/// </summary>
	private float countWidthVatCanTrap;
	/// <summary>
	/// End x of the generated ground; generation advances it, and createLandBossDiBo keeps growing
	/// it during play.
	/// </summary>
	private float countWidthMap;
	private const int LEN_THUONG=0;
	private const int LEN =1;
	private const int LEN_LEN =2;
	private const int XUONG=3;
	private const int XUONG_XUONG =4;

	
	/// <summary>
	/// Runs every FixedUpdate. toiNoi is the spawn horizon and noRightCheck the despawn line; for
	/// each kind of stored item, pending entries between the two are instantiated or taken from a
	/// pool, and live objects behind the line are destroyed or pooled. Without a camera both values
	/// stay 0.
	/// </summary>
	private void updateShowLand()
	{
		float toiNoi =0;
		float noRightCheck=0;
		if(camera!=null)
		{
			// Horizon = camera x + screen width in world units (native width / 100) +
			// rangeTaoTruoc; for camera x 50, width 1024 and margin 5 it is 50 + 10.24 + 5 =
			// 65.24.
			toiNoi = camera.gameObject.transform.position.x +tk2dCameraO.nativeResolutionWidth/100f+rangeTaoTruoc;
			// Despawn line = camera x - rangeMinShow - one flat width; for camera x 50,
			// rangeMinShow 100 and a flat width of 2 it is -52.
			noRightCheck = camera.gameObject.transform.position.x -rangeMinShow - widthLandInput;
		}
		// Ground pieces are spawned only for maps 0 and 1.
		if (indexMap1 == 1 || indexMap1==0) {
			for (int i =0; i<arrLandInfo.Count;i++)
			{
				// A piece appears once it has not been shown yet, its right end is at or past the
				// despawn line, and its start is at or before the horizon.
				if(!arrLandInfo[i].checkShow && arrLandInfo[i].positionLandX +arrLandInfo[i].width>=noRightCheck && arrLandInfo[i].positionLandX <=toiNoi)
				{	
					GameObject prefeb = null;
					float heightMa=0f;
					// Raised pieces also get base blocks stacked from y 0.
					if(arrLandInfo[i].indexTang>0)
					{
						if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN || arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG)
						{
							// A step piece gets indexTang blocks, the lower ones of the first base
							// type and the top one of the second, each placed on the total height
							// of those below; at tier 2 the first block sits at 0 and the second
							// at the first block's height.
							for(int j=0;j<arrLandInfo[i].indexTang;j++)
							{
								GameObject prefeb1 = null;
								if(j==arrLandInfo[i].indexTang-1)
								{
									prefeb1=Instantiate(prefabLandDe2);
								}else
								{
									prefeb1=Instantiate(prefabLandDe1);
								}
								
								prefeb1.transform.parent= parentLandTide.transform;
								prefeb1.transform.position= new Vector3(arrLandInfo[i].positionLandX,heightMa, prefeb1.transform.position.z +parentLandTide.transform.position.z );
								prefeb1.SetActive(true);
								arrPrefabLandShow.Add(prefeb1);
								heightMa+=prefeb1.GetComponent<LandTideScript>().height;
							}
						}else
						{
							// A flat upper piece gets a single block of the second base type, and
							// only from tier 2 up; at tier 1 the upper flat itself stands at y 0.
							if(arrLandInfo[i].indexTang>1)
							{
								GameObject prefeb1 = null;
								prefeb1=Instantiate(prefabLandDe2);
								prefeb1.transform.parent= parentLandTide.transform;
								prefeb1.transform.position= new Vector3(arrLandInfo[i].positionLandX,heightMa, prefeb1.transform.position.z +parentLandTide.transform.position.z );
								prefeb1.SetActive(true);
								arrPrefabLandShow.Add(prefeb1);
								heightMa+=prefeb1.GetComponent<LandTideScript>().height;
							}
						}
					}
					
					// Flat pieces are cloned from the templates; slopes and raised-zone pieces are
					// loaded from Resources each time.
					if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI)
					{
						prefeb=Instantiate(prefabLandNgangDuoi);
					}else if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN)
					{
						if(indexMap1==1 || indexMap1==0)
						{
							prefeb =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandLen1",typeof(GameObject)));
						}
						
					}else if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.XUONG)
					{
						if(indexMap1==1 || indexMap1==0)
						{
							prefeb =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandXuong1",typeof(GameObject)));
						}
					}else if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.NGANG_TREN)
					{
						prefeb =Instantiate(prefabLandNgangTren);
					}else if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_NGANG_DUOI)
					{
						if(indexMap1==1 || indexMap1==0)
						{
							prefeb =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandNgangDuoiT1",typeof(GameObject)));
						}
					}else if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_LEN)
					{
						if(indexMap1==1 || indexMap1==0)
						{
							prefeb =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandLenT1",typeof(GameObject)));
						}
					}else if(arrLandInfo[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_XUONG)
					{
						if(indexMap1==1 || indexMap1==0)
						{
							prefeb =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandXuongT1",typeof(GameObject)));
						}
					}
					prefeb.transform.parent= parentLandTide.transform;
					// The main piece uses the record's own y, not the running height of the base
					// blocks.
					prefeb.transform.position= new Vector3(arrLandInfo[i].positionLandX,arrLandInfo[i].positionLandY, prefeb.transform.position.z +parentLandTide.transform.position.z );
					prefeb.SetActive(true);
					arrPrefabLandShow.Add(prefeb);
					// checkShow is never cleared, so a piece spawns at most once even if the
					// camera moves back.
					arrLandInfo[i].checkShow = true;
				}
				// Stops at the first record past the horizon, relying on arrLandInfo being in
				// ascending x.
				if(arrLandInfo[i].positionLandX > toiNoi)
				{
					break;
				}
			}
			// Walks backwards so that removing an entry does not skip the next one.
			for(int i= arrPrefabLandShow.Count-1; i>=0 ;i--)
			{
				if(arrPrefabLandShow[i].transform.position.x <noRightCheck)
				{
					Destroy(arrPrefabLandShow[i]);
					arrPrefabLandShow.Remove((arrPrefabLandShow[i]));
				}
			}
		}
		
		
		//doan tao nen trai
		
		for (int i =0; i<arrLandInfoT.Count;i++)
		{
			// Platforms spawn only for maps 0 and 1; for other maps prefeb stays null and the
			// record stays unshown.
			if(!arrLandInfoT[i].checkShow && arrLandInfoT[i].positionLandX +arrLandInfoT[i].width>=noRightCheck && arrLandInfoT[i].positionLandX <=toiNoi)
			{
				GameObject prefeb=null;
				if(arrLandInfoT[i].typeInfo==ItemLandInfo.TYPE_LAND_INFO.TREN_NGANG_DUOI)
				{
					if(indexMap1==1 || indexMap1==0)
					{
						prefeb =(GameObject)Instantiate(Resources.Load("LandElement/ElementLandNgangDuoiT1",typeof(GameObject)));
					}
				}
				if(prefeb!=null)
				{
					prefeb.transform.parent= parentLandTide.transform;
					prefeb.transform.position= new Vector3(arrLandInfoT[i].positionLandX,arrLandInfoT[i].positionLandY, prefeb.transform.position.z +parentLandTide.transform.position.z );
					prefeb.SetActive(true);
					arrPrefabLandShowT.Add(prefeb);
					arrLandInfoT[i].checkShow = true;
				}
			}
			// The same early stop, relying on platforms being recorded in ascending x.
			if(arrLandInfoT[i].positionLandX > toiNoi)
			{
				break;
			}
		}
		for(int i= arrPrefabLandShowT.Count-1; i>=0 ;i--)
		{
			if(arrPrefabLandShowT[i].transform.position.x <noRightCheck)
			{
				Destroy(arrPrefabLandShowT[i]);
				arrPrefabLandShowT.Remove((arrPrefabLandShowT[i]));
			}
		}
		//doan tao nen phai
		
		//doan tao hom bom
		for (int i =0; i<arrItemMuaBom.Count;i++)
		{
			// Bomb items are only pending while z is 0; there is no early stop, so the whole list
			// is checked on every step.
			if(arrItemMuaBom[i].z ==0)
			{
				if(arrItemMuaBom[i].x >=noRightCheck)
				{
					if(arrItemMuaBom[i].x <=toiNoi)
					{
						GameObject prefeb=null;
						if(indexMap1==1 || indexMap1==0)
						{
							prefeb =(GameObject)Instantiate(Resources.Load("Bay/RainBom",typeof(GameObject)));
						}
						if(prefeb!=null)
						{
							prefeb.transform.parent= parentLandTide.transform;
							// The item is dropped 3 above the player's current y, whatever y was
							// stored.
							prefeb.transform.position= new Vector3(arrItemMuaBom[i].x,ControlCreate.player.transform.position.y+3, prefeb.transform.position.z +parentLandTide.transform.position.z );
							prefeb.SetActive(true);
							arrItemMuaBomShow.Add(prefeb);
							arrItemMuaBom[i] =new Vector3(arrItemMuaBom[i].x,arrItemMuaBom[i].y,1);
						}
					}
				}
			}
		}
		for(int i= arrItemMuaBomShow.Count-1; i>=0 ;i--)
		{
			// Also removed once it has gone inactive, not only when it falls behind.
			if(arrItemMuaBomShow[i].transform.position.x<noRightCheck || !arrItemMuaBomShow[i].activeSelf)
			{
				Destroy(arrItemMuaBomShow[i]);
				arrItemMuaBomShow.Remove(arrItemMuaBomShow[i]);
			}
		}
		//end doan tao hom bom
		
		
		//doan tao trap dat------
		for (int i =0; i<arrTrapMin.Count;i++)
		{
			// Traps spawn at their stored position, which is the top of a flat piece.
			if(arrTrapMin[i].z ==0)
			{
				if(arrTrapMin[i].x >=noRightCheck)
				{
					if(arrTrapMin[i].x <=toiNoi)
					{
						GameObject prefeb=null;
						if(indexMap1==1 || indexMap1==0)
						{
							prefeb =(GameObject)Instantiate(Resources.Load("Bay/BayMin",typeof(GameObject)));
						}
						if(prefeb!=null)
						{
							prefeb.transform.parent= parentLandTide.transform;
							prefeb.transform.position= new Vector3(arrTrapMin[i].x,arrTrapMin[i].y, prefeb.transform.position.z +parentLandTide.transform.position.z );
							prefeb.SetActive(true);
							arrTrapShow.Add(prefeb);
							arrTrapMin[i] =new Vector3(arrTrapMin[i].x,arrTrapMin[i].y,1);
						}
					}
				}
			}

		}
		for(int i= arrTrapShow.Count-1; i>=0 ;i--)
		{
			if(arrTrapShow[i].transform.position.x<noRightCheck || !arrTrapShow[i].activeSelf)
			{
				Destroy(arrTrapShow[i]);
				arrTrapShow.Remove(arrTrapShow[i]);
			}
		}
		//end doan tao trap dat-----
		
		//doan tao vat can Hom ---------
		for (int i =0; i<arrVCHom.Count;i++)
		{
			// Boxes wait with z 0 (ground box) or 0.5 (top of a pile); any other z means already
			// spawned.
			if(arrVCHom[i].z !=0)
			{
				if(arrVCHom[i].z !=0.5f)
				{
					continue;
				}
			}
			
			if(arrVCHom[i].x >=noRightCheck)
			{
				if(arrVCHom[i].x <=toiNoi)
				{
					GameObject prefeb=null;
					if(indexMap1==1 || indexMap1==0)
					{
						prefeb =(GameObject)Instantiate(Resources.Load("VatCan/HomSat",typeof(GameObject)));
					}
					if(prefeb!=null)
					{
						prefeb.transform.parent= parentLandTide.transform;
						// A ground box is raised 1 and its collider is shortened by 0.2 with its
						// centre moved up 0.1, so only the bottom edge moves: a size of 1 centred
						// on 0 (from -0.5 to 0.5) becomes 0.8 centred on 0.1 (from -0.3 to 0.5).
						if(arrVCHom[i].z==0)
						{
							prefeb.transform.position= new Vector3(arrVCHom[i].x,arrVCHom[i].y+1, prefeb.transform.position.z +parentLandTide.transform.position.z );
							prefeb.GetComponent<BoxCollider>().size = new Vector3(prefeb.GetComponent<BoxCollider>().size.x,prefeb.GetComponent<BoxCollider>().size.y-0.2f,prefeb.GetComponent<BoxCollider>().size.z);
							prefeb.GetComponent<BoxCollider>().center = new Vector3(prefeb.GetComponent<BoxCollider>().center.x,prefeb.GetComponent<BoxCollider>().center.y+0.1f,prefeb.GetComponent<BoxCollider>().center.z);
						}else if(arrVCHom[i].z==0.5f)
						{
							// A top box is raised 1, its z is reduced by 0.001, and its
							// LandTideScript is flagged with checkDestroyRigidbody.
							prefeb.transform.position= new Vector3(arrVCHom[i].x,arrVCHom[i].y+1, prefeb.transform.position.z-0.001f +parentLandTide.transform.position.z );
							prefeb.GetComponent<LandTideScript>().checkDestroyRigidbody = true;
						}
						prefeb.SetActive(true);
						arrHomShow.Add(prefeb);
						// z 1 marks the entry as spawned, for pile tops as well.
						arrVCHom[i] =new Vector3(arrVCHom[i].x,arrVCHom[i].y,1);
					}
				}
			}

		}
		for(int i= arrHomShow.Count-1; i>=0 ;i--)
		{
			if(arrHomShow[i].transform.position.x<noRightCheck)
			{
				Destroy(arrHomShow[i]);
				arrHomShow.Remove(arrHomShow[i]);
			}
		}
		//end doan tao vat can hom--------

		//doan tao vat can cot set ---------
		for (int i =0; i<arrCotSet.Count;i++)
		{
			// createCotSet only records z 0, so every post takes the raised position below.
			if(arrCotSet[i].z !=0)
			{
				if(arrCotSet[i].z !=0.5f)
				{
					continue;
				}
			}
			
			if(arrCotSet[i].x >=noRightCheck)
			{
				if(arrCotSet[i].x <=toiNoi)
				{
					GameObject prefeb=null;
					if(indexMap1==1 || indexMap1==0)
					{
						prefeb =(GameObject)Instantiate(Resources.Load("Bay/CotSet",typeof(GameObject)));
					}
					if(prefeb!=null)
					{
						prefeb.transform.parent= parentLandTide.transform;
						if(arrCotSet[i].z==0)
						{
							prefeb.transform.position= new Vector3(arrCotSet[i].x,arrCotSet[i].y+1, prefeb.transform.position.z +parentLandTide.transform.position.z );
						}
						prefeb.SetActive(true);
						arrCotSetShow.Add(prefeb);
						arrCotSet[i] =new Vector3(arrCotSet[i].x,arrCotSet[i].y,1);
					}
				}
			}

			
		}
		for(int i= arrCotSetShow.Count-1; i>=0 ;i--)
		{
			if(arrCotSetShow[i].transform.position.x<noRightCheck)
			{
				Destroy(arrCotSetShow[i]);
				arrCotSetShow.Remove(arrCotSetShow[i]);
			}
		}
		//end doan tao vat can cot set--------
		
		//doan tao vat can hom hoa chat
		for (int i =0; i<arrHomHoaChat.Count;i++)
		{
			// Drums spawn at their stored position without a lift and are removed when they go
			// inactive.
			if(arrHomHoaChat[i].z ==0)
			{
				if(arrHomHoaChat[i].x >=noRightCheck)
				{
					if(arrHomHoaChat[i].x <=toiNoi)
					{
						GameObject prefeb=null;
						if(indexMap1==1 || indexMap1==0)
						{
							prefeb =(GameObject)Instantiate(Resources.Load("VatCan/ThungHoaChat",typeof(GameObject)));
						}
						if(prefeb!=null)
						{
							prefeb.transform.parent= parentLandTide.transform;
							prefeb.transform.position= new Vector3(arrHomHoaChat[i].x,arrHomHoaChat[i].y, prefeb.transform.position.z +parentLandTide.transform.position.z );
							prefeb.SetActive(true);
							arrHomHoaChatShow.Add(prefeb);
							arrHomHoaChat[i] =new Vector3(arrHomHoaChat[i].x,arrHomHoaChat[i].y,1);
						}
					}
				}
			}

			
		}
		for(int i= arrHomHoaChatShow.Count-1; i>=0 ;i--)
		{
			if(arrHomHoaChatShow[i].transform.position.x<noRightCheck || !arrHomHoaChatShow[i].activeSelf)
			{
				Destroy(arrHomHoaChatShow[i]);
				arrHomHoaChatShow.Remove(arrHomHoaChatShow[i]);
			}
		}
		//end doan tao vat can hom hoa chat
		
		//doan tao vat can cua chan
		for (int i =0; i<arrCuaChan.Count;i++)
		{
			// Doors are raised 1 above their stored top; createCuaChan only records z 0.
			if(arrCuaChan[i].z !=0)
			{
				if(arrCuaChan[i].z !=0.5f)
				{
					continue;
				}
			}
			
			if(arrCuaChan[i].x >=noRightCheck)
			{
				if(arrCuaChan[i].x <=toiNoi)
				{
					GameObject prefeb=null;
					if(indexMap1==1 || indexMap1==0)
					{
						prefeb =(GameObject)Instantiate(Resources.Load("VatCan/cuachan",typeof(GameObject)));
					}
					if(prefeb!=null)
					{
						prefeb.transform.parent= parentLandTide.transform;
						if(arrCuaChan[i].z==0)
						{
							prefeb.transform.position= new Vector3(arrCuaChan[i].x,arrCuaChan[i].y+1, prefeb.transform.position.z +parentLandTide.transform.position.z );
						}
						prefeb.SetActive(true);
						arrCuaChanShow.Add(prefeb);
						arrCuaChan[i] =new Vector3(arrCuaChan[i].x,arrCuaChan[i].y,1);
					}
				}
			}

		}
		for(int i= arrCuaChanShow.Count-1; i>=0 ;i--)
		{
			if(arrCuaChanShow[i].transform.position.x<noRightCheck)
			{
				Destroy(arrCuaChanShow[i]);
				arrCuaChanShow.Remove(arrCuaChanShow[i]);
			}
		}
		//end doan tao vat can cua chan
		
		//doan tao quai vat----------
		if(isShowEnemy)
		{
			// New enemies appear only while isShowEnemy is true; pooling of live enemies further
			// down runs regardless.
			for (int i =0; i<arrToaDoE.Count;i++)
			{
				if(arrToaDoE[i].z ==0)
				{
					if(arrToaDoE[i].x >=noRightCheck)
					{
						if(arrToaDoE[i].x <=toiNoi)
						{
							GameObject prefeb=null;
							// Map 0 rolls 1 to 5: 1 takes type 1, 2 takes type 3, and 3 to 5 take
							// type 2, so type 2 comes up three times in five.
							if(indexMap1==0)
							{
								int mapRd = Random.Range(1,6);
								if(mapRd==1)
								{
									if(arrEnemy1.Count > 0)
									{
										// A pooled enemy is taken from the front of its list and
										// activated.
										prefeb = arrEnemy1[0];
										prefeb.SetActive(true);
										arrEnemy1.Remove(prefeb);
									}else
									{
										// When a pool is empty a fresh enemy is built from the
										// same prefab; no enemyLoai is assigned here, so it keeps
										// whatever the prefab carries.
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/N1SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==2)
								{
									if(arrEnemy3.Count>0)
									{
										prefeb =arrEnemy3[0];
										prefeb.SetActive(true);
										arrEnemy3.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/N3SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else{
									if(arrEnemy2.Count>0)
									{
										prefeb =arrEnemy2[0];
										prefeb.SetActive(true);
										arrEnemy2.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/N2SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}
								
							}else if(indexMap1==1)
							{
								// Maps 1 to 5 roll 1 to 6, so each of the six pools is chosen
								// about one time in six.
								int mapRd = Random.Range(1,7);
								if(mapRd==1)
								{
									if(arrEnemy1.Count > 0)
									{
										prefeb = arrEnemy1[0];
										prefeb.SetActive(true);
										arrEnemy1.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R9SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==2)
								{
									if(arrEnemy3.Count>0)
									{
										prefeb =arrEnemy3[0];
										prefeb.SetActive(true);
										arrEnemy3.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R10SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==3)
								{
									if(arrEnemy4.Count>0)
									{
										prefeb =arrEnemy4[0];
										prefeb.SetActive(true);
										arrEnemy4.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/SU4SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==4)
								{
									if(arrEnemy5.Count>0)
									{
										prefeb =arrEnemy5[0];
										prefeb.SetActive(true);
										arrEnemy5.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S1M1SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==5)
								{
									if(arrEnemy6.Count>0)
									{
										prefeb =arrEnemy6[0];
										prefeb.SetActive(true);
										arrEnemy6.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S2M1SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else
								{
									if(arrEnemy2.Count>0)
									{
										prefeb =arrEnemy2[0];
										prefeb.SetActive(true);
										arrEnemy2.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S01SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}
							}else if(indexMap1==2)
							{
								// On map 2 roll 2 draws pool 4 and roll 3 draws pool 3, matching
								// the prefabs used to fill those pools.
								int mapRd = Random.Range(1,7);
								if(mapRd==1)
								{
									if(arrEnemy1.Count > 0)
									{
										prefeb = arrEnemy1[0];
										prefeb.SetActive(true);
										arrEnemy1.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R5SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==2)
								{
									if(arrEnemy4.Count>0)
									{
										prefeb =arrEnemy4[0];
										prefeb.SetActive(true);
										arrEnemy4.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R6SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==3)
								{
									if(arrEnemy3.Count>0)
									{
										prefeb =arrEnemy3[0];
										prefeb.SetActive(true);
										arrEnemy3.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/SU1SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==4)
								{
									if(arrEnemy5.Count>0)
									{
										prefeb =arrEnemy5[0];
										prefeb.SetActive(true);
										arrEnemy5.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S1M2SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==5)
								{
									if(arrEnemy6.Count>0)
									{
										prefeb =arrEnemy6[0];
										prefeb.SetActive(true);
										arrEnemy6.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S2M2SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else
								{
									if(arrEnemy2.Count>0)
									{
										prefeb =arrEnemy2[0];
										prefeb.SetActive(true);
										arrEnemy2.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S1SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}
							}else if(indexMap1==3)
							{
								int mapRd = Random.Range(1,7);
								if(mapRd==1)
								{
									if(arrEnemy1.Count > 0)
									{
										prefeb = arrEnemy1[0];
										prefeb.SetActive(true);
										arrEnemy1.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R7SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==2)
								{
									if(arrEnemy4.Count>0)
									{
										prefeb =arrEnemy4[0];
										prefeb.SetActive(true);
										arrEnemy4.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R8SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==3)
								{
									if(arrEnemy3.Count>0)
									{
										prefeb =arrEnemy3[0];
										prefeb.SetActive(true);
										arrEnemy3.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/SU2SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==4)
								{
									if(arrEnemy5.Count>0)
									{
										prefeb =arrEnemy5[0];
										prefeb.SetActive(true);
										arrEnemy5.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S1M3SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==5)
								{
									if(arrEnemy6.Count>0)
									{
										prefeb =arrEnemy6[0];
										prefeb.SetActive(true);
										arrEnemy6.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S2M3SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else
								{
									if(arrEnemy2.Count>0)
									{
										prefeb =arrEnemy2[0];
										prefeb.SetActive(true);
										arrEnemy2.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S5SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}
							}else if(indexMap1==4)
							{
								// On maps 4 and 5 roll 2 draws pool 2 and roll 6 draws pool 4.
								int mapRd = Random.Range(1,7);
								if(mapRd==1)
								{
									if(arrEnemy1.Count > 0)
									{
										prefeb = arrEnemy1[0];
										prefeb.SetActive(true);
										arrEnemy1.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R12SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==2)
								{
									if(arrEnemy2.Count>0)
									{
										prefeb =arrEnemy2[0];
										prefeb.SetActive(true);
										arrEnemy2.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R11SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==3)
								{
									if(arrEnemy3.Count>0)
									{
										prefeb =arrEnemy3[0];
										prefeb.SetActive(true);
										arrEnemy3.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/SU5SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==4)
								{
									if(arrEnemy5.Count>0)
									{
										prefeb =arrEnemy5[0];
										prefeb.SetActive(true);
										arrEnemy5.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S1M4SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==5)
								{
									if(arrEnemy6.Count>0)
									{
										prefeb =arrEnemy6[0];
										prefeb.SetActive(true);
										arrEnemy6.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S2M4SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else
								{
									if(arrEnemy4.Count>0)
									{
										prefeb =arrEnemy4[0];
										prefeb.SetActive(true);
										arrEnemy4.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S6SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}
							}else if(indexMap1==5)
							{
								int mapRd = Random.Range(1,7);
								if(mapRd==1)
								{
									if(arrEnemy1.Count > 0)
									{
										prefeb = arrEnemy1[0];
										prefeb.SetActive(true);
										arrEnemy1.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R14SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==2)
								{
									if(arrEnemy2.Count>0)
									{
										prefeb =arrEnemy2[0];
										prefeb.SetActive(true);
										arrEnemy2.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/R13SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==3)
								{
									if(arrEnemy3.Count>0)
									{
										prefeb =arrEnemy3[0];
										prefeb.SetActive(true);
										arrEnemy3.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/SU6SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==4)
								{
									if(arrEnemy5.Count>0)
									{
										prefeb =arrEnemy5[0];
										prefeb.SetActive(true);
										arrEnemy5.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S1M5SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else if(mapRd==5)
								{
									if(arrEnemy6.Count>0)
									{
										prefeb =arrEnemy6[0];
										prefeb.SetActive(true);
										arrEnemy6.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S2M5SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}else
								{
									if(arrEnemy4.Count>0)
									{
										prefeb =arrEnemy4[0];
										prefeb.SetActive(true);
										arrEnemy4.Remove(prefeb);
									}else
									{
										prefeb =(GameObject)Instantiate(Resources.Load("Enemy/S7SkeletonAnimation",typeof(GameObject)));
										prefeb.transform.parent= parentLandTide.transform;
										prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
									}
								}
							}
							// Map 1 places the enemy 1.3 above its stored y, which is already 0.5
							// above the ground top, so a top of 6.5 gives 8.3. Map 2 uses 2.3, and
							// every other map uses 1.3 above the player's y.
							if(indexMap1==1)
							{
								prefeb.transform.position= new Vector3(arrToaDoE[i].x,arrToaDoE[i].y+1.3f , prefeb.transform.position.z );
							}else if(indexMap1==2)
							{
								prefeb.transform.position= new Vector3(arrToaDoE[i].x,arrToaDoE[i].y+2.3f , prefeb.transform.position.z );
							}else
							{
								prefeb.transform.position= new Vector3(arrToaDoE[i].x,ControlCreate.player.transform.position.y+1.3f , prefeb.transform.position.z );
							}
							prefeb.SetActive(true);
							// setupRobotTuTA runs on every spawn, for pooled and freshly built
							// enemies alike.
							prefeb.GetComponent<ControlRobot>().setupRobotTuTA();
							arrEnemyShow.Add(prefeb);
							// The coordinate is used once; a pooled enemy is later reused at a new
							// coordinate.
							arrToaDoE[i] =new Vector3(arrToaDoE[i].x,arrToaDoE[i].y,1);
						}
					}
				}
				
				
			}
		}
		
		// Handles the one-shot boss request, spawning at every pending boss marker.
		if(isBossShow)
		{
			isBossShow = false;
			for (int i =0; i<arrToaDoBoss.Count;i++)
			{
				if(arrToaDoBoss[i].z ==0)
				{
					GameObject prefeb=null;
					// The prebuilt boss is reused; a new one is built only when boss1 is null.
					if(indexMap1==1 || indexMap1==0)
					{
						if(boss1!=null)
						{
							prefeb = boss1;
						}else
						{
							prefeb =(GameObject)Instantiate(Resources.Load("Enemy/Boss1SkeletonAnimation",typeof(GameObject)));
							prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
						}
					}else if(indexMap1==2)
					{
						if(boss1!=null)
						{
							prefeb = boss1;
						}else
						{
							prefeb =(GameObject)Instantiate(Resources.Load("Enemy/Boss2SkeletonAnimation",typeof(GameObject)));
							prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
						}
					}else if(indexMap1==3)
					{
						if(boss1!=null)
						{
							prefeb = boss1;
						}else
						{
							prefeb =(GameObject)Instantiate(Resources.Load("Enemy/Boss3SkeletonAnimation",typeof(GameObject)));
							prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
						}
					}else if(indexMap1==4)
					{
						if(boss1!=null)
						{
							prefeb = boss1;
						}else
						{
							prefeb =(GameObject)Instantiate(Resources.Load("Enemy/Boss4SkeletonAnimation",typeof(GameObject)));
							prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
						}
					}else if(indexMap1==5)
					{
						if(boss1!=null)
						{
							prefeb = boss1;
						}else
						{
							prefeb =(GameObject)Instantiate(Resources.Load("Enemy/Boss5SkeletonAnimation",typeof(GameObject)));
							prefeb.transform.position= new Vector3(0,0, prefeb.transform.position.z +parentLandTide.transform.position.z );
						}
					}
					// The boss appears 6 ahead of and 2 above the player, whatever the marker's x.
					prefeb.transform.position= new Vector3(ControlCreate.player.transform.position.x+6,ControlCreate.player.transform.position.y+2, prefeb.transform.position.z );
					prefeb.SetActive(true);
					SoundManager.Instance.bossXuatHien();
					prefeb.GetComponent<ControlRobot>().setupRobotTuTA();
					// Map 4 also calls daXuatHienDoiResume and moves the boss down to y 0.8. Map 5
					// sets isTiepDat, passes the boss to ControlCreate and puts it at the fixed
					// point x 4, y 0.8.
					if(indexMap1 == 4)
					{
						prefeb.GetComponent<ControlRobot>().daXuatHienDoiResume();
						prefeb.transform.position= new Vector3(ControlCreate.player.transform.position.x+6,0.8f , prefeb.transform.position.z );
					}else if(indexMap1 == 5)
					{
						prefeb.GetComponent<ControlRobot>().isTiepDat=true;
						ControlCreate.Instance.setupXuatHienBoss5(prefeb);
						prefeb.transform.position= new Vector3(4,0.8f , prefeb.transform.position.z );
					}
					arrEnemyShow.Add(prefeb);
					arrToaDoBoss[i] =new Vector3(arrToaDoBoss[i].x,arrToaDoBoss[i].y,1);
				}
				
			}
		}
		
		// Enemies behind the line or already inactive go back to the pool matching their
		// enemyLoai; the boss's 101 matches none.
		for(int i= arrEnemyShow.Count-1; i>=0 ;i--)
		{
			if(arrEnemyShow[i].transform.position.x<noRightCheck || !arrEnemyShow[i].activeSelf)
			{
				if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==1)
				{
					arrEnemy1.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==2)
				{
					arrEnemy2.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==3)
				{
					arrEnemy3.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==4)
				{
					arrEnemy4.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==5)
				{
					arrEnemy5.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==6)
				{
					arrEnemy6.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==7)
				{
					arrEnemy7.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==8)
				{
					arrEnemy8.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==9)
				{
					arrEnemy9.Add(arrEnemyShow[i]);
				}else if(arrEnemyShow[i].GetComponent<MoTaVatThe>().enemyLoai ==10)
				{
					arrEnemy10.Add(arrEnemyShow[i]);
				}
				// Deactivated before removal, so an enemy that fell behind is inactive while it
				// waits in its pool.
				arrEnemyShow[i].SetActive(false);
				arrEnemyShow.Remove(arrEnemyShow[i]);			
			}
		}
		//end doan tao quai vat-------
		
	}
	
	/// <summary>
	/// Calls robotDie on every shown enemy, walking backwards through the list.
	/// </summary>
	public void setupFinishGame()
	{
		for(int i =arrEnemyShow.Count-1;i>=0;i--)
		{
			arrEnemyShow[i].GetComponent<ControlRobot>().robotDie();
		}
	}
	//tao khu tren
	private float countWidthTren;
	
	/// <summary>
	/// Builds series of floating platforms above the ground. Every 20 to 29 units it finds the
	/// ground piece there, moves past a rising slope found within the next two pieces, and puts a
	/// first platform just above that piece. It then adds 4 to 6 platforms that step up or down at
	/// random while staying between the nearby ground plus khoangCachHeightThem and maxHeight minus
	/// it.
	/// </summary>
	private void createLandTren()
	{
		countWidthTren =0;
		int indexTang = 0;
		float heigh = 0;
		while(countWidthTren<rangeMap)
		{
			// Int range, so 20 to 29 units between series.
			int rangeRd = Random.Range(soLuongKhoiRdLandTrenMin,soLuongKhoiRdLandTrenMax);
			countWidthTren+= rangeRd;
			if(countWidthTren>=rangeMap)
			{
				break;
			}
			//xet pos Chinh
			int itemRdIndex =0;
			int indexPosChinh=-1;
			// Finds the ground piece containing this x; if the x falls in a gap, no series starts
			// this round.
			for(int j=0; j<arrLandInfo.Count;j++)
			{
				if(countWidthTren>=arrLandInfo[j].positionLandX && countWidthTren <=(arrLandInfo[j].positionLandX +arrLandInfo[j].width))
				{
					indexPosChinh=j;
					// If the next piece is a rising slope the anchor moves past it, to j + 2, or
					// to j + 3 when two rising slopes follow; a rising slope at j + 2 gives j + 3
					// and j + 4 in the same way. A slope found further ahead leaves the anchor on
					// j.
					for(int i=0; i<xetCacLandTiep;i++)
					{
						if(j+i+1<arrLandInfo.Count && arrLandInfo[j+i+1].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN)
						{
							if(j+i+2< arrLandInfo.Count && arrLandInfo[j+i+2].typeInfo==ItemLandInfo.TYPE_LAND_INFO.LEN)
							{
								if(i==0||i==1)
								{
									indexPosChinh = j+i+3;
									break;
								}
							}
							if(i==0||i==1)
							{
								indexPosChinh = j+i+2;
								break;
							}
						}
					}
					break;
				}
			}
			// The anchor index can fall past the end of the list after moving forward, so it is
			// checked.
			if(indexPosChinh!=-1 && indexPosChinh < arrLandInfo.Count)
			{
				countWidthTren = arrLandInfo[indexPosChinh].positionLandX;
				float heighMatDat=0;
				// Uses the anchor piece's height only, not its y, adding the clearance on upper
				// tiers.
				if(arrLandInfo[indexPosChinh].indexTang==0)
				{
					heighMatDat = arrLandInfo[indexPosChinh].height;
				}else
				{
					heighMatDat = arrLandInfo[indexPosChinh].height+khoangCachHeightThem;
				}
				ItemLandInfo itemInfo1 = new ItemLandInfo();
				itemInfo1.typeInfo=ItemLandInfo.TYPE_LAND_INFO.TREN_NGANG_DUOI;				
				itemInfo1.height= prefabLandNgangDuoiT.GetComponent<LandTideScript>().height;
				itemInfo1.width= prefabLandNgangDuoiT.GetComponent<LandTideScript>().width;
				itemInfo1.positionLandX = countWidthTren;
				itemInfo1.positionLandY =heighMatDat;
				countWidthTren=countWidthTren+itemInfo1.width;
				// A series is started only if its first platform ends before rangeMap.
				if(countWidthTren<rangeMap)
				{
					arrLandInfoT.Add( itemInfo1);
					int soLuongLandRd= Random.Range(minKhoiRdTren,maxKhoiRdTren);
					float widthMe = itemInfo1.positionLandX+itemInfo1.width;
					float heightMe = itemInfo1.positionLandY;
					for(int i=0; i<soLuongLandRd;i++)
					{
						if(countWidthTren<rangeMap)
						{
							// heigh becomes the tallest height among the next xetCacLandTiep
							// ground pieces, forming the floor for this platform.
							for(int j=0; j<xetCacLandTiep;j++)
							{
								if(indexPosChinh+i+j+1>=arrLandInfo.Count)
								{
									break;
								}
								if(j==0)
								{
									heigh=arrLandInfo[indexPosChinh+i+j+1].height;
								}else
								{
									if(heigh < arrLandInfo[indexPosChinh+i+j+1].height)
									{
										heigh = arrLandInfo[indexPosChinh+i+j+1].height;
									}
								}
							}
							bool moJaoDan=false;
							
							float addW,addH;
							
							
							// Below the floor: the platform steps up 0.5 to 0.7 with a gap of 0.1
							// to 0.5, and later combos continue upward.
							if(heightMe < heigh+khoangCachHeightThem)
							{
								addW = -0.2f+Random.Range(minRdWidthT, indexRdWidthT);
								addH = 0.2f+Random.Range(minRdHeightT, indexRdHeightT);
								widthMe += addW;
								heightMe +=addH;
								moJaoDan=true;
							}else if(heightMe >= maxHeight-khoangCachHeightThem)
							{
								// At or above the ceiling (4.5 with maxHeight 5 and clearance
								// 0.5): the platform steps down 0.5 to 0.7 with a gap of 0.3 to
								// 0.7.
								addW =Random.Range(minRdWidthT, indexRdWidthT);
								addH = -1*(0.2f+Random.Range(minRdHeightT, indexRdHeightT));
								widthMe += addW;
								heightMe +=addH;
								moJaoDan=false;
							}else
							{
								// In between: a gap of 0.3 to 0.7 and a coin flip for a rise or a
								// fall of 0.3 to 0.5.
								addW =Random.Range(minRdWidthT, indexRdWidthT);
								addH = 0;
								if(Random.Range(0,2)==0)
								{
									moJaoDan =true;
									addH = Random.Range(minRdHeightT, indexRdHeightT);
								}else
								{
									moJaoDan =false;
									addH = -1*Random.Range(minRdHeightT, indexRdHeightT);
								}
								widthMe += addW;
								heightMe +=addH;
							}
							// Clamped into the band between the floor plus clearance and the
							// ceiling.
							if(heightMe <heigh+khoangCachHeightThem)
							{
								heightMe  = heigh+khoangCachHeightThem;
							}else if(heightMe>maxHeight-khoangCachHeightThem)
							{
								heightMe  = maxHeight-khoangCachHeightThem;
							}
							ItemLandInfo itemInfo2 = new ItemLandInfo();
							itemInfo2.typeInfo=ItemLandInfo.TYPE_LAND_INFO.TREN_NGANG_DUOI;					
							itemInfo2.height= prefabLandNgangDuoiT.GetComponent<LandTideScript>().height;
							itemInfo2.width= prefabLandNgangDuoiT.GetComponent<LandTideScript>().width;
							itemInfo2.positionLandX = widthMe;
							itemInfo2.positionLandY =heightMe;
							arrLandInfoT.Add( itemInfo2);
							countWidthTren = itemInfo2.positionLandX+itemInfo2.width;
							widthMe +=itemInfo2.width;
							// A combo is only tried when the platform lies strictly inside the
							// band; it reuses the same gap and keeps the series' direction.
							if(heightMe>heigh+khoangCachHeightThem && heightMe<maxHeight-khoangCachHeightThem)
							{
								int tyLeCanBen = Random.Range(0,100);
								if(tyLeCanBen<tileComboLand)
								{
									for(int j=0; j<xetCacLandTiep;j++)
									{
										if(indexPosChinh+i+j+1>=arrLandInfo.Count)
										{
											break;
										}
										if(j==0)
										{
											heigh=arrLandInfo[indexPosChinh+i+j+1].height;
										}else
										{
											if(heigh < arrLandInfo[indexPosChinh+i+j+1].height)
											{
												heigh = arrLandInfo[indexPosChinh+i+j+1].height;
											}
										}
									}
									if(moJaoDan)
									{
										addH = Random.Range(minRdHeightT, indexRdHeightT);
									}else
									{
										addH =-1*Random.Range(minRdHeightT, indexRdHeightT);
									}
									widthMe += addW;
									heightMe +=addH;
									if(heightMe <heigh+khoangCachHeightThem)
									{
										heightMe  = heigh+khoangCachHeightThem;
									}else if(heightMe>maxHeight-khoangCachHeightThem)
									{
										heightMe  = maxHeight-khoangCachHeightThem;
									}
									ItemLandInfo itemInfo3 = new ItemLandInfo();
									itemInfo3.typeInfo=ItemLandInfo.TYPE_LAND_INFO.TREN_NGANG_DUOI;					
									itemInfo3.height= prefabLandNgangDuoiT.GetComponent<LandTideScript>().height;
									itemInfo3.width= prefabLandNgangDuoiT.GetComponent<LandTideScript>().width;
									itemInfo3.positionLandX = widthMe;
									itemInfo3.positionLandY =heightMe;
									arrLandInfoT.Add( itemInfo3);
									countWidthTren = itemInfo3.positionLandX+itemInfo3.width;
									widthMe +=itemInfo3.width;
								}
							}
						}
					}
					
				}
			}
		}
		
	}
	
	/// <summary>
	/// Spreads enemy positions from rangeEnemyStart up to ControlCreate.rangeMap - 6 in groups
	/// whose size grows as the level goes on. Each pass finds the ground piece under the cursor and
	/// records a group there, all at that piece's top plus 0.5; over a gap it only advances the
	/// cursor. Positions are recorded only where arrLandInfo has a piece.
	/// </summary>
	private void createRdEnemy()
	{
		float aisle = rangeEnemyStart;
		float indexChu = 1;
		float rangeMapXet = ControlCreate.rangeMap - 6;
		while(aisle<rangeMapXet)
		{
			// The counter gains tileTangEnemy each pass, so the group size goes up by one about
			// every ten passes; float sums of 0.1 can fall just short.
			int index = (int)indexChu;
			int indexDem=0;
			// Spacing inside a group; with khoangTangEnemy 8, groups of 1 are 8 apart, groups of 2
			// stand 4 apart, and so on.
			float khoangCachMoiLan = khoangTangEnemy/index;
			// The piece test is strict, so a cursor exactly on a piece edge counts as a gap.
			for(int i=0;i< arrLandInfo.Count;i++)
			{
				if(aisle>arrLandInfo[i].positionLandX && aisle<arrLandInfo[i].positionLandX+arrLandInfo[i].width)
				{
					for(;indexDem<index;indexDem++)
					{
						Vector3 pos= new Vector3(aisle,arrLandInfo[i].positionLandY + arrLandInfo[i].height+0.5f,0);
						arrToaDoE.Add(pos);
						aisle+=khoangCachMoiLan;
					}
					break;
				}
			}
			// Over a gap the cursor still moves one spacing, so the loop always ends.
			if(indexDem==0)
			{
				aisle+=khoangCachMoiLan;
			}
			// The counter grows on every pass, whether or not a group was placed.
			indexChu+= tileTangEnemy;
		}
	}
	
	/// <summary>
	/// The same growing groups without any ground lookup, up to ControlCreate.rangeMap - 8; y is 0
	/// because for these maps updateShowLand places enemies relative to the player.
	/// </summary>
	private void createRdEnemyMapHon2()
	{
		float aisle = rangeEnemyStart;
		float indexChu = 1;
		// Each pass adds a whole group, so the last group may run a few units past the limit.
		while(aisle<ControlCreate.rangeMap-8)
		{
			int index = (int)indexChu;
			float khoangCachMoiLan = khoangTangEnemy/index;
			for(int indexDem=0;indexDem<index;indexDem++)
			{
				Vector3 pos= new Vector3(aisle,0,0);
				arrToaDoE.Add(pos);
				aisle+=khoangCachMoiLan;
			}
			
			indexChu+= tileTangEnemy;
		}
	}
	
	//end tao khu tren
	
	//update map1
	private void updateCreateMapBoss()
	{
		// Called once from createSetupMap and then on every FixedUpdate for maps 0 and 1.
		if(typeBoss ==TYPE_LAND_BOSS.DIBO)
		{
			createLandBossDiBo();
		}
	}
	
	//doi ten thanh create Boss1
	private void createBossEnemy()
	{
		// Moves the level length to the generated ground end, so later readers of
		// ControlCreate.rangeMap see where the ground stops; the boss marker goes 30 beyond it.
		ControlCreate.rangeMap=countWidthMap;
		Vector3 pos= new Vector3(countWidthMap+30,0,0);
		arrToaDoBoss.Add(pos);
	}
	/// <summary>
	/// For maps 2 to 5 the marker goes 30 beyond the level length as given.
	/// </summary>
	private void createBossEnemyMapTA()
	{
		Vector3 pos= new Vector3(ControlCreate.rangeMap+30,0,0);
		arrToaDoBoss.Add(pos);
	}
	
	// tao toa map dibo
	public void createLandBossDiBo()
	{
		
		// Appends one flat piece at the current tier whenever the spawn horizon is past the
		// ground's end, so the ground keeps up with the camera at no more than one piece per call.
		float toiNoi = camera.gameObject.transform.position.x +tk2dCameraO.nativeResolutionWidth/100f+rangeTaoTruoc;
		
		float noRightCheck =  camera.gameObject.transform.position.x -rangeMinShow - widthLandInput;
		
		// countWidthMap moves by one piece width minus themVaoX per call, so the horizon is passed
		// again only once the camera moves on.
		if(toiNoi >countWidthMap)
		{
			ItemLandInfo itemInfo = new ItemLandInfo();
			itemInfo.indexTang=indexTang;
			if(indexTang==0)
			{
				itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_DUOI;
			}else
			{
				itemInfo.typeInfo=ItemLandInfo.TYPE_LAND_INFO.NGANG_TREN;
			}
			
			// At tier 2 the base block height is folded into this piece's height; positionLandY is
			// not assigned here.
			if(indexTang==0||indexTang==1)
			{
				itemInfo.height= prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
			}else if(indexTang==2)
			{
				itemInfo.height= prefabLandDe2.GetComponent<LandTideScript>().height+prefabLandNgangDuoi.GetComponent<LandTideScript>().height;
			}
			
			itemInfo.width= prefabLandNgangDuoi.GetComponent<LandTideScript>().width;	
			itemInfo.positionLandX = countWidthMap;
			countWidthMap += itemInfo.width- themVaoX;
			arrLandInfo.Add( itemInfo);
		}
	}
}
