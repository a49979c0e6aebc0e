/*
 * Flies the craft by tilting the phone and checks what it meets: steering around the tunnel axis,
 * stars above the tunnel, a crystal, balls and their camera effects, obstacle crashes with the
 * paid continue offer, the first skill, the bonus level, a pickup and the blast ball. Each test
 * starts a fresh game, sets tilt and waits with typed steps, then reads objects by name or scene
 * path.
 */
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;
using VelnoLia.TunnelRush;
using Xunit;

public class FlightTests
{
    /// <summary>
    /// Looked up by name on each read, so it gives the craft of the game now running.
    /// </summary>
    static Transform Craft { get { return GameObject.Find("PlayerControl").transform; } }
    static int Stars { get { return GameObject.Find("StarMaker").transform.childCount; } }

    [Fact]
    public void TiltTurnsTheCraftAroundTheAxis_TheOtherWayOutsideTheTunnel()
    {
        Game.Start();
        // Half tilt for half a second moves the craft right past x = 0.5 while it stays on a
        // circle of radius 8 about the z axis, to three decimals.
        Game.Type("tilt 0.5\nwait 0.5");
        float x = Craft.position.x;
        Assert.True(x > 0.5f, "turned right: " + x);
        Assert.Equal(8f, new Vector3(Craft.position.x, Craft.position.y, 0).magnitude, 3);
        // Outside the tunnel the same tilt turns the craft back, so x falls.
        Craft.GetComponent<PlayerControl>().InsideTunnel = false;
        Game.Type("wait 0.25");
        Assert.True(Craft.position.x < x, "turned back: " + Craft.position.x);
    }

    [Fact]
    public void StarsComeOnlyAboveTheTunnelWhilePlaying_AndEachLivesTwoSeconds()
    {
        Game.Start();
        Game.Type("wait 1");
        Assert.Equal(0, Stars);
        // At y = 12 the craft is above the tunnel; no star comes within 0.3 s, then one to six
        // appear by 0.45 s.
        Craft.localPosition = new Vector3(0, 12, 0);
        Game.Type("wait 0.3");
        Assert.Equal(0, Stars);
        Game.Type("wait 0.15");
        Assert.InRange(Stars, 1, 6);
        // While paused no new star comes: the count holds for a second, the stars drift to
        // negative z, and a second later all are gone.
        GameManager.CurrentState = GameManager.GameState.Paused;
        int burst = Stars;
        Game.Type("wait 1");
        Assert.Equal(burst, Stars);
        Assert.True(GameObject.Find("StarMaker").transform.GetChild(0).localPosition.z < 0);
        Game.Type("wait 1");
        Assert.Equal(0, Stars);
    }

    [Fact]
    public void FlyingIntoCrystalAddsOne_IntoBallStartsItsEffectUntilItsTimeEnds()
    {
        Game.Start("{\"crystal\": 3}");
        // Full tilt for 1.6 s reaches the crystal: 3 crystals become 4.
        Game.Type("tilt 1\nwait 1.6");
        Assert.Equal(4, Game.Crystal);
        Assert.Null(GameObject.Find("LevelManager/Crystal"));

        Game.Type("wait 1.5\ntilt 0");
        Assert.Null(GameObject.Find("LevelManager/Ball"));
        Assert.True(BagView.instance.runningFlag);
        Assert.True(Craft.GetComponent<PlayerControl>().acBallUsingFlag);
        Assert.Equal(LanguageManager.Launch + " " + LanguageManager.ball_roles[0] + " !", Game.Text("Canvas/InfoPopup/Text"));
        RadialBlurEffect blur = Game.Get<RadialBlurEffect>("Main Camera");
        // At five seconds the blur has eased up to 0.03; the ball's time ends within 6 s more, and
        // a second after that the blur is 0 again.
        Game.Type("wait 5");
        Assert.Equal(0.03f, blur.blurFactor);
        Assert.False(LineColorView.instance.beginMoHuFlag);

        Game.Type("wait 6");
        Assert.False(BagView.instance.runningFlag);
        Assert.False(Craft.GetComponent<PlayerControl>().acBallUsingFlag);
        Game.Type("wait 1");
        Assert.Equal(0f, blur.blurFactor);
    }

