/*
 * Each test opens the shop through OpenShop with a chosen amount of gold and gems, taps tabs and
 * buttons, and reads the results back from saved settings. Hero equip states, as the asserts show
 * them, are 1 for equipped, 2 for owned and 3 for not bought. Buying a hero moves it from 3 to 2,
 * and equipping moves it to 1 while the hero equipped before drops to 2. Tutorial steps advance
 * only through the tapped actions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Heroes, upgrades, items, vehicles, gems and the shop's tabs and tutorial.
public class ShopTests
{
    /// <summary>
    /// Starts from a fresh state with first-launch settings, sets exact money, and sets the
    /// tutorial to -1 before loading ShopScene.
    /// </summary>
    static void OpenShop(int gold, int gems)
    {
        Play.Fresh();
        new MySettings().Start();
        GameSetting.setGold(gold);
        GameSetting.setGem(gems);
        Tutorial.setTutorial(-1);
        Engine.LoadScene("ShopScene");
        Play.Do("wait 0.1");
    }

    /// <summary>
    /// Reads the text of a button's child named label, which shows Equip or Upgrade.
    /// </summary>
    static string Label(string button) { return Play.Child(button, "label").GetComponent<tk2dTextMesh>().text; }

    /// <summary>Turns the carousel with a tap on a hero until its equip button is shown.</summary>
    static void ShowHero(string touchHero, int taps = 1)
    {
        // Each tap turns the carousel one step, and half a second lets it settle.
        for (int i = 0; i < taps; i++) { Play.Do("tap ControlHero " + touchHero); Play.Do("wait 0.5"); }
    }

    [Fact]
    public void BuyingAndEquippingAHero()
    {
        // 50000 gold is exactly hero 2's price, so buying it leaves 0.
        OpenShop(50000, 0);
        // Before the carousel turns, hero 2's equip button is hidden and the tap is refused.
        Assert.Contains("is not shown", Play.Do("tap ControlHero/btnEquip2 touchBtnEquip2"));
        ShowHero("touchHero2");
        Play.Do("tap ControlHero/btnEquip2 touchBtnEquip2");
        Assert.Equal(0, GameSetting.getGold());
        Assert.Equal(2, ControlHero.getEquipState(2));
        Play.Do("tap ControlHero/btnEquip2 touchBtnEquip2");
        // Hero 2 is now equipped (1), hero 1 is only owned (2), and heroes 3 and 4 are not bought
        // (3).
        Assert.Equal(new[] { 2, 1, 3, 3 }, new[] { 1, 2, 3, 4 }.Select(ControlHero.getEquipState));
        Assert.Equal("Upgrade", Label("btnEquip2"));
        ShowHero("touchHero1");
        Play.Do("tap ControlHero/btnEquip1 touchBtnEquip1");
        Assert.Equal(new[] { 1, 2, 3, 3 }, new[] { 1, 2, 3, 4 }.Select(ControlHero.getEquipState));
        Assert.False(Engine.Find("Notification").activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void TooLittleMoneyOpensTheNotification()
    {
        // 49999 is one short of the price, so hero 2 stays unbought and the notification opens.
        OpenShop(49999, 0);
        ShowHero("touchHero2");
        Play.Do("tap ControlHero/btnEquip2 touchBtnEquip2");
        Assert.Equal(3, ControlHero.getEquipState(2));
        Assert.Contains("txtNotification: Not enough money. Buy more?", Play.Do("texts"));
        // Yes on the notification leads to the gem tab.
        Play.Do("tap Notification clickYes");
        Play.Do("wait 0.5");
        Assert.True(Engine.Find("ControlGem").activeSelf);
    }

    [Fact]
    public void BuyingTheThirdHeroRelabelsItsOwnButton()
    {
        // 499 gems pays exactly for hero 3, whose button is reached by two taps on hero 4.
        OpenShop(0, 499);
        ShowHero("touchHero4", 2);
        Play.Do("tap ControlHero/btnEquip3 touchBtnEquip3");
        Assert.Equal(0, GameSetting.getGem());
        // The same button reads Equip after buying and Upgrade once equipped.
        Assert.Equal("Equip", Label("btnEquip3"));
        Play.Do("tap ControlHero/btnEquip3 touchBtnEquip3");
        Assert.Equal("Upgrade", Label("btnEquip3"));
        Assert.Equal(1, ControlHero.getEquipState(3));
        Assert.Equal(2, ControlHero.getEquipState(1));
    }

    [Fact]
    public void UpgradesSpendRaiseStatsAndTurnProAtLevelFive()
    {
        // Five upgrades of item 1 on hero 1 use all 30000 gold.
        OpenShop(30000, 0);
        Play.Do("tap ShopScene selectUpgrade");
        Play.Do("wait 0.5");
        for (int i = 0; i < 5; i++)
        {
            Play.Do("tap ControlUpgrade btnUpgrade");
            Play.Do("wait 0.5");
        }
        Assert.Equal(5, ControlUpgrade.getUpgradeItem(1, 1));
        Assert.Equal(0, GameSetting.getGold());
        // Head levels 1 to 5 add 2 damage, 2 health and 2 speed.
        Assert.Equal(new[] { 2, 2, 2 }, new[] { 0, 1, 2 }.Select(s => ControlUpgrade.getStat(s, 1)));
        // At level 5 the damage from upgrades comes to 24.
        Assert.Equal(24f, ControlUpgrade.getDameUpgrade());
        SkeletonAnimation hero = Play.Find<SkeletonAnimation>("hero1");
        // The head slot shows head2 at level 5, while the body stays body1.
        Assert.Equal("head2", hero.skeleton.slots[0].Attachment.Name);
        Assert.Equal("body1", hero.skeleton.slots[1].Attachment.Name);
        // A sixth tap with no gold opens the notification and the level stays at 5.
        Play.Do("tap ControlUpgrade btnUpgrade");
        Assert.Contains("txtNotification: Not enough money. Buy more?", Play.Do("texts"));
        Assert.Equal(5, ControlUpgrade.getUpgradeItem(1, 1));
    }

    [Fact]
    public void BuyingAnItemFillsAFreeSlot()
    {
        // Item 3 cannot be bought with these funds: gold stays 2000 and its count stays 0.
        OpenShop(2000, 10);
        Play.Do("tap ShopScene selectItem");
        Play.Do("wait 0.5");
        Play.Do("tap ControlItem btnItem3");
        Play.Do("tap ControlItem btnBuyTouch");
        Assert.Equal((2000, 0), (GameSetting.getGold(), ControlItem.getHaveItem(3)));
        // An item the player does not have can't be equipped: its button is hidden.
        Assert.Contains("ControlItem/btnEquip is not shown", Play.Do("tap ControlItem/btnEquip btnEquipTouch"));
        // Tapping ControlItem itself reaches btnEquipTouch through the hidden button, yet slot 1
        // stays empty.
        Assert.Contains("btnEquipTouch is sent by ControlItem/btnEquip", Play.Do("tap ControlItem btnEquipTouch"));
        Assert.Equal(0, ControlCreate.idItem1);
        Play.Do("tap ControlItem btnItem2");
        // Item 2 costs all 10 gems and goes straight into free slot 1.
        Play.Do("tap ControlItem btnBuyTouch");
        Assert.Equal(1, ControlItem.getHaveItem(2));
        Assert.Equal(0, GameSetting.getGem());
        Assert.Equal(2, ControlCreate.idItem1);
        Assert.Contains("ControlItem/count1: x1", Play.Do("texts"));
        // btnSlot1 empties the slot, and equip puts item 2 back.
        Play.Do("tap ControlItem btnSlot1");
        Assert.Equal(0, ControlCreate.idItem1);
        Play.Do("tap ControlItem/btnEquip btnEquipTouch");
        Assert.Equal(2, ControlCreate.idItem1);
        // Another visit keeps the items bought before.
        ControlItem.setHaveItem(1, 3);
        Engine.LoadScene("ShopScene");
        Play.Do("tap ShopScene selectItem");
        Play.Do("wait 0.5");
        Assert.Equal(3, ControlItem.getHaveItem(1));
    }

    [Fact]
    public void BuyingAndEquippingAVehicle()
    {
        // 10000 gold buys vehicle 3 exactly. Its equip button is hidden until it is bought.
        OpenShop(10000, 0);
        Play.Do("tap ShopScene selectVehicles");
        Play.Do("wait 0.5");
        Play.Do("tap ControlVehicles touchBtnItem3");
        Assert.Contains("is not shown", Play.Do("tap ControlVehicles/btnEquip touchBtnEquip"));
        Play.Do("tap ControlVehicles touchBtnBuy");
        Assert.Equal(1, ControlVehicles.getNumVer(3));
        Assert.Equal(0, GameSetting.getGold());
        Play.Do("tap ControlVehicles/btnEquip touchBtnEquip");
        Assert.Equal(3, ControlVehicles.getEquipState());
        // Equipped, vehicle 3 gives 54 damage.
        Assert.Equal(54, ControlVehicles.getDameVehicles());
        // A second buy with no gold left keeps the count at 1.
        Play.Do("tap ControlVehicles touchBtnBuy");
        Assert.Equal(1, ControlVehicles.getNumVer(3));
    }

    /// <summary>
    /// Reports every purchase as succeeded at once, so the credit path runs without a real store.
    /// </summary>
    class PaidStore : InAppPurchaseMain
    {
        public override void BuyItemInApp(string sku) { ControlGem.Instance.succeededPurchase(sku); }
    }

    [Fact]
    public void GemPacksAreCreditedOnlyWhenTheStorePays()
    {
        OpenShop(0, 0);
        Play.Do("tap ShopScene selectBuyGem");
        Play.Do("wait 0.5");
        Play.Do("tap ControlGem touchBuy2");
        // Taps carry only whole numbers, so succeededPurchase cannot be reached with a product
        // string this way.
        Assert.Contains("a tap carries a whole number", Play.Do("tap ControlGem succeededPurchase robot.buy7.v2"));
        Assert.Equal(0, GameSetting.getGem());
        // With the default store nothing is credited and the log records the purchase as not
        // bought.
        Assert.Contains(Play.Log, l => l.StartsWith("Store: robot.buy2.v2 not bought"));
        InAppPurchaseMain.Instance = new PaidStore();
        Play.Do("tap ControlGem touchBuy7");
        // Pack 7 credits 20000 gold and 100 gems and shows Successful.
        Assert.Equal((20000, 100), (GameSetting.getGold(), GameSetting.getGem()));
        Assert.Contains("txtGem: 100", Play.Do("texts"));
        Assert.Equal("Successful", Play.Child("Notification", "txtNotification").GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void ShopTutorialLeadsFromTabsToUpgradeAndBack()
    {
        // Reloading with tutorial step 1 starts the shop tutorial over the already-opened shop.
        OpenShop(30000, 0);
        Tutorial.setTutorial(1);
        Engine.LoadScene("ShopScene");
        Play.Do("tap ShopScene selectItem");
        Play.Do("wait 0.5");
        // The item tab moves the tutorial to step 2 and shows ControlItem in place of ControlHero.
        Assert.Equal(2, Tutorial.getTutorial());
        Assert.True(Engine.Find("ControlItem").activeSelf);
        Assert.False(Engine.Find("ControlHero").activeSelf);
        Play.Do("tap ShopScene selectUpgrade");
        Play.Do("wait 0.5");
        // Five upgrades move it to step 3, changeTut to step 4, and btnReturnTut to step 5 with a
        // return to SelectMap.
        for (int i = 0; i < 5; i++) { Play.Do("tap ControlUpgrade btnUpgrade"); Play.Do("wait 0.5"); }
        Assert.Equal(3, Tutorial.getTutorial());
        Play.Do("tap Tutorial changeTut");
        Assert.Equal(4, Tutorial.getTutorial());
        Play.Do("tap ShopScene btnReturnTut");
        Assert.Equal(5, Tutorial.getTutorial());
        Assert.Equal("SelectMap", Engine.CurrentScene);
    }
}
