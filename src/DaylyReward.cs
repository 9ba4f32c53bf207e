/*
 * Shows the daily gold reward panel at most once per UTC calendar day after the tutorial, keeps a
 * login streak in PlayerPrefs, and pays out when claimed.
 */
using UnityEngine;

public class DaylyReward : MonoBehaviour {
	public GameObject DayReward;
	public tk2dTextMesh tmGole;
	public const string DAY_REWARD = "DAY_REWARD";
	public const string GIFT_REWARD = "GIFT_REWARD";
	private int curGift;
	// Use this for initialization
	void Start () {
		checkRe();
	}

	public void checkRe()
	{
		// The stored tutorial step reads 0 until it is set, so the panel stays hidden until that
		// step is negative.
		if(Tutorial.getTutorial()>=0)
		{
			gameObject.SetActive(false);
			return;
		}
		int dayPref = getDayReward();
		int curDay = System.DateTime.UtcNow.DayOfYear;
		int dayR = curDay - dayPref ;
		if(dayR<0)
			dayR = curDay + System.DateTime.UtcNow.AddDays(-curDay).DayOfYear - dayPref;
		Debug.Log(dayPref+"   "+curDay+"   "+dayR);
		if(dayR>0)
		{
			gameObject.SetActive(true);
			setDayReward(curDay);
			// A gap of more than one day restarts the streak at 0; a gap of exactly one day
			// continues it.
			if(dayR>1)
			{
				curGift=0;
			}
			else
			{
				curGift = getGiftReward()+1;
			}
			setGiftReward(curGift);
			Debug.Log(curGift);
			for(int i=0;i<=curGift%5;i++)
			{
				DayReward.transform.GetChild(i).GetComponent<tk2dSprite>().SetSprite(45);
				if(i==curGift%5)
				{
					DayReward.transform.GetChild(i).localScale = new Vector3(1.2f,1.2f,1);
					DayReward.transform.GetChild(i).transform.GetChild(0).transform.localPosition = new Vector3(0,0.35f,0);
				}
			}
			
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	void touchBtnReward()
	{
		// Pays 1000 times the slot number: streak 0 pays 1000, streak 4 pays 5000, and streak 5
		// wraps back to 1000.
		GameSetting.setGold(GameSetting.getGold()+(curGift%5+1)*1000);
		tmGole.text =string.Empty+GameSetting.getGold();
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

	}
	//pref
	
	public void setDayReward(int day)
	{
		PlayerPrefs.SetInt(DAY_REWARD,day);
		PlayerPrefs.Save();
	}
	public int getDayReward()
	{
		return PlayerPrefs.GetInt(DAY_REWARD);
	}
	
	public void setGiftReward(int day)
	{
		PlayerPrefs.SetInt(GIFT_REWARD,day);
		PlayerPrefs.Save();
	}
	public int getGiftReward()
	{
		return PlayerPrefs.GetInt(GIFT_REWARD,1);
	}
}