    [Fact]
    public void ObstacleCrashes_ContinueOfferIsNotPaid_AndTheCraftStaysCrashed()
    {
        Game.Start();
        // The ball lies on the full-tilt path before the obstacle, so removing it at once lets the
        // craft crash; the crash counter then reads 1.
        Object.DestroyImmediate(GameObject.Find("LevelManager/Ball"));
        Game.Type("tilt 1\nwait 5");
        Assert.Equal(GameManager.GameState.Paused, GameManager.CurrentState);
        Assert.Equal(0f, Craft.GetComponent<PlayerControl>().Speed);
        Assert.Equal(1f, PlayerPrefs.GetFloat(Constants.achievement_task_store_data[1]));
        Assert.Equal(1f, Game.Alpha("OnGameBoughtView"));
        Assert.StartsWith(string.Format(LanguageManager.ongame_bought_tip, Constants.product_android_prices[13]), Game.Text("Canvas/OnGameBoughtView/des"));

        // With no payment answer from the phone the purchase fails and play stays paused; after
        // AnswerPaid(true) the same tap resumes play with the offered ball.
        Game.Type("tap OnGameBoughtView BuyBall\nwait 0.5");
        Assert.Equal(LanguageManager.pay_failed, Game.Text("Canvas/InfoPopup/Text"));
        Assert.Equal(GameManager.GameState.Paused, GameManager.CurrentState);
        Assert.Equal(0f, Craft.GetComponent<PlayerControl>().Speed);

        Phone.AnswerPaid(true);
        // Read before the tap, while the offer is still shown; it must name the ball that is then
        // put to use.
        string offered = Game.Text("Canvas/OnGameBoughtView/des");
        Game.Type("tap OnGameBoughtView BuyBall\nwait 0.5");
        Assert.Equal(GameManager.GameState.Playing, GameManager.CurrentState);
        Assert.True(Craft.GetComponent<PlayerControl>().Speed > 0);
        Assert.Equal(0f, Game.Alpha("OnGameBoughtView"));
        Assert.True(BagView.instance.runningFlag);
        Assert.EndsWith(LanguageManager.ball_names[LineColorView.instance.curindex], offered);
    }

    [Fact]
    public void SlowAndInvincibleBallsEaseSaturationAndBrightnessAndBack()
    {
        Game.Start();
        BrightnessSaturationAndContrast camera = Game.Get<BrightnessSaturationAndContrast>("Main Camera");
        // Effect 2 eases saturation to 0.4 and back to 1; effect 3 eases brightness to 3 and back
        // to 1.
        LineColorView.instance.beginUsingEffect(2);
        Game.Type("wait 3");
        Assert.Equal(0.4f, camera.saturation);
        Assert.False(LineColorView.instance.beginJianSuFlag);
        Game.Type("wait 10");
        Assert.Equal(1f, camera.saturation);
        LineColorView.instance.beginUsingEffect(3);
        Game.Type("wait 5");
        Assert.Equal(3f, camera.brightness);
        Game.Type("wait 10");
        Assert.Equal(1f, camera.brightness);
    }

    [Fact]
    public void FirstSkillTakesTheCrash_OnlyOnce()
    {
        Game.Start();
        Object.DestroyImmediate(GameObject.Find("LevelManager/Ball"));
        // The skill takes the first crash and switches off; the second crash pauses play and the
        // counter reads 2, so the crash the skill took still counts.
        SkillView.instance.Skill0Active = true;
        Game.Type("tilt 1\nwait 4.6");
        Assert.Equal(LanguageManager.Trigger + " " + LanguageManager.skill_names[0], Game.Text("Canvas/InfoPopup/Text"));
        Assert.False(SkillView.instance.Skill0Active);
        Assert.Equal(GameManager.GameState.Playing, GameManager.CurrentState);
        Game.Type("tilt 0\nwait 2.5\ntilt 0.1\nwait 1");
        Assert.Equal(GameManager.GameState.Paused, GameManager.CurrentState);
        Assert.Equal(2f, PlayerPrefs.GetFloat(Constants.achievement_task_store_data[1]));
    }

    [Fact]
    public void InTheBonusLevelAnObstacleCostsBonusTimeOnce()
    {
        Game.Start();
        Object.DestroyImmediate(GameObject.Find("LevelManager/Ball"));
        GameManager manager = Game.Get<GameManager>("GameManager");
        manager.FlagInsCrystal = true;
        // A crash in the bonus level costs 2.5 s once, 30 to 27.5, and play goes on.
        manager.TimerForBonusLevel = 30f;
        Game.Type("tilt 1\nwait 5");
        Assert.Equal(27.5f, manager.TimerForBonusLevel);
        Assert.Equal(1f, PlayerPrefs.GetFloat(Constants.achievement_task_store_data[1]));
        Assert.Equal(GameManager.GameState.Playing, GameManager.CurrentState);
    }

    [Fact]
    public void FlyingLeftCollectsTheInteractablePickup()
    {
        Game.Start();
        Game.Type("tilt -1\nwait 1.6");
        Assert.Null(GameObject.Find("LevelManager/Pickup"));
        Assert.Equal(GameManager.GameState.Playing, GameManager.CurrentState);
    }

    [Fact]
    public void BlastBallClearsTheObstacles_SoTheCraftFliesOn()
    {
        Game.Start();
        Object.DestroyImmediate(GameObject.Find("LevelManager/Ball"));
        // The flag is set by hand alongside effect 1; the obstacle is cleared, and by five seconds
        // the flag is off again.
        BagView.instance.runningFlag = true;
        LineColorView.instance.beginUsingEffect(1);
        Game.Type("tilt 1\nwait 5");
        Assert.Null(GameObject.Find("LevelManager/Obstacle"));
        Assert.Equal(GameManager.GameState.Playing, GameManager.CurrentState);
        Assert.False(BagView.instance.runningFlag);
    }
}
