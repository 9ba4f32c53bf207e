/*
 * Drives one achievement row. It shows the stored progress counter typeQuest against the target
 * valueQuest and offers the claim button when the target is met and not yet claimed. A claim
 * credits gold or gems, records the claim, and flies the icon to the matching counter before both
 * counters animate. Progress counters and claim flags live in PlayerPrefs keyed by id.
 */
using UnityEngine;
using System.Collections;

public class DetailAchieve : MonoBehaviour {
	public int valueReceive;
	public int valueQuest;
	public bool isGem;
	public tk2dTextMesh curQuest;
	public GameObject btnGet;
	public int typeQuest;
	public int idAchieve;
	public const string INFO_ACHIEVE = "INFO_ACHIEVE";
	public const string GET_ACHIEVE = "GET_ACHIEVE";
	public tk2dTextMesh tmCoin;
	public tk2dTextMesh tmGem;

	public tk2dSprite bg;
	public GameObject iconGold;
	public ParticleSystem effectAddCoin;
	// Use this for initialization
	void Start () {
		// Progress above the target is shown as the target.
		if(typeQuest!=3)
		{
			if(getAchie(typeQuest)>valueQuest)
			{
				curQuest.text = valueQuest+"/"+valueQuest;
			}
			else
			{
				curQuest.text = getAchie(typeQuest)+"/"+valueQuest;
			}

		}
		else
		{
			if(getAchie(typeQuest)>valueQuest)
			{
				// For type 3, once the target is 60 or more, both numbers are divided by 60 with
				// integer division; 150 of 300 shows 2/5.
				if(valueQuest<60)
				{
					curQuest.text = valueQuest+"/"+valueQuest;
				}
				else
				{
					curQuest.text = (valueQuest/60)+"/"+(valueQuest/60);
				}
			}
			else
			{
				if(valueQuest<60)
				{
					curQuest.text = getAchie(typeQuest)+"/"+valueQuest;
				}
				else
				{
					curQuest.text = (getAchie(typeQuest)/60)+"/"+(valueQuest/60);
				}
			}
			
		}
		// Claimed rows get sprite 90 and lose their icon, so setMoveEnd returns early for them
		// later.
		if(isReceive(idAchieve)==1)
		{
			bg.SetSprite(90);
			Destroy(iconGold.gameObject);
		}
		else if(getAchie(typeQuest)>=valueQuest)
		{
			btnGet.SetActive(true);
		}
				
		tmGem.text = string.Empty+GameSetting.getGem();
		tmCoin.text = string.Empty+GameSetting.getGold();
		// Seeding curMoney makes later setTien calls count from the shown balance.
		tmCoin.GetComponent<EffectGold>().curMoney  = GameSetting.getGold();
		tmGem.GetComponent<EffectGold>().curMoney  = GameSetting.getGem();
		// Every row's Start writes counter 4 with SelectMap.getDay().
		setAchie(4,SelectMap.getDay());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void touchReview()
	{
		SoundManager.Instance.btnClickTouch();
		
		btnGet.SetActive(false);
		// btnGet is hidden and the claim flag is saved before the reward is added, so the row
		// cannot pay twice.
		setReceive(idAchieve,1);
		if(!isGem)
		{
			GameSetting.setGold(GameSetting.getGold()+valueReceive);
		}
		else
		{
			GameSetting.setGem(GameSetting.getGem()+valueReceive);
		}
		bg.SetSprite(90);
		
		setMoveEnd();
	}


	public void setMoveEnd()
	{
		if (iconGold == null) 
			return;
		Destroy(iconGold.transform.GetChild(0).gameObject);
		StartCoroutine(setupMove());
	}
	IEnumerator setupMove()
	{
		iTween.ScaleTo(iconGold, iTween.Hash( "scale" , new Vector3 (0.3f, 0.3f, transform.localPosition.z) ,"time", 0.3,"easetype","linear"));
		float xEnd,yEnd;
		if(!isGem)
		{
			// Fixed world targets of the gold and gem counters; the move and the scale both last
			// 0.3 s, matching the wait.
			xEnd =4.55f;
			yEnd = 4.6f;
		}
		else
		{
			xEnd =6.26f;
			yEnd = 4.55f;	
		}
		iTween.MoveTo(iconGold, iTween.Hash( "position" , new Vector3 (xEnd, yEnd),"time", 0.3,"easetype","linear"));
		yield return new WaitForSeconds(0.3f);
		moveCompl();
	}
	void moveCompl()
	{
		
		StartCoroutine(tmGem.GetComponent<EffectGold>().setTien(GameSetting.getGem()));
		StartCoroutine(tmCoin.GetComponent<EffectGold>().setTien(GameSetting.getGold()));
		setEffectAddCoin();
		// The counters only start counting after the icon arrives, and the icon is then removed.
		Destroy(iconGold.gameObject);
	}
	public void setEffectAddCoin()
	{
		if(!effectAddCoin.gameObject.activeSelf)
		{
			effectAddCoin.gameObject.SetActive(true);

		}
		effectAddCoin.Stop();
		effectAddCoin.Play();
	}
	
	//pref
	
	public static  void setAchie(int id,int valueAchie)
	{
		PlayerPrefs.SetInt(INFO_ACHIEVE+id,valueAchie);
		PlayerPrefs.Save();
	}
	public static int getAchie(int id)
	{
		return PlayerPrefs.GetInt(INFO_ACHIEVE+id);
	}
	public static  void setReceive(int id,int valueAchie)
	{
		PlayerPrefs.SetInt(GET_ACHIEVE+id,valueAchie);
		PlayerPrefs.Save();
	}
	public static int isReceive(int id)
	{
		return PlayerPrefs.GetInt(GET_ACHIEVE+id);
	}

}
