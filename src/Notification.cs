/*
 * Shop popup whose yes button switches the shop to the gem tab through ShopScene.selectBuyGem and
 * whose no button just closes it.
 */
using UnityEngine;

public class Notification : MonoBehaviour {
	public ShopScene shopScene;
	public tk2dTextMesh txtNotification;
	public GameObject buttonYes;
	public GameObject buttonNo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void clickNo()
	{
		gameObject.SetActive(false);
		// Buttons are restored on close, so the next popup shows them again.
		setActiveButton();
	}
	void clickYes()
	{
		shopScene.selectBuyGem();
		gameObject.SetActive(false);
	}
	public void setTextNotification(string text,bool isShow)
	{
		txtNotification.text = text;
		// With isShow true the popup is message-only, with both buttons hidden.
		if(isShow)
		{
			buttonNo.SetActive(false);
			buttonYes.SetActive(false);
		}
		else
		{
			buttonNo.SetActive(true);
			buttonYes.SetActive(true);
		}
	}
	public void setActiveButton()
	{
		buttonNo.SetActive(true);
		buttonYes.SetActive(true);
	}
}
