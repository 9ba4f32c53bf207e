/*
 * The map select screen's progress, kept in PlayerPrefs. getDay is the highest map the player has
 * reached: 0 before the first win, when only the tutorial map 0 is open. getLevelQuest is the
 * level reached on one map, starting at 1. checkquaDay runs on a win: it credits the gold and gems
 * that ControlCreate.setupTextCompGame shows, opens the next map when the won map is the current
 * one, and raises the won map's level.
 * On its screen, Start seeds the saved stats through MySettings on the first launch. touchMap picks
 * an open map with its level and game mode (maps 0 and 1 end with a boss; on maps 2 to 5 level L
 * plays mode (L - 1) % 5 in the enum's order, so every mode comes up as the level rises),
 * touchPlay starts it through LoadingScene and touchShop opens the shop; each moves the tutorial
 * on where Tutorial.setTut's steps point.
 */
using UnityEngine;

public class SelectMap : MonoBehaviour {
	public const string DAY = "DAY_SELECT_MAP";
	public const string LEVEL_QUEST = "LEVEL_QUEST";
	public const int MAX_MAP = 5;
	public Tutorial tut;

	void Start () {
		new MySettings().Start();
	}

	void touchMap (int map) {
		if (map < 0 || map > getDay())
			return;
		SoundManager.Instance.btnClickTouch();
		CreateMapDuoiDat.indexMap1 = map;
		CreateMapDuoiDat.lvMap = getLevelQuest(map);
		if (map < 2) {
			CreateMapDuoiDat.modelGame = CreateMapDuoiDat.MODEL_GAME.END_GAME;
		} else {
			CreateMapDuoiDat.modelGame = (CreateMapDuoiDat.MODEL_GAME)((CreateMapDuoiDat.lvMap - 1) % 5);
		}
		if (map == 1 && Tutorial.getTutorial() == 5) {
			Tutorial.setTutorial(6);
			tut.setTut();
		}
	}

	void touchPlay () {
		SoundManager.Instance.btnClickTouch();
		if (Tutorial.getTutorial() == 6) {
			Tutorial.setTutorial(-1);
		}
		Loading.indexNext = 2;
		Application.LoadLevel("LoadingScene");
	}

	void touchShop () {
		SoundManager.Instance.btnClickTouch();
		if (Tutorial.getTutorial() == 0) {
			Tutorial.setTutorial(1);
		}
		Application.LoadLevel("ShopScene");
	}

	public static int getDay()
	{
		return PlayerPrefs.GetInt(DAY, 0);
	}
	public static int getLevelQuest(int map)
	{
		return PlayerPrefs.GetInt(LEVEL_QUEST + map, 1);
	}
	public static void checkquaDay()
	{
		int day = getDay();
		int map = CreateMapDuoiDat.indexMap1;
		int level = getLevelQuest(map);
		if (day == 0) {
			GameSetting.setGold(GameSetting.getGold() + 60000);
			GameSetting.setGem(GameSetting.getGem() + 80);
		} else if (map == day) {
			GameSetting.setGold(GameSetting.getGold() + 200 + 10 * level);
			GameSetting.setGem(GameSetting.getGem() + 5);
		} else {
			GameSetting.setGold(GameSetting.getGold() + 200 + 10 * level);
			GameSetting.setGem(GameSetting.getGem() + 5 + (int)(0.5f * level));
		}
		if (map == day && day < MAX_MAP) {
			PlayerPrefs.SetInt(DAY, day + 1);
		}
		PlayerPrefs.SetInt(LEVEL_QUEST + map, level + 1);
		PlayerPrefs.Save();
	}
}
