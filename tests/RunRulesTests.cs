/*
 * Rules of a running game: lives and shields, alcohol in survival, how long power-ups last,
 * pooling of terrain parts, how obstacles are laid and shaped, input reading and visual scrolling.
 * Most tests start a run, use PlaceAhead to put a named item or obstacle on the person's stripe,
 * wait, and then read the person, the pool or the HUD.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunRulesTests : GameTest
{
    [Fact]
    public void AHitCostsALifeButNoneUnderAShield()
    {
        // The vehicle gives two lives, so the barrier costs one and is switched off without ending
        // the run. After the Claw, the shield shown as icon-lion makes the second barrier cost
        // nothing.
        PlayerPrefs.SetInt("PlayerVehicle", 1);
        StartRun();
        var barrier = PlaceAhead("Barrier", 5);
        Run("wait 0.5");
        Assert.Equal(1, Person.Lives);
        Assert.False(PersonController.stopped);
        Assert.False(barrier.gameObject.active);
        PlaceAhead("Claw", 3);
        barrier = PlaceAhead("Barrier", 8);
        Run("wait 0.5");
        Assert.Equal(1, Person.Lives);
        Assert.False(barrier.gameObject.active);
        Assert.True(Shown("icon-lion"));
    }

    [Fact]
    public void ABottleRefillsAlcoholInSurvivalAndNoAlcoholEndsTheRun()
    {
        PlayerPrefs.SetInt("SurvivalModeIsBought", 1);
        StartRun(survival: true);
        Run("wait 1");
        // One second of survival must drain the alcohol to between 90 and 99.
        Assert.InRange(Person.Alcohol, 90, 99);
        Assert.True(Shown("fuel-cell"));
        var bar = UIController.Instance.alcoholBar;
        // The bar's foreground scales with alcohol: at 95, a bar of width 200 gives 190, compared
        // to 2 decimals.
        Assert.Equal(bar.width * Person.Alcohol / 100, bar.foreground.transform.localScale.x, 2);
        PlaceAhead("Bottle", 2);
        Run("wait 0.1");
        Assert.InRange(Person.Alcohol, 99, 100);
        Assert.Equal(1, Stats.BottlesCount);
        // Consumption this high empties the alcohol within 0.2 s, which stops the run and counts a
        // game.
        Person.alcoholConsumption = 1000;
        Run("wait 0.2");
        Assert.True(PersonController.stopped);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGames"));
    }

    [Fact]
    public void APowerUpEndsAfterItsDuration()
    {
        StartRun();
        PlaceAhead("Portal", 3);
        // Emptying both prefab lists stops new obstacles being laid, and the road's obstacles are
        // pulled, so nothing can end the run during the power-up.
        HidrancesProperties.Instance.obstacles.Clear();
        ItemsProperties.Instance.obstacles.Clear();
        foreach (var laid in PlayerLoop.FindAll<Obstacle>().Where(o => o.IndexNumber >= 0))
        {
            ObjectsPool.Pull(laid.transform);
        }
        Run("wait 0.3");
        Assert.True(Person.IsWormHole && Person.IsFlyMode);
        // With no upgrade bought, the power-up lasts BaseDurationTime. After that its component is
        // gone and the wormhole, fly mode and alcohol bar are all off.
        Run("wait " + PowerUp.BaseDurationTime);
        Assert.False(PersonController.stopped);
        Assert.Null(Person.GetComponent<PowerUp>());
        Assert.False(Person.IsWormHole || Person.IsFlyMode);
        Assert.False(UIController.Instance.alcoholBar.foreground.enabled);
    }

    [Fact]
    public void PullingAPartPullsItsPushedChildren()
    {
        StartRun();
        var part = PlayerLoop.FindAll<TerrainPart>().Last().transform;
        var pushed = Enumerable.Range(0, part.childCount).Select(part.GetChild).ToList();
        Assert.NotEmpty(pushed);
        // Pulling a part must switch it off and move every child pushed onto it back under the
        // pool's root.
        ObjectsPool.Pull(part);
        Assert.Equal(0, part.childCount);
        Assert.False(part.gameObject.active);
        Assert.All(pushed, child => Assert.False(child.gameObject.active));
        Assert.All(pushed, child => Assert.Equal(ObjectsPool.Instance.transform, child.parent));
    }

    [Fact]
    public void ObstaclesAreLaidAfterTheFreeStartSpacedByTheirLength()
    {
        StartRun();
        var laid = PlayerLoop.FindAll<Obstacle>().Where(o => o.IndexNumber >= 0).OrderBy(o => o.transform.position.z).ToList();
        // The first laid obstacle must lie beyond freeDistance. Each following one keeps at least
        // the previous one's length, less 0.01 for float error, and sits at Stripe times
        // stripeWidth.
        Assert.True(laid.First().transform.position.z >= ObstaclesController.Instance.freeDistance);
        for (var i = 1; i < laid.Count; i++)
        {
            Assert.True(laid[i].transform.position.z - laid[i - 1].transform.position.z >= laid[i - 1].lenght - 0.01f);
            Assert.Equal(laid[i].Stripe * Person.stripeWidth, laid[i].transform.localPosition.x);
        }
        // An obstacle one stripe wide may not list its own stripe as free.
        Assert.All(laid.Where(o => o.Width == Obstacle.ObstacleWidth.OneStripe), o => Assert.DoesNotContain((int)o.Stripe, o.FreeStripes));
    }

    [Fact]
    public void AnArcHidesTheBoxOverItsFreeStripe()
    {
        StartRun();
        var arc = PlaceAhead("Arc", 40).GetComponent<Obstacle>();
        arc.FreeStripes = new List<int> { 1 };
        // Setting stripe 1 free and then re-initialising must hide box3 and plane03 but keep box2.
        arc.InitObstacle(null);
        var holder = arc.transform.FindChild("ModelHolder");
        Assert.False(holder.FindChild("box3").gameObject.active);
        Assert.False(holder.FindChild("plane03").gameObject.active);
        Assert.True(holder.FindChild("box2").gameObject.active);
    }

    [Fact]
    public void InputReadsSwipesAxesAndTilt()
    {
        Start();
        var input = InputController.Instance;
        Run("swipe up");
        // A swipe up must register as SwipeUp and not as SwipeDown.
        Assert.True(input.IsInput(InputController.InputType.SwipeUp, 1));
        Assert.False(input.IsInput(InputController.InputType.SwipeDown, 1));
        Input.acceleration = new Vector3(0, -0.2f, 0);
        Run("wait 0.5");
        // An acceleration of -0.2 on y must give a tilt of about 0.6 after half a second.
        Assert.InRange(input.CurrentTilt, 0.59f, 0.61f);
        // On the editor platform the Horizontal axis is read, and a value of -1 counts as a swipe
        // left.
        Application.platform = RuntimePlatform.WindowsEditor;
        Input.axes["Horizontal"] = -1;
        Host.Frames(1);
        Assert.True(input.IsInput(InputController.InputType.SwipeLeft));
    }

    [Fact]
    public void GrassScrollsWithTheRunAndBottlesFaceTheCamera()
    {
        StartRun();
        var bottle = PlaceAhead("Bottle", 15);
        Run("wait 0.2");
        var grass = Person.GetComponent<GrassTerrainController>().grass;
        // The grass texture offset follows a tenth of the distance run. A quaternion y between 0.9
        // and 1.0 means the bottle is turned close to a half turn about the up axis.
        Assert.Equal(0.1f * Person.transform.position.z, grass.renderer.material.mainTextureOffset.y, 2);
        Assert.InRange(bottle.rotation.y, 0.9f, 1.0f);
    }
}
