/*
 * Store scenarios: upgrading a power-up, buying a vehicle and survival mode, too few fuel cells,
 * scrolling rows and in-app fuel-cell packs. Each test opens the store with OpenStore and a chosen
 * fuel-cell total, then checks what the purchase did to TotalBottles and the bought or level
 * prefs. In-app packs are paid for only while InAppStore.Paid is true.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    void OpenStore(int fuelCells)
    {
        // Fuel cells are kept under the TotalBottles pref, and it must be set before the menu
        // starts.
        PlayerPrefs.SetInt("TotalBottles", fuelCells);
        Start();
        Run("click upgrade", "wait 0.1");
    }

    [Fact]
    public void UpgradingAPowerUpSpendsFuelCellsUpToLevelFive()
    {
        OpenStore(100000);
        // The first Buy upgrades the Golden Staff for 1000 and stores the next price, 3000. Its
        // duration grows by DurationTimePerLevel.
        Run("click Buy");
        Assert.Equal(99000, PlayerPrefs.GetInt("TotalBottles"));
        Assert.Equal(1, PlayerPrefs.GetInt("GoldenStaffLevel"));
        Assert.Equal(3000, PlayerPrefs.GetInt("GoldenStaffBottlesCount"));
        Assert.Equal(PowerUp.BaseDurationTime + PowerUp.DurationTimePerLevel, PowerUp.GetPowerUpDurationTime(PowerUp.PowerUpType.GoldenStaff));
        Run("click Buy", "click Buy", "click Buy", "click Buy");
        // Five levels cost 1000+3000+8000+10000+15000 = 37000, leaving 63000, and level five marks
        // the item bought.
        Assert.Equal(100000 - 1000 - 3000 - 8000 - 10000 - 15000, PlayerPrefs.GetInt("TotalBottles"));
        Assert.Equal(1, PlayerPrefs.GetInt("GoldenStaffIsBought"));
        Assert.Contains("Achievement reported: in.ellavel.gangnamrun.fullyupgrademagnet", Log);
        Run("wait 0.1");
        Assert.True(Shown("Bought"));
    }

    [Fact]
    public void BuyingALifePackSelectsItAndATapSelectsABoughtOne()
    {
        OpenStore(55000);
        Run("swipe up");
        // This keeps the fifth Buy button's rectangle from the scrolled list, so it can be tapped
        // once the hoverboard is owned.
        var buy = GUI.drawn.Where(c => c.text == "Buy").ElementAt(4).rect;
        Run("click Buy 5");
        // The hoverboard costs 25000, taking 55000 down to 30000, and it is selected straight
        // away.
        Assert.Equal(30000, PlayerPrefs.GetInt("TotalBottles"));
        Assert.Equal(1, PlayerPrefs.GetInt("HoverBoardIsBought"));
        Assert.Equal(PersonController.PlayerVehicle.HoverBoard, PersonController.Vehicle);
        Assert.Contains("Achievement reported: in.ellavel.gangnamrun.unlockhoverboard", Log);
        Run("wait 0.1", "tap " + (buy.x + buy.width / 2) + " " + (buy.y + buy.height / 2));
        // Tapping the same place again must not charge a second time.
        Assert.Equal(30000, PlayerPrefs.GetInt("TotalBottles"));
        Run("click icon-dragon");
        Assert.Equal(PersonController.PlayerVehicle.TheFatDragon, PersonController.Vehicle);
    }

    [Fact]
    public void SurvivalModeCanBeBought()
    {
        OpenStore(50000);
        // Three swipes up reach the survival row, which costs exactly 50000.
        Run("swipe up", "swipe up", "swipe up", "click Buy 8");
        Assert.Equal(1, PlayerPrefs.GetInt("SurvivalModeIsBought"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalBottles"));
    }

    [Fact]
    public void TooFewFuelCellsShowsTheDialogAndTakesNothing()
    {
        OpenStore(999);
        Run("click Buy", "wait 0.1");
        Assert.True(Shown("Sorry, you have too few fuel cells to purchase the item."));
        // 999 is one short of the first 1000 price, so the dialog opens and no level or cells
        // change.
        Assert.Equal(999, PlayerPrefs.GetInt("TotalBottles"));
        Assert.Equal(0, PlayerPrefs.GetInt("GoldenStaffLevel"));
        Run("click OK", "wait 0.1");
        Assert.False(Shown("Sorry, you have too few fuel cells to purchase the item."));
    }

    [Fact]
    public void RowsScrollWithASwipe()
    {
        OpenStore(0);
        var before = Control("icon-golden-staff").rect.y;
        Run("swipe up");
        // A single swipe up moves every row up by 120 pixels.
        Assert.Equal(before - 120, Control("icon-golden-staff").rect.y);
    }

    [Fact]
    public void TheBannerBuysTheSmallestPackOnlyWhenPaid()
    {
        OpenStore(0);
        Run("click banner");
        // The banner asks for the 7500 pack. Unpaid, it only logs, and once Paid is set the same
        // click adds 7500.
        Assert.Contains("In-app store: com.mazerunner.7500 not paid", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalBottles"));
        InAppStore.Paid = true;
        Run("wait 0.1", "click banner");
        Assert.Equal(7500, PlayerPrefs.GetInt("TotalBottles"));
    }

    [Fact]
    public void FuelCellPacksOpenFromTheStoreAndBuyTheTappedPack()
    {
        OpenStore(0);
        Run("click Get fuel cells", "wait 0.1");
        Assert.Equal(SelectModeSceneController.UIType.BottlesMenu, SelectModeSceneController.Instance.CurrentType);
        foreach (var pack in new[] { "7500", "45000", "180000", "500000", "1200000" })
        {
            Assert.True(Shown("Get " + pack + " fuel cells"), pack);
        }
        Run("click Get 45000 fuel cells");
        // The first click is unpaid and adds nothing. After Paid is set, the tapped pack adds
        // exactly 45000.
        Assert.Equal(0, PlayerPrefs.GetInt("TotalBottles"));
        InAppStore.Paid = true;
        Run("click Get 45000 fuel cells");
        Assert.Equal(45000, PlayerPrefs.GetInt("TotalBottles"));
        Run("click Back", "wait 0.1");
        Assert.Equal(SelectModeSceneController.UIType.StoreMenu, SelectModeSceneController.Instance.CurrentType);
    }
}
