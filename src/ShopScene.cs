/*
 * Controls the shop screen. Awake loads the language file, and Start fills the gem and coin labels
 * and seeds their counters. Each select method ignores taps during a transition or on the open
 * tab, then runs changeShop, and some also refresh their tab. The transition moves the tutorial
 * from step 1 to step 2.
 */
using UnityEngine;
using System.Collections;

public class ShopScene : MonoBehaviour {
	/// <summary>
	/// True while a tab transition runs; the select methods ignore taps then.
	/// </summary>
	public bool enableTouch;
	public tk2dTextMesh txtGem;
	public tk2dTextMesh txtCoin;
	public Language defaultLanguage;
	/// <summary>
	/// Index of the open tab in groupShop and buttonShop; starts at 0.
	/// </summary>
	private int curShop;
	public GameObject[] groupShop;
	public GameObject[] buttonShop;
	// Use this for initialization
	void Start () {
		AnalyticsClient.Instance.setScreenHit("ShopScreen");
		txtGem.text = string.Empty+GameSetting.getGem();
		txtCoin.text = string.Empty+GameSetting.getGold();
		txtCoin.GetComponent<EffectGold>().curMoney  = GameSetting.getGold();
		txtGem.GetComponent<EffectGold>().curMoney  = GameSetting.getGem();
	}
	void Awake()
	{
		LanguageManager.LoadLanguageFile(defaultLanguage);
	}
	// Update is called once per frame
	void Update () {
	
	
	}
	IEnumerator changeShop(int nextShop)
	{
		enableTouch = true;

		// The old group shrinks over 0.2 s. The 0.3 s wait lets it finish before it is hidden and
		// its scale is restored for its next opening.
		iTween.ScaleTo(groupShop[curShop], iTween.Hash( "scale" , new Vector3 (0f, 0f, transform.localPosition.z) ,"time", 0.2f,"easetype","linear"));
		// The old tab button goes to y -0.28 with sprite 49, and the new one to -0.37 with sprite
		// 50.
		buttonShop[curShop].transform.localPosition = new Vector3(buttonShop[curShop].transform.localPosition.x,-0.28f,0);
		buttonShop[curShop].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(49);

		buttonShop[nextShop].transform.localPosition = new Vector3(buttonShop[nextShop].transform.localPosition.x,-0.37f,0);
		buttonShop[nextShop].transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite(50);
		yield return new WaitForSeconds(0.3f);
		groupShop[curShop].transform.localScale = new Vector3(1,1,1);
		groupShop[curShop].SetActive(false);
		groupShop[nextShop].SetActive(true);
		enableTouch=false;
		curShop = nextShop;
		// Step 1 means the tutorial is waiting for a tab change, so tut must be assigned here.
		if(Tutorial.getTutorial()==1)
		{
			Tutorial.setTutorial(2);
			tut.setTut();
		}
	}
	void hideAllGroup()
	{
	
	}
	void selectHero()
	{
		if(enableTouch==true)
			return;
		if(curShop==0)
			return;
		SoundManager.Instance.btnClickTouch();
		StopAllCoroutines();
		StartCoroutine(changeShop(0));
		groupShop[0].GetComponent<ControlHero>().checkChange();
	}
	void selectItem()
	{
		if(enableTouch==true)
			return;
		if(curShop==1)
			return;
		SoundManager.Instance.btnClickTouch();
		StopAllCoroutines();
		StartCoroutine(changeShop(1));
	}
	public void selectUpgrade()
	{
		if(enableTouch==true)
			return;
		if(curShop==2)
			return;
		SoundManager.Instance.btnClickTouch();
		StopAllCoroutines();
		StartCoroutine(changeShop(2));
		// These calls run at once, before the transition activates the upgrade group.
		groupShop[2].GetComponent<ControlUpgrade>().checkHero();
		groupShop[2].GetComponent<ControlUpgrade>().resetBar();
		groupShop[2].GetComponent<ControlUpgrade>().nextBar();
	}
	void selectVehicles()
	{
		if(enableTouch==true)
			return;
		if(curShop==3)
			return;
		SoundManager.Instance.btnClickTouch();
		StopAllCoroutines();
		StartCoroutine(changeShop(3));
	}
	public void selectBuyGem()
	{
		if(enableTouch==true)
			return;
		if(curShop==4)
			return;
		SoundManager.Instance.btnClickTouch();
		StopAllCoroutines();
		StartCoroutine(changeShop(4));
	}
	void btnReturn()
	{
		SoundManager.Instance.btnClickTouch();
		Application.LoadLevel("SelectMap"); 
	}
	public Tutorial tut;
	void btnReturnTut()
	{
		SoundManager.Instance.btnClickTouch();
		// Step 5 is the step whose layout shows map1.
		Tutorial.setTutorial(5);
		Application.LoadLevel("SelectMap");
	}
}
