/*
 * Runs one gameplay scene as a single shared controller. At Start it reads the equipped hero and
 * vehicle and sets the goal for the active game mode. It also fills the item slots, prebuilds the
 * vehicle, sets the tutorial flags and preloads ads. Each FixedUpdate advances the time, distance
 * and end-boss progress, the combo timer, the coin pool and the light fade, while other scripts
 * report kills and pickups through setKillEnemy and setCountItem. Once a goal is met, isSetQuaDay
 * stops the per-tick progress and a coroutine logs a win and shows the completion popup. The
 * static player and diemCanBang point at either the hero or the vehicle, and useVehicle and
 * destroyVehicle swap them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlCreate : MonoBehaviour {

	/// <summary>
	/// Returns the object that Awake kept; it is null before any Awake has run.
	/// </summary>
	public static ControlCreate Instance
	{
		get
		{
			return instance;
		}
	}

	public static bool isTutorial = false;
	public static bool thayMucTieuDauTien = false;
	public TutorialGamePlay tutorialgamplay;
	/// <summary>
	/// Kills needed in COUNT_KILL mode; setKillQuest overwrites this default.
	/// </summary>
	private int countKillQuest = 100;
	/// <summary>
	/// Seconds allowed between kills before updateCombo resets the combo to zero.
	/// </summary>
	private float countTimeNextCombo = 3f;
	public int timeEndModCountTime = 30;
	public int maxTimeEndModCountTime = 30;
	public int hesotimeEndModCountTime = 5;
	public float countTimeScene = 0;
	public int hesoCountKill = 2;
	/// <summary>
	/// Items needed in COUNT_ITEM mode; setupCountItem overwrites this default.
	/// </summary>
	public int indexItemModel = 99;//so qua hien vat pham dac biet
	private int indexKillDropItem = 5;//kill 5 thang roi vat pham
	private float hesoCountItem = 0.5f; //he so cong them so luong item
	public float rangeModelCountRange = 800f; //khoang cach can di
	public float hesoCountRange = 10; //he so cong them tang khoang cach
	public int countKillInGame = 0;
	public enum ID_PLAYER { P1, P2, P3, P4 };
	public static ID_PLAYER idPlayer;
	public static ID_VEHICLES idVehicle;
	public enum ID_VEHICLES { CAR_POLICLE, MONSTER1,MONSTER2, VEHICLE1 };
	public static int idPlayerInt = 1;
	public enum STAGE_GAME { RUNNING, PAUSE };
	public static STAGE_GAME stageGame;
	public static int idItem1 = 0;
	public static int idItem2 = 0;
	public static int idItem3 = 0;
	public static int idItem4 = 0;
	public ControlUseItemInGame controlItem1;
	public ControlUseItemInGame controlItem2;
	public ControlUseItemInGame controlItem3;
	public ControlUseItemInGame controlItem4;
	public GameObject midGame;
	public Camera cameraMain;
	public GameObject btnJ;
	public GameObject btnPause;
	public ControlUi controlUI;
	public ControlBg controlBg;
	public GameObject popupCompQuest;
	public GameObject popupGameOver;
	public static GameObject player;
	public GameObject vehiclePlayer;
	public GameObject playerOld;
	/// <summary>
	/// Static, so it survives scene reloads; the same holds for the other static fields here.
	/// </summary>
	public static int isPause = 1;
	/// <summary>
	/// Object whose x position measures the distance travelled; it is replaced with the active
	/// hero's or vehicle's object each time they swap.
	/// </summary>
	public static GameObject diemCanBang;
	public ParticleSystem effectAddItemModel;//effet an item

	public List<GameObject> listCollEnemy = new List<GameObject>();
	public List<GameObject> listCollBoss = new List<GameObject>();
	private static ControlCreate instance;
	private int countKill = 0 ;
	private int countCombo = 0 ;
	private float countTimeCombo = 0;
	private float countTimeModel = 0;
	public int countItemModel = 0;
	public static float rangeMap = 1000;
	public GameObject levelLayout;
	public ControlThanhTrangThai thanhTrangThai;
	/// <summary>
	/// Set once the mode goal is reached, so that FixedUpdate stops updating the time and distance
	/// progress.
	/// </summary>
	private bool isSetQuaDay = false;
	/// <summary>
	/// True once enough kills have built up, so that the next kills may drop a mode item.
	/// </summary>
	private bool isCanDropItemModel = false;
	private int countKillDropItemModel = 0;
	public tk2dSprite objectIconAvata;
	private int countRangeModel = 0;
	private int idAvatarP1 = 69;
	private int idAvatarP1Update = 70;
	private int idAvatarP2 = 72;
	private int idAvatarP2Update = 71;
	private int idAvatarP3 = 87;
	private int idAvatarP3Update = 86;
	private int idAvatarP4 = 85;
	private int idAvatarP4Update = 84;
	private int idAvatarVehicle1 = 3;
	private int idAvatarCarPolice = 6;
	private int idAvatarMonster1 = 8;
	private int idAvatarMonster2 = 2;
	public bool checkBossDie = false;
	/// <summary>
	/// Blocks further kill and item counting once the completion coroutine has begun.
	/// </summary>
	private bool isComp = false;

	public tk2dSpriteAnimator collitionAnimator;

	//coin trc
	public List<GameObject> arrCoin = new List<GameObject>();
	public List<GameObject> arrCoinShow = new List<GameObject>();
	public GameObject trCoin;
	public ParticleSystem effectAddCoin;
	private float minShowObject = 0f;

	public GameObject objectItemModel = null;

	//map 5 boss
	public GameObject bgBoss5;
	public GameObject bgMap5;
	public GameObject thangCuonMap5;
	public tk2dSlicedSprite anhsang;
	private bool isAnhSang = false;

	public tk2dTextMesh textCountGold;
	public tk2dTextMesh textCountGem;
	public tk2dTextMesh textCountKill;
	public tk2dTextMesh textCountTime;

	public GameObject objectRainBom;

	private bool isTouchRewardVideo_SaveMe = false;

    void Start () {
        // Picks the first equipped hero, checked in the order 1 to 4. If none reports 1, idPlayer
        // and idPlayerInt keep their static values from earlier.
        if (ControlHero.getEquipState(1) == 1)
        {
            idPlayerInt = 1;
            idPlayer = ID_PLAYER.P1;
        }
        else if (ControlHero.getEquipState(2) == 1)
        {
            idPlayerInt = 2;
            idPlayer = ID_PLAYER.P2;
        }
        else if (ControlHero.getEquipState(3) == 1)
        {
            idPlayerInt = 3;
            idPlayer = ID_PLAYER.P3;
        }
        else if (ControlHero.getEquipState(4) == 1)
        {
            idPlayerInt = 4;
            idPlayer = ID_PLAYER.P4;
        }
            
        Application.targetFrameRate = 60;
		// Each mode's setup sets rangeMap and the progress bar's mode; only the matching branch
		// runs.
		if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_KILL) {
			setKillQuest ();
		} else if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_TIME) {
			setTimeEndModCountTime ();
		} else if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_RANGE) {
			setRangeModeCountRange ();
		} else if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.END_GAME) {
			setRangeMapEndGame ();
		} else if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_ITEM) {
			setupCountItem ();
		}
		levelLayout.SetActive (true);

		popupCompQuest.SetActive (false);
		popupGameOver.SetActive (false);

		//effet an vang
		effectAddCoin.Stop ();

		setupCoinTrc ();

		setupItemPlayer ();

		// The default branch tags the vehicle as the police car, but setupVehicle then gets the
		// raw state and creates nothing for values outside 1 to 4.
		switch (ControlVehicles.getEquipState ()) {
		case 1:
			idVehicle = ID_VEHICLES.VEHICLE1;
			break;
		case 2:
			idVehicle = ID_VEHICLES.CAR_POLICLE;
			break;
		case 3:
			idVehicle = ID_VEHICLES.MONSTER1;
			break;
		case 4:
			idVehicle = ID_VEHICLES.MONSTER2;
			break;
		default:
			idVehicle = ID_VEHICLES.CAR_POLICLE;
			break;
		}
		setupVehicle (ControlVehicles.getEquipState ());

		// Map index 0 is treated as the tutorial map. setupItemPlayer also checks this index to
		// force item 9 into the first slot.
		if (CreateMapDuoiDat.indexMap1 == 0) {
			isTutorial = true;
			thayMucTieuDauTien = false;
		} else {
			isTutorial = false;
			thayMucTieuDauTien = true;
		}

        Debug.Log ("AAAAAAAAAAAAAAAAAAAAAAAAA");
        // Ads are loaded at scene start so they are ready when the end-of-match code shows them.
        AdmodControl.Instance.LoadInterstitialAd();
        AdmodControl.Instance.LoadRewardedVideoAd();

        //google analitic
        AnalyticsClient.Instance.setScreenHit("GamePlayScreen");
    }

    /// <summary>
    /// Builds a label of the form hero_level_map_result and logs it. For example, hero 2 on level 3
    /// of map index 2 that wins gives "Ninja_3_kill_Win". Outcome 1 means win, 2 means lose, and
    /// any other value means quit.
    /// </summary>
    public void sendAnalyticGamePlay(int indexStageEnd){
        string stageEndString = string.Empty;
        switch (indexStageEnd) {
        case 1:
			stageEndString = "Win";
            break;
        case 2:
			stageEndString = "Lose";
            break;
        default:
			stageEndString = "Quit";
            break;
        }


		string modMap = string.Empty;
		// The label comes from indexMap1, not from modelGame, so it names the map slot rather than
		// the current mode.
		switch (CreateMapDuoiDat.indexMap1) {
		case 1:
			modMap ="boss";
			break;
		case 2:
			modMap ="kill";
			break;
		case 3:
			modMap ="time";
			break;
		case 4:
			modMap ="range";
			break;
		case 5:
			modMap ="item";
			break;
		default:
			modMap ="null";
			break;
		}

		string idHeroString = string.Empty;
        switch (idPlayerInt) {
            case 1:
			idHeroString = "Base_Hero";
                break;
            case 2:
			idHeroString = "Ninja";
                break;
            case 3:
			idHeroString = "Big_Hero";
                break;
            case 4:
			idHeroString = "Robo_Hero";
                break;
		default:
			idHeroString = "Error";
			break;
        }
		AnalyticsClient.Instance.setEventLog("GamePlay", "Map", idHeroString + "_" + CreateMapDuoiDat.lvMap + "_" + modMap + "_"+stageEndString, 1);

    }
	/// <summary>
	/// Logs which vehicle is equipped, keyed on the same 1 to 4 equip state that Start uses.
	/// </summary>
	public void sendAnalyticVehicleUse(){
		string vehicleUse = string.Empty;
		switch (ControlVehicles.getEquipState ()) {
		case 1:
			vehicleUse = "Red_Robo";
			break;
		case 2:
			vehicleUse = "Car";
			break;
		case 3:
			vehicleUse = "Green_Robo";
			break;
		case 4:
			vehicleUse = "Orange_Robo";
			break;
		default:
			vehicleUse = "null";
			break;
		}
		AnalyticsClient.Instance.setEventLog("GamePlay", "UseVehicle", vehicleUse, 1);
	}
	/// <summary>
	/// Item ids 1 to 10 map to fixed labels; any other id is logged as "Error".
	/// </summary>
	public void sendAnalyticItemUse(int idItem){
		string itemUse = string.Empty;
        switch (idItem) {
                case 1:
			itemUse = "small_health";
                    break;
                case 2:
			itemUse = "big_health";
                    break;
                case 3:
			itemUse = "small_attack";
                    break;
                case 4:
			itemUse = "big_attack";
                    break;
                case 5:
			itemUse = "small_speed";
                    break;
                case 6:
			itemUse = "big_speed";
                    break;
                case 7:
			itemUse = "small_defence";
                    break;
                case 8:
			itemUse = "big_defence";
                    break;
                case 9:
			itemUse = "drop_bomb";
                    break;
                case 10:
			itemUse = "extra_bomb";
                    break;
                default:
			itemUse = "Error";
                    break;
            }
		AnalyticsClient.Instance.setEventLog("GamePlay", "UseItem", itemUse, 1);
	}

	/// <summary>
	/// Goal is 5 plus half the level, truncated. At level 3 that is 5 + (int)1.5 = 6 items.
	/// </summary>
	public void setupCountItem(){
		this.isComp = false;
		rangeMap = 1000;
		indexItemModel = 5 + (int)(hesoCountItem *CreateMapDuoiDat.lvMap);
		countItemModel = 0;
		thanhTrangThai.setupModeGame (CreateMapDuoiDat.MODEL_GAME.COUNT_ITEM);
	}

	/// <summary>
	/// Adds picked-up items and plays the pickup effect in every mode. Only COUNT_ITEM mode moves
	/// the progress bar or can end the match.
	/// </summary>
	public void setCountItem(int indexItem){
		if (!this.isComp) {
			setEffectAddItemModel ();
			this.countItemModel += indexItem;
			if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_ITEM) {
				// compMisstionQuest sets isComp before its first yield, so later calls stop
				// counting at once and the completion cannot start twice.
				if (countItemModel >= indexItemModel) {
					isSetQuaDay = true;
					this.StopCoroutine ("compMisstionQuest");
					this.StartCoroutine (compMisstionQuest ());
				}
				// Progress as a fraction. For example, 3 items out of 6 gives 0.5, and it can
				// exceed 1 on the call that completes the goal.
				thanhTrangThai.setPhanTramQuangDuong ((float)countItemModel / indexItemModel);
			} 
		}
	}

	/// <summary>
	/// In END_GAME mode the bar tracks distance out of 120 units, with no completion check here;
	/// setupEndGameWhileBossDie ends this mode.
	/// </summary>
	public void setRangeMapEndGame(){
		rangeMap = 120;
		this.isComp = false;
		thanhTrangThai.setupModeGame (CreateMapDuoiDat.MODEL_GAME.END_GAME);
	}
	private void updateCountRangeEndBoss(){
		if (diemCanBang != null) {
			thanhTrangThai.setPhanTramQuangDuong (diemCanBang.transform.position.x / rangeMap);
		}

	}

	/// <summary>
	/// Target distance is 100 plus 10 per level, so level 3 needs 130 units. countRangeModel starts
	/// at that target, and updateCountRange replaces it with the real x position.
	/// </summary>
	public void setRangeModeCountRange(){
		this.isComp = false;
		rangeMap = 1000;
		rangeModelCountRange = 100 + hesoCountRange *CreateMapDuoiDat.lvMap;
		countRangeModel = (int)rangeModelCountRange;
		thanhTrangThai.setupModeGame (CreateMapDuoiDat.MODEL_GAME.COUNT_RANGE);
	}
	/// <summary>
	/// Reads the truncated x position each tick. On reaching the target it starts the win coroutine
	/// and sets isSetQuaDay, so FixedUpdate stops calling this method.
	/// </summary>
	private void updateCountRange(){
		if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_RANGE) {
			if (diemCanBang != null) {
				countRangeModel = (int)diemCanBang.transform.position.x;
				if (countRangeModel >= rangeModelCountRange) {
					this.StartCoroutine (setupBossDie ());
					isSetQuaDay = true;
				}
				thanhTrangThai.setPhanTramQuangDuong (countRangeModel / rangeModelCountRange);
			}
		}
	}

	/// <summary>
	/// Survival time is 30 plus 5 per level, so level 3 gives 45 seconds. The maximum is kept so
	/// the bar can show elapsed time as a fraction.
	/// </summary>
	public void setTimeEndModCountTime(){
		this.isComp = false;
		rangeMap = 1000;
		timeEndModCountTime = 30 + hesotimeEndModCountTime *CreateMapDuoiDat.lvMap;
		maxTimeEndModCountTime = timeEndModCountTime;
		countTimeModel = 0;
		thanhTrangThai.setupModeGame (CreateMapDuoiDat.MODEL_GAME.COUNT_TIME);
	}
	/// <summary>
	/// Builds up fixed-step time and counts down one second each time more than a second has
	/// passed. The remainder is kept rather than dropped. With 44 of 45 seconds left, the bar shows
	/// 1 - 44/45, about 0.02.
	/// </summary>
	private void updateCountTimeModCountTime(){
		countTimeModel += Time.deltaTime;
		if (countTimeModel > 1) {
			countTimeModel -= 1;
			timeEndModCountTime--;
			if (timeEndModCountTime <= 0) {
				isSetQuaDay = true;
				this.StartCoroutine (setupBossDie ());
			}
			thanhTrangThai.setPhanTramQuangDuong (1 - (float)timeEndModCountTime / maxTimeEndModCountTime);
		}
	}

	/// <summary>
	/// Marks the boss as dead for getBossDie and runs the same win sequence as the time and
	/// distance modes.
	/// </summary>
	public void setupEndGameWhileBossDie()
	{
		checkBossDie = true;
		this.StartCoroutine (setupBossDie ());
	}

	public void stopActionBtn(){
	}
	public void resumeActionBtn(){
	}

	/// <summary>
	/// Win sequence for time, distance and boss endings. It logs a win, pauses the player, waits
	/// 1.5 s and shows the completion popup. From day 2 onward it waits one more second and shows
	/// an interstitial ad.
	/// </summary>
	IEnumerator setupBossDie(){
		
		Instance.sendAnalyticGamePlay (1);


		player.GetComponent<ControlPlayer> ().pausePlayer ();

		//set window game over
		yield return new WaitForSeconds (1.5f);
		Instance.setPopupCompQuest ();

        if (SelectMap.getDay () >= 2) {
            yield return new WaitForSeconds (1f);
            AdmodControl.Instance.ShowInterstitialAd ();
        }
    }
    public bool getBossDie(){
		return this.checkBossDie;
	}

	/// <summary>
	/// Goal is 20 kills plus 2 per level, so level 3 needs 26 kills.
	/// </summary>
	public void setKillQuest(){
		this.isComp = false;
		rangeMap = 1000;
		countKillQuest = 20 + hesoCountKill *CreateMapDuoiDat.lvMap;
		thanhTrangThai.setupModeGame (CreateMapDuoiDat.MODEL_GAME.COUNT_KILL);
	}
	/// <summary>
	/// Every kill adds to the combo and resets the combo timer while the match is not complete. In
	/// COUNT_KILL mode it also counts toward the goal; in COUNT_ITEM mode it may drop an item at
	/// (x, y).
	/// </summary>
	public void setKillEnemy(float x, float y, int slKill){
		if (!this.isComp) {
			countKill += slKill;
			if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_KILL) {
				if (countKill >= countKillQuest) {
					isSetQuaDay = true;
					this.StopCoroutine ("compMisstionQuest");
					this.StartCoroutine (compMisstionQuest ());
				}
				thanhTrangThai.setPhanTramQuangDuong ((float)countKill / countKillQuest);
			} else if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_ITEM) {
				setDropItemModel (x, y);
			}
			countCombo++;
			countTimeCombo = 0;
			controlUI.setCombo (countCombo);
		}
	}
	/// <summary>
	/// Win sequence for the kill and item modes. Unlike setupBossDie, it tells the map to end the
	/// mission and waits only 0.7 s before the popup.
	/// </summary>
	IEnumerator compMisstionQuest(){
		Instance.sendAnalyticGamePlay (1);
		this.isComp = true;

		CreateMapDuoiDat.Instance.setupEndMission ();
		yield return new WaitForSeconds (0.7f);
		Instance.setPopupCompQuest ();

        if (SelectMap.getDay() >= 2)
        {
            yield return new WaitForSeconds(1f);
            AdmodControl.Instance.ShowInterstitialAd();
        }
    }
	/// <summary>
	/// Resets the combo once countTimeNextCombo seconds pass with no kill. setKillEnemy sets the
	/// timer back to zero.
	/// </summary>
	private void updateCombo(){
		if (countCombo > 0) {
			countTimeCombo += Time.deltaTime;
			if (countTimeCombo >= countTimeNextCombo) {
				countCombo = 0;
			}
		}
	}

	/// <summary>
	/// Keeps the first instance; any later copy destroys its own GameObject.
	/// </summary>
	void Awake() {
		
		if (instance != null)
		{
			GameObject.Destroy(gameObject);
		}
		else
		{
			instance = this;
		}
	}

	/// <summary>
	/// Scene time builds up only while stageGame is RUNNING. It feeds the time shown on the
	/// completion popup and the achievement in destroyScenePlayGame.
	/// </summary>
	void Update(){
		if (stageGame == STAGE_GAME.RUNNING) {
			countTimeScene += Time.deltaTime;
		}
	}
	/// <summary>
	/// Runs the fade, the coin pool and the combo timer every tick. The mode progress runs only
	/// until isSetQuaDay is set.
	/// </summary>
	void FixedUpdate () {
		updateAnhSang ();
		updateShowCoin ();
		updateCombo ();
		if (!isSetQuaDay) {
			if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_TIME) {
				updateCountTimeModCountTime ();
			} else if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.COUNT_RANGE) {
				updateCountRange ();
			} else if (CreateMapDuoiDat.modelGame == CreateMapDuoiDat.MODEL_GAME.END_GAME) {
				updateCountRangeEndBoss ();
			}
		}

		// The collision lists are copied from whichever object is the current player, so after a
		// hero/vehicle swap they follow the active one.
		listCollEnemy = player.GetComponent<ControlPlayer> ().listCollEnemy;
		listCollBoss = player.GetComponent<ControlPlayer> ().listCollBoss;
	}

	public void setupAvatarInGame(int idAvatar){
		objectIconAvata.SetSprite (idAvatar);
	}


	/// <summary>
	/// Expects idPlayer to be "P1" to "P4". It loads the matching prefab under midGame and copies
	/// the upgrade stats and UI links into its ControlPlayer. It then makes that prefab both the
	/// current and the saved player.
	/// </summary>
	public void setupCreateMatch(string idPlayer, string idMap){
		GameObject heroInstance = null;
		if (idPlayer.Equals ("P1")) {
			heroInstance = Instantiate (Resources.Load ("Player/P1_3Player", typeof(GameObject))) as GameObject;
		} else if (idPlayer.Equals ("P2")) {
			heroInstance = Instantiate (Resources.Load ("Player/P2_3Player", typeof(GameObject))) as GameObject;
		} else if (idPlayer.Equals ("P3")) {
			heroInstance = Instantiate (Resources.Load ("Player/P3_3Player", typeof(GameObject))) as GameObject;
		} else if (idPlayer.Equals ("P4")) {
			heroInstance = Instantiate (Resources.Load ("Player/P4_3Player", typeof(GameObject))) as GameObject;
		}
		ControlPlayer controlPlayer = heroInstance.GetComponent<ControlPlayer> ();
		controlPlayer.transform.parent = midGame.transform;
		// Places the hero at (1, 12), with its z offset by the z of midGame.
		controlPlayer.transform.position = new Vector3 (1, 12,controlPlayer.transform.position.z + midGame.transform.position.z);
		controlPlayer.camera = cameraMain;
		controlPlayer.hp = (int)ControlUpgrade.getHeathUpgrade ();
		controlPlayer.fullHp = controlPlayer.hp;
		controlPlayer.damAttack = (int)ControlUpgrade.getDameUpgrade ();
		controlPlayer.damAttackThuc = controlPlayer.damAttack;
		controlPlayer.speedAttack = ControlUpgrade.getSpeedUpgrade ();
		controlPlayer.maxPow = MyPrefs.getPow ();
		controlPlayer.controlUI = controlUI;
		controlPlayer.controlBg = controlBg;
		controlUI.setMaxHp (controlPlayer.fullHp);
		controlPlayer.setupElement ();

		//setup mat truoc camera
		controlPlayer.setupBeforCamera ();

		player = heroInstance;
		playerOld = player;
		diemCanBang = controlPlayer.objectDiemCanBang;

		btnJ.GetComponent<BtnA> ().controlPlayer = controlPlayer;

		// Heroes 1, 2 and 4 switch to the upgraded avatar when upgrade slot 1 reaches 5. Hero 3
		// needs all four slots at 5 or more.
		if (idPlayer.Equals ("P1")) {
			if (ControlUpgrade.getUpgradeItem (1, idPlayerInt) >= 5) {
				setupAvatarInGame (idAvatarP1Update);
			} else {
				setupAvatarInGame (idAvatarP1);
			}
		} else if (idPlayer.Equals ("P2")) {
			if (ControlUpgrade.getUpgradeItem (1, idPlayerInt) >= 5) {
				setupAvatarInGame (idAvatarP2Update);
			} else {
				setupAvatarInGame (idAvatarP2);
			}
		} else if (idPlayer.Equals ("P3")) {
			if (ControlUpgrade.getUpgradeItem (1, idPlayerInt) >= 5 && ControlUpgrade.getUpgradeItem (2, idPlayerInt) >= 5 && ControlUpgrade.getUpgradeItem (3, idPlayerInt) >= 5 && ControlUpgrade.getUpgradeItem (4, idPlayerInt) >= 5) {
				setupAvatarInGame (idAvatarP3Update);
			} else {
				setupAvatarInGame (idAvatarP3);
			}
		} else if (idPlayer.Equals ("P4")) {
			if (ControlUpgrade.getUpgradeItem (1, idPlayerInt) >= 5) {
				setupAvatarInGame (idAvatarP4Update);
			} else {
				setupAvatarInGame (idAvatarP4);
			}
		}

	}

	/// <summary>
	/// Creates the vehicle ahead of time and hides it until useVehicle. Values outside 1 to 4 leave
	/// vehiclePlayer as it was.
	/// </summary>
	public void setupVehicle(int idVehicle){
		switch(idVehicle)
		{
		case 1:
			vehiclePlayer = Instantiate (Resources.Load ("Player/Vehicles/Vehicle1", typeof(GameObject))) as GameObject;
			break;
		case 2:
			vehiclePlayer = Instantiate (Resources.Load ("Player/Vehicles/CarPolicePlayer", typeof(GameObject))) as GameObject;
			break;
		case 3:
			vehiclePlayer = Instantiate (Resources.Load ("Player/Vehicles/Monster1", typeof(GameObject))) as GameObject;
			break;
		case 4:
			vehiclePlayer = Instantiate (Resources.Load ("Player/Vehicles/Monster2", typeof(GameObject))) as GameObject;
			break;
		default:
			break;
	}
		//setup xe
		if(vehiclePlayer != null){
			vehiclePlayer.SetActive (false);
		}
	}

	/// <summary>
	/// Puts the hidden vehicle at the hero's position, slightly in front on z. It gives the vehicle
	/// its own stats and refreshes the HP bar, then makes the vehicle the current player while
	/// keeping the hero in playerOld. It expects setupVehicle to have created a vehicle.
	/// </summary>
	public void useVehicle(){
		ControlPlayer controlPlayerVehicle = vehiclePlayer.GetComponent<ControlPlayer> ();
		controlPlayerVehicle.transform.parent = midGame.transform;
		controlPlayerVehicle.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, -0.4f+midGame.transform.position.z);

		controlPlayerVehicle.camera = cameraMain;
		controlPlayerVehicle.hp = ControlVehicles.getHeathVehicles();
		controlPlayerVehicle.fullHp = controlPlayerVehicle.hp;
		controlPlayerVehicle.damAttack = ControlVehicles.getDameVehicles();
		controlPlayerVehicle.damAttackThuc = controlPlayerVehicle.damAttack;
		controlPlayerVehicle.speedAttack = ControlVehicles.getSpeedVehicles();
		controlPlayerVehicle.maxPow = MyPrefs.getPow ();
		controlPlayerVehicle.controlUI = controlUI;
		controlPlayerVehicle.controlBg = controlBg;
		controlUI.setMaxHp (controlPlayerVehicle.fullHp);

		controlUI.setHP (controlPlayerVehicle.hp);

		controlPlayerVehicle.setupElement ();
		// Copies the hero's screen height limit so the vehicle keeps the same movement bounds.
		controlPlayerVehicle.maxHeightScreen = player.GetComponent<ControlPlayer> ().maxHeightScreen; 
		this.playerOld = player;
		player = this.vehiclePlayer;
		diemCanBang = controlPlayerVehicle.objectDiemCanBang;

		//setupmap 5
		if (playerOld.GetComponent<ControlPlayer> ().isBoss == true && CreateMapDuoiDat.indexMap1 == 5) {
			player.GetComponent<ControlPlayer> ().isThangMay = false;
			player.GetComponent<ControlPlayer> ().isBoss = true;
		} else if (playerOld.GetComponent<ControlPlayer> ().isBoss == true && CreateMapDuoiDat.indexMap1 == 4) {
			player.GetComponent<ControlPlayer> ().isThangMay = false;
			player.GetComponent<ControlPlayer> ().isBoss = true;
		}


		btnJ.GetComponent<BtnA> ().controlPlayer = controlPlayerVehicle;


		playerOld.SetActive (false);
		vehiclePlayer.SetActive (true);

		//setupAvatar
		switch(ControlVehicles.getEquipState())
		{
		case 1:
			setupAvatarInGame (idAvatarVehicle1);
			break;
		case 2:
			setupAvatarInGame (idAvatarCarPolice);
			break;
		case 3:
			setupAvatarInGame (idAvatarMonster1);
			break;
		case 4:
			setupAvatarInGame (idAvatarMonster2);
			break;
		default:
			setupAvatarInGame (idAvatarVehicle1);
			break;
		}
	}

	/// <summary>
	/// Spawns the crash animation just below the current player and shakes the camera. It then
	/// waits each frame until the default clip stops before destroying the copy.
	/// </summary>
	IEnumerator setupAniNo(){
		if (collitionAnimator != null) {
			tk2dSpriteAnimator newAnimator = (tk2dSpriteAnimator)Instantiate (collitionAnimator,
				                                 new Vector3 (player.transform.position.x, player.transform.position.y - 1, player.transform.position.z),
				                                 transform.rotation);
			newAnimator.transform.parent = player.transform.parent;
			newAnimator.gameObject.SetActive (true);
			newAnimator.Play (newAnimator.GetClipById (collitionAnimator.DefaultClipId).name);
			cameraShake.Shake ();

			while (newAnimator.IsPlaying(newAnimator.GetClipById (collitionAnimator.DefaultClipId).name)) {
				yield return null;
			}
			Destroy (newAnimator.gameObject);
		}
	}

	/// <summary>
	/// Undoes useVehicle. The explosion and the hero's new position both read player before it is
	/// switched back, so they use the vehicle's spot. Moving the reassignment earlier would place
	/// them at the hero's old spot.
	/// </summary>
	public void destroyVehicle(){
		this.StartCoroutine (setupAniNo ());
		ControlPlayer controlPlayer = this.playerOld.GetComponent<ControlPlayer> ();
		controlPlayer.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, controlPlayer.transform.position.z);


		// Marks the vehicle slot as used up.
		controlItem4.isVehicleNotUse = true;

		// Passes the boss-fight state from the vehicle back to the hero on map indexes 4 and 5.
		if (player.GetComponent<ControlPlayer> ().isBoss == true && CreateMapDuoiDat.indexMap1 == 5) {
			playerOld.GetComponent<ControlPlayer> ().isThangMay = false;
			playerOld.GetComponent<ControlPlayer> ().isBoss = true;
		} else if (player.GetComponent<ControlPlayer> ().isBoss == true && CreateMapDuoiDat.indexMap1 == 4) {
			playerOld.GetComponent<ControlPlayer> ().isThangMay = false;
			playerOld.GetComponent<ControlPlayer> ().isBoss = true;
		}

		player = playerOld;

		// Restores the hero's own HP values on the bar, since useVehicle replaced them with the
		// vehicle's.
		controlUI.setMaxHp (controlPlayer.fullHp);
		controlUI.setHP (controlPlayer.hp);
		diemCanBang = controlPlayer.objectDiemCanBang;

		btnJ.GetComponent<BtnA> ().controlPlayer = controlPlayer;
		vehiclePlayer.SetActive (false);
		playerOld.SetActive (true);

		if (idPlayer == ID_PLAYER.P1) {
			if (ControlUpgrade.getUpgradeItem (1, idPlayerInt) >= 5) {
				setupAvatarInGame (idAvatarP1Update);
			} else {
				setupAvatarInGame (idAvatarP1);
			}
		} else if (idPlayer == ID_PLAYER.P2) {
			if (ControlUpgrade.getUpgradeItem (1, idPlayerInt) >= 5) {
				setupAvatarInGame (idAvatarP2Update);
			} else {
				setupAvatarInGame (idAvatarP2);
			}
		} else if (idPlayer == ID_PLAYER.P3) {
			if (ControlUpgrade.getUpgradeItem (1, idPlayerInt) >= 5 && ControlUpgrade.getUpgradeItem (2, idPlayerInt) >= 5 && ControlUpgrade.getUpgradeItem (3, idPlayerInt) >= 5 && ControlUpgrade.getUpgradeItem (4, idPlayerInt) >= 5) {
				setupAvatarInGame (idAvatarP3Update);
			} else {
				setupAvatarInGame (idAvatarP3);
			}
		} else if (idPlayer == ID_PLAYER.P4) {
			if (ControlUpgrade.getUpgradeItem (1, idPlayerInt) >= 5) {
				setupAvatarInGame (idAvatarP4Update);
			} else {
				setupAvatarInGame (idAvatarP4);
			}
		}
	}

	//popup
	public void setPopupGameOver(){
        // Stopping by name and then restarting is meant to leave one pending game-over popup.
        this.StopCoroutine ("setPopupGameOver2");
		this.StartCoroutine (setPopupGameOver2 ());
	}

	/// <summary>
	/// Shows the game-over popup two seconds after it is asked for. It hides the pause button and
	/// pauses through the popup.
	/// </summary>
	IEnumerator setPopupGameOver2(){
		yield return new WaitForSeconds (2);
		PausePopup.isComp = false;
		btnPause.SetActive (false);
		popupGameOver.SetActive (true);
		popupGameOver.GetComponent<PausePopup> ().touchDownPause ();

		SoundManager.Instance.failGame ();
    }

	/// <summary>
	/// Fills the result text before the day check and before showing the popup. PausePopup.isComp
	/// tells the shared pause popup that this is a win.
	/// </summary>
	public void setPopupCompQuest(){


		SoundManager.Instance.victoryGame ();

		setupTextCompGame ();
		SelectMap.checkquaDay ();

		PausePopup.isComp = true;
		btnPause.SetActive (false);
		popupCompQuest.SetActive (true);
		popupCompQuest.GetComponentInChildren<PausePopup> ().touchDownPause ();
	}

	public void stopAllAction(){
	}


	private void setupCoinTrc(){
	}

	/// <summary>
	/// Returns coins that have deactivated themselves to the free pool. The backward loop keeps
	/// indexes valid while items are removed.
	/// </summary>
	private void updateShowCoin(){
		for(int i = arrCoinShow.Count-1; i>=0 ; i--){
			if(!arrCoinShow[i].activeSelf){
				this.arrCoin.Add (arrCoinShow[i]);
				this.arrCoinShow.Remove (arrCoinShow[i]);
			}
		}
	}

	/// <summary>
	/// Reuses a pooled coin when one is free, otherwise clones trCoin. A fresh clone spawns 0.3
	/// above y and a reused one 0.1 above with its scale reset, but both get a target at y + 0.3.
	/// </summary>
	public void setCoinInMap(float x, float y, int indexCoin){
		GameObject coinInMap = null;
		if(arrCoin.Count < 1){
			coinInMap = Instantiate(trCoin, new Vector3 (x,y+0.3f, trCoin.transform.position.z), trCoin.transform.rotation);
		}else{
			coinInMap = arrCoin[0];
			arrCoin.RemoveAt (0);
			coinInMap.transform.localScale = new Vector3 (1, 1, 1);
			coinInMap.transform.position = new Vector3 (x, y+0.1f, trCoin.transform.position.z);
		}

		coinInMap.SetActive (true);
		coinInMap.GetComponent<Coin> ().xPotion = x;
		coinInMap.GetComponent<Coin> ().yPotion = y+0.3f;
		coinInMap.GetComponent<Coin> ().setMoveEnd ();
		coinInMap.GetComponent<Coin> ().indexCoin = indexCoin;
		arrCoinShow.Add (coinInMap);

	}

	/// <summary>
	/// Stopping before playing restarts the effect even when it is already running. This gives one
	/// burst per pickup.
	/// </summary>
	public void setEffectAddCoin(){
		SoundManager.Instance.playerNhatVang ();
		if (!this.effectAddCoin.gameObject.activeSelf) {
			this.effectAddCoin.gameObject.SetActive (true);
		}
		effectAddCoin.Stop ();
		effectAddCoin.Play ();
	}

	public void setEffectAddItemModel(){
		if (!this.effectAddItemModel.gameObject.activeSelf) {
			this.effectAddItemModel.gameObject.SetActive (true);
		}
		effectAddItemModel.Stop ();
		effectAddItemModel.Play ();
	}

	public void addCoint(int indexCoin){
		setEffectAddCoin ();
		controlUI.addCoin (indexCoin);
	}

	/// <summary>
	/// Slot ids come from the static idItem fields set before the scene. An id of 0 hides the
	/// slot's first child instead of setting it up.
	/// </summary>
	private void setupItemPlayer(){
		//tao obgame trong map dau tien
		if (CreateMapDuoiDat.indexMap1 == 0) {
			idItem1 = 9;
		}

		if (idItem1 != 0) {
			controlItem1.setupItem (idItem1);
		} else {
			controlItem1.transform.GetChild (0).gameObject.SetActive (false);
		}
		if (idItem2 != 0) {
			controlItem2.setupItem (idItem2);
		} else {
			controlItem2.transform.GetChild (0).gameObject.SetActive (false);
		}
		if (idItem3 != 0) {
			controlItem3.setupItem (idItem3);
		} else {
			controlItem3.transform.GetChild (0).gameObject.SetActive (false);
		}
		// The vehicle slot shows only when the equipped vehicle's count is nonzero.
		if (ControlVehicles.getNumVer (ControlVehicles.getEquipState()) != 0) {
			controlItem4.transform.GetChild (0).gameObject.SetActive (true);
			controlItem4.setupVehicle (ControlVehicles.getEquipState());
		} else {
			controlItem4.transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	//setup item Model
	public void setItemModelInMap(float x, float y){
		GameObject itemPlayer = null;
		itemPlayer = Instantiate (objectItemModel, new Vector3 (x+0.1f, y+0.1f, objectItemModel.transform.position.z), objectItemModel.transform.rotation);
		itemPlayer.SetActive (true);
		itemPlayer.GetComponent<ItemModel> ().setMoveEnd ();
	}
	/// <summary>
	/// Counts kills until 5 have built up. After that each kill has a 50% chance (Random.Range 0 to
	/// 99, below 50) to drop an item. A drop resets the cycle.
	/// </summary>
	private void setDropItemModel(float x, float y){
		if (!isCanDropItemModel) {
			countKillDropItemModel++;
			if (countKillDropItemModel >= indexKillDropItem) {
				isCanDropItemModel = true;
				countKillDropItemModel = 0;
			} 
		} else {
			int rd = Random.Range (0, 100);
			if (rd < 50) {
				isCanDropItemModel = false;
				setItemModelInMap (x, y);
			}
		}
	}



	/// <summary>
	/// Records the scene time as whole minutes; 125 s gives 2. It then destroys the level layout
	/// and this controller.
	/// </summary>
	public void destroyScenePlayGame(){
		DetailAchieve.setAchie (3, (int)countTimeScene/60);
		Destroy (this.levelLayout);
		Destroy (this.gameObject);
	}

	public void setupXuatHienBoss5(GameObject boss5){
		StartCoroutine (setupBossMap5 (boss5));
	}

	/// <summary>
	/// Fades the light in for two seconds while updateAnhSang raises its alpha. It then hides it
	/// and swaps in the boss background and escalator. Finally it moves the player to (1, 1), sets
	/// the boss flags and shows the boss.
	/// </summary>
	IEnumerator setupBossMap5(GameObject boss5){
		this.isAnhSang = true;
		anhsang.gameObject.GetComponent<MeshRenderer> ().enabled = true;
		Color col = anhsang.color;
		col.a = 0;
		anhsang.color = col;
		yield return new WaitForSeconds (2);
		this.isAnhSang = false;
		anhsang.gameObject.GetComponent<MeshRenderer> ().enabled = false;

		col = anhsang.color;
		col.a = 1;
		anhsang.color = col;
		bgBoss5.SetActive (true);
		bgMap5.SetActive (false);
		thangCuonMap5.SetActive (true);

		player.transform.position = new Vector3 (1, 1, player.transform.position.z);
		player.GetComponent<ControlPlayer> ().isThangMay = false;
		player.GetComponent<ControlPlayer> ().boActionBlock();
		player.GetComponent<ControlPlayer> ().isBoss = true;
		boss5.SetActive (true);

	}

	/// <summary>
	/// Raises alpha by half a step's time each tick, so it goes from 0 to 1 in about two seconds.
	/// Once it passes 1 it is clamped and the renderer is turned off.
	/// </summary>
	private void updateAnhSang(){
		if (isAnhSang) {
			Color col = anhsang.color;
			if (anhsang.color.a < 1) {
				col = anhsang.color;
				col.a += Time.deltaTime / 2;
				anhsang.color = col;
			}
			if (col.a > 1) {
				col = anhsang.color;
				col.a = 1;
				anhsang.color = col;
				anhsang.gameObject.GetComponent<MeshRenderer> ().enabled = false;
			}
		}
	}

	//popup
	public void setupTextCompGame(){
		int numDay = SelectMap.getDay();
		if (numDay == 0) {
			textCountGold.text = "60000";
			textCountGem.text = "80";
		} else {
			if (CreateMapDuoiDat.indexMap1 == numDay) {
				textCountGold.text = ""+(200 + 10 * SelectMap.getLevelQuest(CreateMapDuoiDat.indexMap1));
				textCountGem.text = "5";
			} else {
				textCountGold.text = ""+(200 + 10 * SelectMap.getLevelQuest (CreateMapDuoiDat.indexMap1));
				textCountGem.text = "" +(5+(int)(0.5f * SelectMap.getLevelQuest (CreateMapDuoiDat.indexMap1)));
			}
		}
		textCountKill.text = countKillInGame+"";
		// The cast comes before the division, so 125.7 s gives 2 minutes and 5 seconds. Both are
		// padded to two digits, giving "02:05".
		int phut = (int)countTimeScene / 60;
		int giay = (int)countTimeScene % 60;

		string minString = "";
		string sString = "";
		if (phut < 10) {
			minString = "0" + phut;
		} else {
			minString = "" + phut;
		}
		if (giay < 10) {
			sString = "0" + giay;
		} else {
			sString = "" + giay;
		}
		textCountTime.text = minString+":"+sString;
	}

	/// <summary>
	/// Drops a bomb rain at the player's position under midGame. toNho 0 calls goiBoom, and any
	/// other value calls goiBoomNLan.
	/// </summary>
	public void setupGoiBomUseItemBom(int dam, int toNho){//0 la nho, 1 to
		GameObject conRainBom = Instantiate (objectRainBom, new Vector3(player.transform.position.x,player.transform.position.y,midGame.transform.position.z+objectRainBom.transform.position.z), Quaternion.identity);
		conRainBom.transform.parent = this.midGame.transform;
		MuaBom muaBom = conRainBom.GetComponent<MuaBom>();
		if (toNho == 0) {
			muaBom.goiBoom ();
		} else {
			muaBom.goiBoomNLan ();
		}
	}

    /// <summary>
    /// Shows the rewarded ad only if save-me has not been used this scene and an ad is ready.
    /// </summary>
    public void TouchAdsRewardVideo_SaveMe()
    {
        if(!isTouchRewardVideo_SaveMe && AdmodControl.Instance.IsVideoAdReady)
        {
            AdmodControl.Instance.ShowRewardedVideoAd();
        }
    }

    /// <summary>
    /// Reward handler: it uses up the save-me, restores the player's HP, unpauses and closes the
    /// game-over popup.
    /// </summary>
    public void getAdsRewardVideo_SaveMe()
    {
        isTouchRewardVideo_SaveMe = true;
        player.GetComponent<ControlPlayer>().resetHPPlayer();
        popupGameOver.GetComponent<PausePopup>().setUnpause();
        popupGameOver.SetActive(false);
    }

    /// <summary>
    /// When a save-me is still possible, it shows the game-over popup with the save-me button.
    /// Otherwise it hides that button and lets the player finish dying.
    /// </summary>
    public void setRobotDie_BeforeSaveMe()
    {
        if(!isTouchRewardVideo_SaveMe && AdmodControl.Instance.IsVideoAdReady)
        {
            setPopupGameOver();
            popupGameOver.GetComponent<PausePopup>().setBtnSaveMeActive(true);
        }
        else
        {
            popupGameOver.GetComponent<PausePopup>().setBtnSaveMeActive(false);
            player.GetComponent<ControlPlayer>().dieContinue();
        }
    }
}
