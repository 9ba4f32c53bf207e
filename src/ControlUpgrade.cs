/*
 * Runs a hero upgrade screen with four heroes, each having four parts that level from 0 to 10.
 * Part levels and three accumulated stat totals are kept in PlayerPrefs. Selecting a part through
 * Start or UpgradeHead, UpgradeBody, UpgradeHand or UpgradeLeg sets curChoise, reads that part's
 * level and copies the matching info-table row into the next* fields. It then redraws the bars
 * with resetBar followed by nextBar. btnUpgrade charges gold or gems, raises the level, adds the
 * next* values to the stored stats and loads the following row. resetBar also swaps in "pro" Spine
 * attachments for parts at level 5 or more, and the static getters scale base attack, health and
 * speed by the stored stats.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;
using System.Collections.Generic;

/// <summary>
/// Every bar, cost and skin method reads the shared selection state curHero and curChoise, so both
/// must be set before resetBar or nextBar run.
/// </summary>
public class ControlUpgrade : MonoBehaviour {


	/// <summary>
	/// resetBar and nextBar address each bar's children by index and expect at least 10 of them.
	/// Each child covers two stat points.
	/// </summary>
	public GameObject barHeath;
	public GameObject barDamage;
	public GameObject barSpeed;
	/// <summary>
	/// Preview markers for each stat; nextBar writes the +N text into the text mesh on their first
	/// child.
	/// </summary>
	public GameObject checkDame;
	public GameObject checkHeath;
	public GameObject checkSpeed;
	public tk2dTextMesh valueUpgrade;
	public tk2dTextMesh Title;

	/// <summary>
	/// Stored stat points of curHero, refreshed from PlayerPrefs by resetBar. nextBar uses them to
	/// find the child where the preview begins.
	/// </summary>
	private int curSpeed = 0;
	private int curDame = 0;
	private int curHeath = 0;
	/// <summary>
	/// Points the next upgrade of the selected part would add, copied from a row of the info
	/// tables. btnUpgrade both charges for and applies these values.
	/// </summary>
	private int nextSpeed = 0;
	private int nextDame = 0;
	private int nextHeath = 0;

	/// <summary>
	/// Key prefixes; the id and hero number are appended as decimal text, so part 3 of hero 2 is
	/// stored under UPGRADE_ITEM32.
	/// </summary>
	private const string UPGRADE_ITEM = "UPGRADE_ITEM";
	private const string STAT_UPGRADE = "STAT_UPGRADE";
	/// <summary>
	/// Show each part's level for curHero; resetBar rewrites them.
	/// </summary>
	public tk2dTextMesh txtUpHead;
	public tk2dTextMesh txtUpBody;
	public tk2dTextMesh txtUpHand;
	public tk2dTextMesh txtUpLeg;

	public SkeletonAnimation heroSpine1,heroSpine2,heroSpine4,heroSpine5;
	/// <summary>
	/// Part icons in head, body, hand, leg order, indexed by curChoise - 1.
	/// </summary>
	public tk2dSprite[] imBodys;


	/// <summary>
	/// Hero number 1 to 4; heroes 1 and 2 pay in gold, heroes 3 and 4 in gems.
	/// </summary>
	public int curHero = 1;


	/// <summary>
	/// Local x and y of the selection cursor for each part, read at row curChoise - 1.
	/// </summary>
	private float[,] positionChoise = new float[,]
	{
		{-3.58f, 0.43f},
		{-1.08f,0.43f},
		{-3.58f,-1.16f},
		{-1.08f,-1.16f}
	};

	/// <summary>
	/// Rows are the part's current level 0 to 9, and columns are the damage, health and speed
	/// points the next upgrade adds. A part at level 10 has no row, which is why every reader stops
	/// at 10. Summed over all four tables the columns reach 20 damage, 20 health and 19 speed,
	/// which fits the ten two-point children of each bar.
	/// </summary>
	private int[,] infoHead = new int[,]
	{
		{0,0,1},
		{1,1,0},
		{0,1,0},
		{0,0,1},
		{1,0,0},
		{0,1,0},
		{0,0,1},
		{1,0,0},
		{0,1,0},
		{1,1,1}	};
	/// <summary>
	/// Same layout as infoHead; the body's health column holds most of its points, 12 in total.
	/// </summary>
	private int[,] infoBody = new int[,]{
		{0,1,1},
		{0,1,0},
		{0,1,0},
		{1,1,0},
		{0,1,0},
		{0,1,0},
		{0,1,1},
		{0,1,0},
		{1,1,0},
		{0,3,1}	};
	/// <summary>
	/// Same layout; the hand's damage column totals 12.
	/// </summary>
	private int[,] infoHand = new int[,]{
		{1,0,0},
		{1,1,0},
		{1,0,0},
		{1,1,0},
		{1,0,1},
		{1,0,0},
		{1,0,0},
		{1,0,1},
		{1,0,0},
		{3,0,0}	};
	/// <summary>
	/// Same layout; the leg gives a speed point at every level, 10 in total.
	/// </summary>
	private int[,] infoLeg = new int[,]{
		{0,0,1},
		{0,0,1},
		{1,0,1},
		{0,0,1},
		{0,0,1},
		{0,1,1},
		{0,0,1},
		{0,0,1},
		{0,0,1},
		{1,0,1}	};




	/// <summary>
	/// Selected part: 1 head, 2 body, 3 hand, 4 leg. It also picks the info table, the cursor row
	/// and the icon index.
	/// </summary>
	public int curChoise;
	/// <summary>
	/// Cursor placed over the selected part at z -2.
	/// </summary>
	public GameObject choiseItem;
	public Material material;
	public GameObject notification;

	public tk2dSprite iconGold;


	/// <summary>
	/// Price label written by nextBar.
	/// </summary>
	public tk2dTextMesh tmGold;

	/// <summary>
	/// True while setShadow is flashing a part icon; btnUpgrade ignores presses until it clears.
	/// </summary>
	private bool enabeleUpgrade;
	public tk2dTextMesh totalGold;
	public tk2dTextMesh totalGem;
	public Tutorial tut;
    /// <summary>
    /// Opens on the head part of curHero. If that part is already at level 10 it returns before
    /// drawing bars, setting the title or placing the cursor.
    /// </summary>
    void Start()
	{
		curChoise = 1;
		int level = getUpgradeItem(curChoise, curHero);
		if (level >= 10)
			return;
		nextDame = infoHead [level, 0];
		nextHeath = infoHead [level, 1];
		nextSpeed = infoHead [level, 2];
		resetBar();
		nextBar();
		Title.Key = "head";
		choiseItem.transform.localPosition = new Vector3(positionChoise[curChoise-1,0],positionChoise[curChoise-1,1],-2f);
	}

	/// <summary>
	/// Swaps the sprite's material to material and back twice at 0.15 s per step, so the flash and
	/// the upgrade lock last about 0.45 s.
	/// </summary>
	IEnumerator setShadow(tk2dSprite sprite)
	{
		enabeleUpgrade = true;
		Material oldMaterial = sprite.GetComponent<Renderer> ().material;
		sprite.GetComponent<Renderer> ().material = material;
		yield return new WaitForSeconds (0.15f);
		sprite.GetComponent<Renderer> ().material = oldMaterial;
		yield return new WaitForSeconds (0.15f);
		sprite.GetComponent<Renderer> ().material = material;
		yield return new WaitForSeconds (0.15f);
		sprite.GetComponent<Renderer> ().material = oldMaterial;
		enabeleUpgrade = false;
	}

	/// <summary>
	/// Picks the first equipped hero in order 1 to 4 and keeps the previous curHero if none reports
	/// 1. It then shows only that hero's Spine object and sets the four part icons to that hero's
	/// sprites.
	/// </summary>
	public void checkHero()
	{
		heroSpine1.gameObject.SetActive(true);
		heroSpine2.gameObject.SetActive(true);
		heroSpine4.gameObject.SetActive(true);
		heroSpine5.gameObject.SetActive(true);
		// Sprite 40 goes with the gold-paying heroes 1 and 2, and sprite 39 with the gem-paying
		// heroes 3 and 4.
		if (ControlHero.getEquipState(1) == 1) {
			curHero = 1;
			iconGold.SetSprite(40);
		} else if (ControlHero.getEquipState(2) == 1) {
			curHero = 2;
			iconGold.SetSprite(40);
		}else if (ControlHero.getEquipState(3) == 1) {
			curHero = 3;
			iconGold.SetSprite(39);
		} else if (ControlHero.getEquipState(4) == 1) {
			curHero = 4;
			iconGold.SetSprite(39);
		}
		// heroSpine4 and heroSpine5 belong to heroes 3 and 4.
		if (curHero == 1) {
			heroSpine1.gameObject.SetActive(true);
			heroSpine2.gameObject.SetActive(false);
			heroSpine4.gameObject.SetActive(false);
			heroSpine5.gameObject.SetActive(false);
			imBodys[0].SetSprite(53);
			imBodys[1].SetSprite(52);
			imBodys[2].SetSprite(54);
			imBodys[3].SetSprite(55);
		} else if (curHero == 2) {
			heroSpine2.gameObject.SetActive(true);
			heroSpine1.gameObject.SetActive(false);
			heroSpine4.gameObject.SetActive(false);
			heroSpine5.gameObject.SetActive(false);
			imBodys[0].SetSprite(29);
			imBodys[1].SetSprite(30);
			imBodys[2].SetSprite(28);
			imBodys[3].SetSprite(31);
		}else if (curHero == 3) {
			heroSpine4.gameObject.SetActive(true);
			heroSpine1.gameObject.SetActive(false);
			heroSpine2.gameObject.SetActive(false);
			heroSpine5.gameObject.SetActive(false);
			imBodys[0].SetSprite(18);
			imBodys[1].SetSprite(8);
			imBodys[2].SetSprite(15);
			imBodys[3].SetSprite(17);
		}else if (curHero == 4) {
			heroSpine5.gameObject.SetActive(true);
			heroSpine2.gameObject.SetActive(false);
			heroSpine4.gameObject.SetActive(false);
			heroSpine1.gameObject.SetActive(false);
			imBodys[0].SetSprite(12);
			imBodys[1].SetSprite(9);
			imBodys[2].SetSprite(14);
			imBodys[3].SetSprite(13);
		}
    }

	void Update () 
	{
	}

	/// <summary>
	/// Selects the head part and loads the row for its current level. At level 10 it returns after
	/// only changing curChoise.
	/// </summary>
	void UpgradeHead()
	{
		curChoise = 1;
		int level = getUpgradeItem(curChoise, curHero);
		if (level >= 10)
			return;
		nextDame = infoHead [level, 0];
		nextHeath = infoHead [level, 1];
		nextSpeed = infoHead [level, 2];
		resetBar();
		nextBar();
		Title.Key = "head";
		choiseItem.transform.localPosition = new Vector3(positionChoise[curChoise -1,0],positionChoise[curChoise-1,1],-2f);
	}

	/// <summary>
	/// Same steps as UpgradeHead for the body, using infoBody.
	/// </summary>
	void UpgradeBody()
	{
		curChoise = 2;
		int level = getUpgradeItem(curChoise, curHero);
		if (level >= 10)
			return;
		nextDame = infoBody [level, 0];
		nextHeath = infoBody [level, 1];
		nextSpeed = infoBody [level, 2];
		resetBar();
		nextBar();
		Title.Key = "body";
		choiseItem.transform.localPosition = new Vector3(positionChoise[curChoise -1,0],positionChoise[curChoise-1,1],-2f);
	}

	/// <summary>
	/// Same steps for the hand, using infoHand.
	/// </summary>
	void UpgradeHand()
	{
		curChoise = 3;
		int level = getUpgradeItem(curChoise, curHero);
		if (level >= 10)
			return;
		nextDame = infoHand [level, 0];
		nextHeath = infoHand [level, 1];
		nextSpeed = infoHand [level, 2];
		resetBar();
		nextBar();
		Title.Key = "hand";
		choiseItem.transform.localPosition = new Vector3(positionChoise[curChoise-1,0],positionChoise[curChoise-1,1],-2f);
	}

	/// <summary>
	/// Same steps for the legs, using infoLeg.
	/// </summary>
	void UpgradeLeg()
	{
		curChoise = 4;
		int level = getUpgradeItem(curChoise, curHero);
		if (level >= 10)
			return;
		nextDame = infoLeg [level, 0];
		nextHeath = infoLeg [level, 1];
		nextSpeed = infoLeg [level, 2];
		resetBar();
		nextBar();
		Title.Key = "legs";
		choiseItem.transform.localPosition = new Vector3(positionChoise[curChoise-1,0],positionChoise[curChoise-1,1],-2f);
	}

	IEnumerator setPhaohoa()
	{
		yield return new WaitForSeconds (0.5f);
	}

	/// <summary>
	/// Grows the icon to 1.1 times over 0.3 s, then after the wait tweens it back to 1 over 0.3 s.
	/// </summary>
	IEnumerator setupScale(tk2dSprite sprite)
	{
		iTween.ScaleTo (sprite.gameObject, iTween.Hash ("scale", new Vector3(1.1f, 1.1f, transform.localPosition.z), "time", 0.3f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleTo (sprite.gameObject, iTween.Hash ("scale", new Vector3(1f, 1f, transform.localPosition.z), "time", 0.3f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Buys one level of the selected part for curHero. The cost is the sum of the three next
	/// values times 5000 gold for heroes 1 and 2, or times 20 gems for heroes 3 and 4. For hero 1
	/// at head level 1, the row {1,1,0} costs 2 × 5000 = 10000 gold. A failed payment only shows
	/// the no_money notification.
	/// </summary>
	void btnUpgrade()
	{
		if (getUpgradeItem(curChoise,curHero) >= 10)
			return;
		if (enabeleUpgrade)
			return;
		if (Tutorial.getTutorial () >= 3 && getUpgradeItem (1, 1) >= 5)
			return;
		// This is the same total nextBar shows as the price, so the label and the charge agree
		// while next* is unchanged.
		int total = nextDame + nextHeath + nextSpeed;
		if (curHero <= 2) {
			if (GameSetting.getGold () < total * 5000) {
				notification.SetActive (true);
				notification.GetComponent<Notification> ().txtNotification.Key = "no_money";
				return;
			} else {
				// The balance is reduced and the animated total started only after the check
				// passes.
				GameSetting.setGold (GameSetting.getGold () - total * 5000);
				StartCoroutine (totalGold.GetComponent<EffectGold> ().setTien (GameSetting.getGold ()));
			}
		} else {
			if (GameSetting.getGem () < total * 20) {
				Debug.Log ("het me tien roi");
				notification.SetActive (true);
				notification.GetComponent<Notification> ().txtNotification.Key = "no_money";
				return;
			} else {
				GameSetting.setGem (GameSetting.getGem () - total * 20);
				StartCoroutine (totalGem.GetComponent<EffectGold> ().setTien (GameSetting.getGem ()));
			}
		}
		// Both effects target the icon of the part being upgraded.
		StartCoroutine (setShadow (imBodys [curChoise - 1]));
		StartCoroutine (setupScale (imBodys [curChoise - 1]));
		// The level is written before it is read back, so curUpgrade is the new level. It picks
		// the sound: level 5 plays one sound and every other level plays another.
		setUpgradeItem (curChoise, curHero, getUpgradeItem (curChoise, curHero) + 1);
		int curUpgrade = getUpgradeItem (curChoise, curHero);
		if (curUpgrade == 5)
			SoundManager.Instance.nangcap ();
		else
			SoundManager.Instance.bienhinh ();
		// Stats are raised before resetBar below so the redrawn bars include the points just
		// bought. Indices 0, 1 and 2 are damage, health and speed.
		setStat (0, curHero, getStat (0, curHero) + nextDame);
		setStat (1, curHero, getStat (1, curHero) + nextHeath);
		setStat (2, curHero, getStat (2, curHero) + nextSpeed);
		// Moves the tutorial from step 2 to step 3 once hero 1's head reaches level 5.
		if (Tutorial.getTutorial () == 2 && getUpgradeItem (1, 1) >= 5) {
			Tutorial.setTutorial (3);
			tut.setTut ();
		}
		resetBar ();
		// At level 10 there is no next row, so the markers are hidden. The method then returns
		// before the analytics event is sent.
		if (curUpgrade >= 10) {
			checkDame.SetActive (false);
			checkHeath.SetActive (false);
			checkSpeed.SetActive (false);
			return;
		} else {
			// The new level indexes the next row; for a head going from level 1 to 2 that row is
			// infoHead[2] = {0,1,0}.
			if (curChoise == 1) {
				nextDame = infoHead [curUpgrade, 0];
				nextHeath = infoHead [curUpgrade, 1];
				nextSpeed = infoHead [curUpgrade, 2];
			} else if (curChoise == 2) {
				nextDame = infoBody [curUpgrade, 0];
				nextHeath = infoBody [curUpgrade, 1];
				nextSpeed = infoBody [curUpgrade, 2];
			} else if (curChoise == 3) {
				nextDame = infoHand [curUpgrade, 0];
				nextHeath = infoHand [curUpgrade, 1];
				nextSpeed = infoHand [curUpgrade, 2];
			} else if (curChoise == 4) {
				nextDame = infoLeg [curUpgrade, 0];
				nextHeath = infoLeg [curUpgrade, 1];
				nextSpeed = infoLeg [curUpgrade, 2];
			}
			// nextBar must follow resetBar, because resetBar repaints every child and would erase
			// the preview.
			nextBar ();
		}

		//track
		string item = string.Empty;
		// Maps curChoise and curHero to the names sent in the analytics event, with Error for any
		// value outside 1 to 4.
		switch (curChoise) {
		case 1:
			item = "head";
			break;
		case 2:
			item = "body";
			break;
		case 3:
			item = "hand";
			break;
		case 4:
			item = "leg";
			break;
		default:
			item="Error";
			break;
		}

		string hero = string.Empty;
		switch (curHero) {
		case 1:
			hero = "Base_Hero";
			break;
		case 2:
			hero = "Ninja";
			break;
		case 3:
			hero = "Big_Hero";
			break;
		case 4:
			hero = "Robo_Hero";
			break;
		default:
			hero="Error";
			break;
		}
		AnalyticsClient.Instance.setEventLog ("Hero", "Update_" + item,hero, 1);
	}

	/// <summary>
	/// Saves PlayerPrefs right after setting the level, so a purchase is written out immediately.
	/// </summary>
	public static void setUpgradeItem (int id, int idHero,int level)
	{
		PlayerPrefs.SetInt (UPGRADE_ITEM + id + idHero, level);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Returns 0 for a part that was never upgraded, which selects row 0 of its table.
	/// </summary>
	public static int getUpgradeItem (int id, int idHero)
	{
		return PlayerPrefs.GetInt (UPGRADE_ITEM + id + idHero, 0);
	}

	/// <summary>
	/// id 0, 1 and 2 are accumulated damage, health and speed points; hero 1's damage total lives
	/// under STAT_UPGRADE01.
	/// </summary>
	public static void setStat (int id, int idHero,int star)
	{
		PlayerPrefs.SetInt (STAT_UPGRADE + id + idHero, star);
		PlayerPrefs.Save ();
	}

	public static int getStat (int id,int idHero)
	{
		return PlayerPrefs.GetInt (STAT_UPGRADE + id + idHero, 0);
	}

	/// <summary>
	/// Finds the equipped hero as checkHero does, but starts from 0, so with no equipped hero it
	/// reads hero 0. Each stored damage point adds 10% of the base attack: base 50 with 7 points
	/// gives 50 + 50 × 7 × 0.1 = 85.
	/// </summary>
	public static float getDameUpgrade()
	{
		int curHero = 0;
		if (ControlHero.getEquipState(1) == 1)
			curHero = 1;
		else if (ControlHero.getEquipState(2) == 1)
			curHero = 2;
		else if (ControlHero.getEquipState(3) == 1)
			curHero = 3;
		else if (ControlHero.getEquipState(4) == 1)
			curHero = 4;
		return MyPrefs.getAttack(curHero) + MyPrefs.getAttack(curHero) * getStat(0,curHero)*0.1f;
	}
	/// <summary>
	/// Same lookup and 10% per stored point, applied to base health with stat id 1.
	/// </summary>
	public static float getHeathUpgrade()
	{
		int curHero = 0;
		if (ControlHero.getEquipState(1) == 1)
			curHero = 1;
		else if (ControlHero.getEquipState(2) == 1)
			curHero = 2;
		else if (ControlHero.getEquipState(3) == 1)
			curHero = 3;
		else if (ControlHero.getEquipState(4) == 1)
			curHero = 4;
		return MyPrefs.getHealth(curHero) + MyPrefs.getHealth(curHero) * getStat(1,curHero)*0.1f;
	}

	/// <summary>
	/// Same lookup and 10% per stored point, applied to base speed with stat id 2.
	/// </summary>
	public static float getSpeedUpgrade()
	{
		int curHero = 0;
		if (ControlHero.getEquipState(1) == 1)
			curHero = 1;
		else if (ControlHero.getEquipState(2) == 1)
			curHero = 2;
		else if (ControlHero.getEquipState(3) == 1)
			curHero = 3;
		else if (ControlHero.getEquipState(4) == 1)
			curHero = 4;
		return MyPrefs.getSpeed(curHero) + MyPrefs.getSpeed(curHero) * getStat(2,curHero)*0.1f;
	}

	/// <summary>
	/// Paints the preview of the next upgrade over what resetBar drew. A child covers two points:
	/// with an even total a new point opens the empty child at index cur / 2, with an odd total it
	/// completes the half-filled child there. Sprite 69 marks a new point that opens a child, 68
	/// one that completes a child, and 60 two new points filling an empty child. Example: damage 3
	/// plus 2 sets child 1 to 68 and child 2 to 69. Only gains of 1 to 3 are painted.
	/// </summary>
	public void nextBar()
	{
		if (nextDame == 1) {
			if (curDame % 2 == 0) {
				barDamage.transform.GetChild (curDame / 2).GetComponent<tk2dSprite>().SetSprite(69);
			} else {
				barDamage.transform.GetChild (curDame / 2).GetComponent<tk2dSprite>().SetSprite(68);
			}
		} else if (nextDame == 2) {
			if (curDame % 2 == 0) {
				barDamage.transform.GetChild (curDame / 2).GetComponent<tk2dSprite>().SetSprite(60);
			} else {
				barDamage.transform.GetChild (curDame / 2).GetComponent<tk2dSprite>().SetSprite(68);
				barDamage.transform.GetChild (curDame / 2 + 1).GetComponent<tk2dSprite>().SetSprite(69);
			}
		} else if (nextDame == 3) {
			if (curDame % 2 == 0) {
				barDamage.transform.GetChild (curDame / 2).GetComponent<tk2dSprite>().SetSprite(60);
				barDamage.transform.GetChild (curDame / 2 + 1).GetComponent<tk2dSprite>().SetSprite(69);
			} else {
				barDamage.transform.GetChild (curDame / 2).GetComponent<tk2dSprite>().SetSprite(68);
				barDamage.transform.GetChild (curDame / 2 + 1).GetComponent<tk2dSprite>().SetSprite(60);
			}
		}

		if (nextHeath == 1) {
			if (curHeath % 2 == 0) {
				barHeath.transform.GetChild (curHeath / 2).GetComponent<tk2dSprite>().SetSprite(69);
			} else {
				barHeath.transform.GetChild (curHeath / 2).GetComponent<tk2dSprite>().SetSprite(68);
			}
		} else if (nextHeath == 2) {
			if (curHeath % 2 == 0) {
				barHeath.transform.GetChild (curHeath / 2).GetComponent<tk2dSprite>().SetSprite(60);
			} else {
				barHeath.transform.GetChild (curHeath / 2).GetComponent<tk2dSprite>().SetSprite(68);
				barHeath.transform.GetChild (curHeath / 2 + 1).GetComponent<tk2dSprite>().SetSprite(69);
			}
		} else if (nextHeath == 3) {
			if (curHeath % 2 == 0) {
				barHeath.transform.GetChild (curHeath / 2).GetComponent<tk2dSprite>().SetSprite(60);
				barHeath.transform.GetChild (curHeath / 2 + 1).GetComponent<tk2dSprite>().SetSprite(69);
			} else {
				barHeath.transform.GetChild (curHeath / 2).GetComponent<tk2dSprite>().SetSprite(68);
				barHeath.transform.GetChild (curHeath / 2 + 1).GetComponent<tk2dSprite>().SetSprite(60);
			}
		}

		if (nextSpeed == 1) {
			if (curSpeed % 2 == 0) {
				barSpeed.transform.GetChild (curSpeed / 2).GetComponent<tk2dSprite>().SetSprite(69);
			} else {
				barSpeed.transform.GetChild (curSpeed / 2).GetComponent<tk2dSprite>().SetSprite(68);
			}
		} else if (nextSpeed == 2) {
			if (curSpeed % 2 == 0) {
				barSpeed.transform.GetChild (curSpeed / 2).GetComponent<tk2dSprite>().SetSprite(60);
			} else {
				barSpeed.transform.GetChild (curSpeed / 2).GetComponent<tk2dSprite>().SetSprite(68);
				barSpeed.transform.GetChild (curSpeed / 2 + 1).GetComponent<tk2dSprite>().SetSprite(69);
			}
		} else if (nextSpeed == 3) {
			if (curSpeed % 2 == 0) {
				barSpeed.transform.GetChild (curSpeed / 2).GetComponent<tk2dSprite>().SetSprite(60);
				barSpeed.transform.GetChild (curSpeed / 2 + 1).GetComponent<tk2dSprite>().SetSprite(69);
			} else {
				barSpeed.transform.GetChild (curSpeed / 2).GetComponent<tk2dSprite>().SetSprite(68);
				barSpeed.transform.GetChild (curSpeed / 2 + 1).GetComponent<tk2dSprite>().SetSprite(60);
			}
		}


		// Each marker shows only when its stat gains something, and its child text is set to +N.
		if (nextDame > 0) {
			checkDame.SetActive (true);
			checkDame.transform.GetChild (0).GetComponent<tk2dTextMesh> ().text = "+" + nextDame;
		} else {
			checkDame.SetActive (false);
		}
		if (nextHeath > 0) {
			checkHeath.SetActive (true);
			checkHeath.transform.GetChild (0).GetComponent<tk2dTextMesh> ().text = "+" + nextHeath;
		} else {
			checkHeath.SetActive (false);
		}
		if (nextSpeed > 0) {
			checkSpeed.SetActive (true);
			checkSpeed.transform.GetChild (0).GetComponent<tk2dTextMesh> ().text = "+" + nextSpeed;
		} else {
			checkSpeed.SetActive (false);
		}
		// Same price formula as btnUpgrade: gems for heroes 3 and 4, gold otherwise.
		int total = nextDame + nextHeath + nextSpeed;
		Debug.Log (curHero);
		if (curHero > 2) {
			tmGold.text = string.Empty + total * 20;
		} else {
			tmGold.text = string.Empty + total * 5000;
		}
	}
	/// <summary>
	/// Reloads curHero's stats and part levels and clears all ten children of each bar to sprite
	/// 66. It then paints sprite 59 for each full pair of points and sprite 70 on the next child
	/// when the count is odd. For example, 7 damage points give children 0 to 2 sprite 59 and child
	/// 3 sprite 70. It finishes by applying the Spine upgrade look for curHero.
	/// </summary>
	public void resetBar()
	{
		curDame = getStat(0,curHero);
		curHeath = getStat(1,curHero);
		curSpeed = getStat(2,curHero);
		txtUpHead.text = string.Empty + getUpgradeItem (1,curHero);
		txtUpBody.text = string.Empty + getUpgradeItem (2, curHero);
		txtUpHand.text = string.Empty + getUpgradeItem (3, curHero);
		txtUpLeg.text = string.Empty + getUpgradeItem (4, curHero);
		// Clearing all ten children first means a lower total or a previous hero's preview leaves
		// nothing behind.
		for (int i = 0; i < 10; i++) {
			barDamage.transform.GetChild (i).GetComponent<tk2dSprite>().SetSprite(66);
			barHeath.transform.GetChild (i).GetComponent<tk2dSprite>().SetSprite(66);
			barSpeed.transform.GetChild (i).GetComponent<tk2dSprite>().SetSprite(66);
		}

		for (int i = 0; i < curDame / 2; i++) {
			barDamage.transform.GetChild (i).GetComponent<tk2dSprite>().SetSprite(59);
		}
		if (curDame % 2 == 1) {
			barDamage.transform.GetChild (curDame / 2).GetComponent<tk2dSprite>().SetSprite(70);
		}
		for (int i = 0; i < curHeath / 2; i++) {
			barHeath.transform.GetChild (i).GetComponent<tk2dSprite>().SetSprite(59);
		}
		if (curHeath % 2 == 1) {
			barHeath.transform.GetChild (curHeath / 2).GetComponent<tk2dSprite>().SetSprite(70);
		}

		for (int i = 0; i < curSpeed / 2; i++) {
			barSpeed.transform.GetChild (i).GetComponent<tk2dSprite>().SetSprite(59);
		}
		if (curSpeed % 2 == 1) {
			barSpeed.transform.GetChild (curSpeed / 2).GetComponent<tk2dSprite>().SetSprite(70);
		}

		// Each hero has its own attachment check. checkChangeItem2 and checkChangeItem4 hard-code
		// their hero number, which matches because they are only reached for that curHero.
		if(curHero == 1)
		checkChangeItem1();
		else if (curHero ==2)
			checkChangeItem2();
	else if (curHero==3)
			checkChangeItem3();
else if (curHero==4)
			checkChangeItem4();
	}

	/// <summary>
	/// Copies attachments from the skeleton's "pro" skin onto hero 1's slots. Each slot is looked
	/// up in the skin by its index and its setup attachment name. When all four parts are at level
	/// 5 or more every match is applied; otherwise only the named attachments of parts already at
	/// level 5 are applied. It returns early while the skeleton is not yet built.
	/// </summary>
	private void checkChangeItem1()
	{
		if(heroSpine1.skeleton==null)
			return;
		if (getUpgradeItem (1, curHero) >= 5 && getUpgradeItem(2,curHero) >= 5 && getUpgradeItem(3,curHero) >= 5 
			&& getUpgradeItem(4,curHero) >= 5) {
			Skin target = heroSpine1.skeleton.Data.FindSkin ("pro");
			List<Slot> slots = heroSpine1.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots [i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					// Slots whose setup attachment has no counterpart in the pro skin keep their
					// current attachment.
					Attachment attachment = target.GetAttachment (i, attachmentName);
					if (attachment != null)
						slot.Attachment = attachment;
				}
			}
		} else {
			Skin target = heroSpine1.skeleton.Data.FindSkin ("pro");
			List<Slot> slots = heroSpine1.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots [i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null)	{
					Attachment attachment = target.GetAttachment (i, attachmentName);
					if (attachment != null)	{
						// The head swaps one attachment, the body also brings its wing, and the
						// hand and leg each swap several attachments.
						if (getUpgradeItem (1, curHero) >= 5 && attachment.Name.Equals ("head2")) {
							slot.Attachment = attachment;
						}
						if (getUpgradeItem (2, curHero) >= 5) {
							if (attachment.Name.Equals ("body2")) {
								slot.Attachment = attachment;
							}
							if (attachment.Name.Equals ("wing")) {
								slot.Attachment = attachment;
							}
						}
						if (getUpgradeItem (3, curHero) >= 5) {
							if (attachment.Name.Equals ("hand7")) {
								slot.Attachment = attachment;
							}
							if (attachment.Name.Equals ("hand8")) {
								slot.Attachment = attachment;
							}
							if (attachment.Name.Equals ("hand5")) {
								slot.Attachment = attachment;
							}
							if (attachment.Name.Equals ("hand6")) {
								slot.Attachment = attachment;
							}
						}
						if (getUpgradeItem (4, curHero) >= 5) {
							if (attachment.Name.Equals ("leg5")) {
								slot.Attachment = attachment;
							}
							if (attachment.Name.Equals ("leg6")) {
								slot.Attachment = attachment;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Hero 3 changes its look only when all four parts reach level 5; below that its slots are
	/// left as they are.
	/// </summary>
	public void checkChangeItem3()
	{
		if(heroSpine4.skeleton==null)
			return;
		if (getUpgradeItem (1, curHero) >= 5 && getUpgradeItem(2,curHero) >= 5 && getUpgradeItem(3,curHero) >= 5 
			&& getUpgradeItem(4,curHero) >= 5) {
			Skin target = heroSpine4.skeleton.Data.FindSkin ("pro");
			List<Slot> slots = heroSpine4.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots [i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = target.GetAttachment (i, attachmentName);
					if (attachment != null)
						slot.Attachment = attachment;
				}
			}
		}
	}

	/// <summary>
	/// Same approach as checkChangeItem1 for hero 2. That skeleton's attachment names carry a pro/
	/// prefix, and the body also swaps extra attachments.
	/// </summary>
	private void checkChangeItem2()
	{
		if (heroSpine2.skeleton == null)
			return;
		if (getUpgradeItem (1,curHero) >= 5 && getUpgradeItem(2,curHero) >= 5 && getUpgradeItem(3,curHero) >= 5 
			&& getUpgradeItem(4,curHero) >= 5) {
			Skin target = heroSpine2.skeleton.Data.FindSkin ("pro");
			List<Slot> slots = heroSpine2.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots [i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = target.GetAttachment (i, attachmentName);
					if (attachment != null)
						slot.Attachment = attachment;
				}
			}
		} else {
			Debug.Log (heroSpine2.skeleton);
			Skin target = heroSpine2.skeleton.Data.FindSkin ("pro");
			List<Slot> slots = heroSpine2.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots [i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = target.GetAttachment (i, attachmentName);
					if (attachment != null)
					{
						if(getUpgradeItem(1,2)>=5 && attachment.Name.Equals("pro/headpro"))
						{
							slot.Attachment = attachment;
						}
						if(getUpgradeItem(2,2)>=5)
						{
							if(attachment.Name.Equals("pro/bodypro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/aochoang1"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/aochoang2"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/kiempro"))
							{
								slot.Attachment = attachment;
							}
						}
						if(getUpgradeItem(3,2)>=5)
						{
							if(attachment.Name.Equals("pro/taygan2pro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/tayxapro"))
							{
								slot.Attachment = attachment;
							}
						}
						if(getUpgradeItem(4,2)>=5)
						{
							if(attachment.Name.Equals("pro/changanpro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/chanxa1pro"))
							{
								slot.Attachment = attachment;
							}
						}
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Same approach for hero 4's skeleton, where each body, hand and leg upgrade swaps several
	/// pro/ attachments.
	/// </summary>
	private void checkChangeItem4()
	{
		if (heroSpine5.skeleton == null)
			return;
		if (getUpgradeItem (1,curHero) >= 5 && getUpgradeItem(2,curHero) >= 5 && getUpgradeItem(3,curHero) >= 5 
			&& getUpgradeItem(4,curHero) >= 5) {
			Skin target = heroSpine5.skeleton.Data.FindSkin ("pro");
			List<Slot> slots = heroSpine5.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots [i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = target.GetAttachment (i, attachmentName);
					if (attachment != null)
						slot.Attachment = attachment;
				}
			}
		} else {
			Skin target = heroSpine5.skeleton.Data.FindSkin ("pro");
			List<Slot> slots = heroSpine5.skeleton.Slots;
			for (int i = 0, n = slots.Count; i < n; i++) {
				Slot slot = slots [i];
				string attachmentName = slot.Data.AttachmentName;
				if (attachmentName != null) {
					Attachment attachment = target.GetAttachment (i, attachmentName);
					if (attachment != null)
					{
						if(getUpgradeItem(1,4)>=5 && attachment.Name.Equals("pro/head2pro"))
						{
							slot.Attachment = attachment;
						}
						if(getUpgradeItem(2,4)>=5)
						{
							if(attachment.Name.Equals("pro/bodypro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/wing1pro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/wing2pro"))
							{
								slot.Attachment = attachment;
							}
						}
						if(getUpgradeItem(3,4)>=5)
						{
							if(attachment.Name.Equals("pro/fonthand2pro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/fontuparmpro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/rearhand2pro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/rearuparmpro"))
							{
								slot.Attachment = attachment;
							}
						}
						if(getUpgradeItem(4,4)>=5)
						{
							if(attachment.Name.Equals("pro/fontleg1pro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/fontleg2pro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/rearleg1pro"))
							{
								slot.Attachment = attachment;
							}
							if(attachment.Name.Equals("pro/rearleg2pro"))
							{
								slot.Attachment = attachment;
							}
						}
					}
				}
			}
		}
	}
}
