/*
 * Sends a tapped shop button's product ID to the in-app purchase handler. When a purchase
 * succeeds, it adds the matching gold or gem amount to the saved totals and refreshes the
 * on-screen counters. Each touchBuy method passes one SKU constant to InAppPurchaseMain.Instance
 * and plays a click sound. succeededPurchase checks its ID against the same constants to choose
 * the reward. One instance is kept in a static field so other code can reach it through Instance.
 */
using UnityEngine;

public class ControlGem : MonoBehaviour
{
    public Notification notification;
    public tk2dTextMesh tmGold;
    public tk2dTextMesh tmGem;
    public GameObject buyFist;
    public GameObject blockTouch;
    static ControlGem instance = null;
    public static ControlGem Instance
    {
        get { return instance; }
    }
    private void Awake()
    {
        // The first instance to wake stays registered, and any later copy destroys its own
        // GameObject, so Instance keeps pointing at the first one.
        if (instance != null)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        blockTouch.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// succeededPurchase compares against these with exact string equality, so IDs must match
    /// character for character, including SKU_6's different word order.
    /// </summary>
    public const string SKU_1 = "robot.buy1.v2";
    public const string SKU_2 = "robot.buy2.v2";
    public const string SKU_3 = "robot.buy3.v2";
    public const string SKU_4 = "robot.buy4.v2";
    public const string SKU_5 = "robot.buy5.v2";
    public const string SKU_6 = "buy.robot6.v2";
    public const string SKU_7 = "robot.buy7.v2";
    /// <summary>
    /// Starts the purchase request before the click sound, and both calls need their singletons to
    /// exist already.
    /// </summary>
    private void touchBuy1()
	{
		InAppPurchaseMain.Instance.BuyItemInApp(SKU_1);
        SoundManager.Instance.btnClickTouch();
	}
	private void touchBuy2()
	{
		InAppPurchaseMain.Instance.BuyItemInApp(SKU_2);
        SoundManager.Instance.btnClickTouch();
	}
	private void touchBuy3()
	{
		InAppPurchaseMain.Instance.BuyItemInApp(SKU_3);
        SoundManager.Instance.btnClickTouch();
	}
	private void touchBuy4()
	{
		InAppPurchaseMain.Instance.BuyItemInApp(SKU_4);
        SoundManager.Instance.btnClickTouch();
	}
	private void touchBuy5()
	{
		InAppPurchaseMain.Instance.BuyItemInApp(SKU_5);
        SoundManager.Instance.btnClickTouch();
	}
	private void touchBuy6()
	{
		InAppPurchaseMain.Instance.BuyItemInApp(SKU_6);
        SoundManager.Instance.btnClickTouch();
	}
	private void touchBuy7()
	{
		InAppPurchaseMain.Instance.BuyItemInApp(SKU_7);
        SoundManager.Instance.btnClickTouch();
	}

    public void succeededPurchase(string idPurchase)
    {
        Debug.Log("kid consumePurchaseSucceededEvent: " + idPurchase);
        // Each branch saves the new total through GameSetting, then reads it back for the label
        // and sets curMoney on both counters' EffectGold. For example, 5000 gold plus SKU_1 saves
        // and shows 25000. A null idPurchase throws here, and an unmatched ID changes nothing.
        if (idPurchase.Equals(SKU_1))
        {
            GameSetting.setGold(GameSetting.getGold() + 20000);
            tmGold.text = "" + GameSetting.getGold();
            tmGold.GetComponent<EffectGold>().curMoney = GameSetting.getGold();
            tmGem.GetComponent<EffectGold>().curMoney = GameSetting.getGem();
        }
        else if (idPurchase.Equals(SKU_2))
        {
            GameSetting.setGem(GameSetting.getGem() + 100);
            tmGem.text = "" + GameSetting.getGem();
            tmGold.GetComponent<EffectGold>().curMoney = GameSetting.getGold();
            tmGem.GetComponent<EffectGold>().curMoney = GameSetting.getGem();
        }
        else if (idPurchase.Equals(SKU_3))
        {
            GameSetting.setGold(GameSetting.getGold() + 80000);
            tmGold.text = "" + GameSetting.getGold();
            tmGold.GetComponent<EffectGold>().curMoney = GameSetting.getGold();
            tmGem.GetComponent<EffectGold>().curMoney = GameSetting.getGem();
        }
        else if (idPurchase.Equals(SKU_4))
        {
            GameSetting.setGem(GameSetting.getGem() + 280);
            tmGem.text = "" + GameSetting.getGem();
            tmGold.GetComponent<EffectGold>().curMoney = GameSetting.getGold();
            tmGem.GetComponent<EffectGold>().curMoney = GameSetting.getGem();
        }
        else if (idPurchase.Equals(SKU_5))
        {
            GameSetting.setGold(GameSetting.getGold() + 200000);
            tmGold.text = "" + GameSetting.getGold();
            tmGold.GetComponent<EffectGold>().curMoney = GameSetting.getGold();
            tmGem.GetComponent<EffectGold>().curMoney = GameSetting.getGem();
        }
        else if (idPurchase.Equals(SKU_6))
        {
            GameSetting.setGem(GameSetting.getGem() + 600);
            tmGem.text = "" + GameSetting.getGem();
            tmGold.GetComponent<EffectGold>().curMoney = GameSetting.getGold();
            tmGem.GetComponent<EffectGold>().curMoney = GameSetting.getGem();
        }
        else if (idPurchase.Equals(SKU_7))
        {
            // SKU_7 grants both currencies, the same amounts as SKU_1 and SKU_2 combined, so both
            // labels are refreshed.
            GameSetting.setGold(GameSetting.getGold() + 20000);
            GameSetting.setGem(GameSetting.getGem() + 100);
            tmGold.text = "" + GameSetting.getGold();
            tmGem.text = "" + GameSetting.getGem();
            tmGold.GetComponent<EffectGold>().curMoney = GameSetting.getGold();
            tmGem.GetComponent<EffectGold>().curMoney = GameSetting.getGem();
        }
        // This runs after the chain for every non-null ID, so "Successful" is shown even when no
        // SKU matched.
        notification.setTextNotification("Successful", true);
    }
}
