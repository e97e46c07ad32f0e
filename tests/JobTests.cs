/*
 * Plays scene 0 from start to finish through Play, with one scenario per test. Each test launches
 * again from cleared prefs plus its own, then drives the game with text commands, single frames
 * and bridges of chosen lengths. It asserts on scene objects, GameManager statics, PlayerPrefs and
 * the console, where ad and OpenURL calls are logged. Play.Launch resets the language, the
 * localization singleton and any kept AdMob objects, so each test starts from the state its own
 * prefs give.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/JOBS.md, through scene 0 as the example builds it.
public class JobTests
{
    [Fact]
    public void Launch_ReadsTheSavedStateDropsAReviveScoreNoVideoRewardedAndWaits()
    {
        // An ordinary launch uses up the saved ReLifeScore: the key is deleted and the score stays
        // 0 instead of becoming 4.
        Play.Launch("en_US.UTF-8", "HighestScore=7", "CoinsNumber=2", "SoundOpen=0", "ReLifeScore=4");

        Assert.Equal(7, GameManager.highestScore);
        Assert.Equal(2, GameManager.coinsNumber);
        Assert.Equal(0, GameManager.score);
        Assert.False(PlayerPrefs.HasKey("ReLifeScore"));
        Assert.Equal("jump", Play.Source("Sound").clip.name);
        Assert.False(Play.Source("BGM").enabled);
        Assert.True(Play.Ui.startBtn.activeSelf);
        Assert.False(Play.Ui.ground.enabled);
        // There is no platform to aim at until start is run.
        Assert.Null(Program.NextPlatform());
    }

    [Fact]
    public void StartARun_SpawnsTheNextPlatformAndMovesTheCameraBetweenThem()
    {
        Play.Launch();
        Play.Run("start");

        Transform next = Program.NextPlatform();
        // Whatever gap was generated, it lies between 2 and 4 units, and Play.Bridge measures
        // every landing against it.
        Assert.InRange(Play.Gap, 2f, 4f);
        Assert.Equal(new Vector3(1, 2, 1), next.localScale);
        Assert.Contains(next.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture, Play.Ui.ground.textuers);
        Assert.False(Play.Ui.startBtn.activeSelf);
        // After 600 frames the camera has settled at half the next platform's x minus 5; a
        // platform at x=3 puts it at -3.5.
        for (int i = 0; i < 600; i++)
            Engine.Frame();
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal(next.position.x / 2 - 5, camera.x, 0.01f);
        Assert.Equal(10, camera.y, 0.01f);
    }

    [Fact]
    public void GrowAndDrop_GrowsWhileHeldThrowsAwayAShortPressAndDropsByItself()
    {
        Play.Launch();
        Play.Run("start");
        float gap = Play.Gap;

        Engine.mouseButton = true;
        // Five held frames grow the bridge to 0.25 units and play the grow clip.
        for (int i = 0; i < 5; i++)
            Engine.Frame();
        Assert.Equal(0.25f, GameObject.Find("Bridge(Clone)").transform.localScale.y, 0.001f);
        Assert.Equal("grow", Play.Source("Sound").clip.name);
        Assert.True(Play.Source("Sound").isPlaying);
        Engine.mouseButton = false;
        // Two frames after an early release, the short bridge is gone and clicks are accepted
        // again, so a short press does not count as a drop.
        Engine.Frame();
        Engine.Frame();
        Assert.True(GameManager.canClick);
        Assert.Null(GameObject.Find("Bridge(Clone)"));

        // Holding far longer than the gap needs stops the growth at gap + 2, within 0.06. The
        // bridge then drops by itself and, being too long, ends the run.
        Play.Run("hold 10");
        Assert.Equal(gap + 2, GameObject.Find("Bridge(Clone)").transform.localScale.y, 0.06f);
        Assert.True(Play.Ui.reStartBtn.activeSelf);
    }

    [Fact]
    public void Land_ScoresTheBridgeAndWalksThePlayerOntoTheNextPlatform()
    {
        Play.Launch();
        Play.Run("start");
        Transform next = Program.NextPlatform();

        // A bridge 0.1 short of the gap lands off centre and earns 1.
        Play.Bridge(Play.Gap - 0.1f);
        Assert.Equal("1", Program.Text("ScoreText"));
        Assert.Equal("+1", Program.Text("JumpScoreText"));
        Assert.Equal(next.position.x, Play.Ui.player.transform.position.x, 0.01f);
        Assert.Equal(next.position.z, Play.Ui.player.transform.position.z, 0.01f);
        // The player stops at the next platform's x and z facing +z. Only the platform left behind
        // has its Base disabled, and a new next platform is chosen.
        Assert.Equal(1, Play.Ui.player.transform.forward.z, 0.01f);
        Assert.True(next.GetComponent<Base>().enabled);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Base>(), b => !b.enabled);
        Assert.NotEqual(next, Program.NextPlatform());
        // The best score is saved as soon as it is beaten, and an off-centre landing earns no
        // coin.
        Assert.Equal(1, PlayerPrefs.GetInt("HighestScore"));
        Assert.Equal(0, GameManager.coinsNumber);

        Transform after = Program.NextPlatform();
        // A bridge 0.5 short counts as a centre hit: +3 brings the score to 4, earns a coin, and
        // plays the ps2 effect and its sound at the z of the platform just reached.
        Play.Bridge(Play.Gap - 0.5f);
        Assert.Equal("4", Program.Text("ScoreText"));
        Assert.Equal("+3", Program.Text("JumpScoreText"));
        Assert.Equal(1, GameManager.coinsNumber);
        Assert.True(GameObject.Find("ps2").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Play.Source("ps2").isPlaying);
        Assert.Equal(after.position.z, GameObject.Find("ps2").transform.position.z, 0.001f);
    }

    [Fact]
    public void Miss_TooShortOrTooLongEndsTheRunWithTheBestScoreAndAnInterstitial()
    {
        // With a saved best of 7 and a score of 0, the game-over label keeps showing 7.
        System.IO.StringWriter output = Play.Launch("en_US.UTF-8", "HighestScore=7");
        Play.Run("start");
        float gap = Play.Gap;

        // A bridge 1.5 short swings down to hang vertically, the die clip plays, and the player is
        // given a Rigidbody.
        Play.Bridge(gap - 1.5f);
        Transform bridge = GameObject.Find("Bridge(Clone)").transform;
        Assert.Equal(-1, bridge.up.y, 0.01f);
        Assert.Equal("die", Play.Source("Sound").clip.name);
        Assert.NotNull(Play.Ui.player.GetComponent<Rigidbody>());
        Assert.True(Play.Ui.reStartBtn.activeSelf);
        Assert.Equal("Tap to restart", Play.Ui.reStartBtn.GetComponent<Text>().text);
        Assert.Equal("Best score\n7", Program.Text("HighestScore"));

        Play.Run("restart");
        Play.Run("start");
        gap = Play.Gap;
        // A bridge 0.5 too long lies flat along +x and the player walks past its end. This game
        // over also logs an AdMob interstitial being loaded and shown.
        Play.Bridge(gap + 0.5f);
        Assert.Equal(1, GameObject.Find("Bridge(Clone)").transform.up.x, 0.01f);
        Assert.True(Play.Ui.player.transform.position.x > gap + 0.5f);
        Assert.True(Play.Ui.reStartBtn.activeSelf);
        Assert.Contains("AdMob: interstitial loaded", output.ToString());
        Assert.Contains("AdMob: interstitial shown", output.ToString());
    }

    [Fact]
    public void Restart_AnyTapAfterGameOverReloadsTheSceneWithTheScoreAtZero()
    {
        Play.Launch();
        Play.Run("start");
        // A centre hit worth 3 followed by a miss ends the run with a score of 3.
        Play.Bridge(Play.Gap - 0.5f);
        Play.Bridge(0.5f);
        Assert.Equal(3, GameManager.score);
        // A revive asked for, whose video is not watched to the end: ReLife saved the score first.
        GameManager.SaveScoreToReLife();

        // The plain restart tap must not carry the saved revive score over. The reloaded scene
        // starts at 0 with the start button back, and the streak starts over, so the next centre
        // hit earns +3 again.
        Play.Run("tap");
        Assert.Equal(0, GameManager.score);
        Assert.Equal("0", Program.Text("ScoreText"));
        Assert.True(Play.Ui.startBtn.activeSelf);
        Assert.False(Play.Ui.reStartBtn.activeSelf);
        Play.Run("start");
        Play.Bridge(Play.Gap - 0.5f);
        Assert.Equal("+3", Program.Text("JumpScoreText"));
    }

    [Fact]
    public void Revive_OnlyAVideoWatchedToTheEndRestartsTheRunWithTheScore()
    {
        System.IO.StringWriter output = Play.Launch();
        Play.Run("start");
        // One off-centre point followed by a miss, so a revive that goes through should bring back
        // exactly 1.
        Play.Bridge(Play.Gap - 0.1f);
        Play.Bridge(0.5f);
        UI ui = Play.Ui;
        MethodInfo onEvent = typeof(AdmobInterface).GetMethod("onRewardedVideoEvent", BindingFlags.NonPublic | BindingFlags.Instance);
        // An AdMob video that starts and then closes, followed by a Unity Ads result of Skipped,
        // must not revive. After a frame the same UI is still in place, so the scene was not
        // reloaded.
        onEvent.Invoke(AdmobInterface.instance, new object[] { admob.AdmobEvent.onRewardedVideoStarted, "" });
        onEvent.Invoke(AdmobInterface.instance, new object[] { admob.AdmobEvent.onAdClosed, "" });
        typeof(ADS).GetMethod("HandleShowResult", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Singleton<ADS>.Instance, new object[] { UnityEngine.Advertisements.ShowResult.Skipped });
        Engine.Frame();
        Assert.Same(ui, Play.Ui);

        // Unity Ads plays while no AdMob video is loaded; the next revive has one.
        for (int i = 0; i < 2; i++)
        {
            // Each revive reloads the scene, giving a new UI, with the run already going: score 1,
            // no start button and a next platform present. A bridge of 0.5 then misses again for
            // the next round.
            Play.Run("revive");
            Assert.NotSame(ui, Play.Ui);
            Assert.Equal(1, GameManager.score);
            Assert.False(Play.Ui.startBtn.activeSelf);
            Assert.NotNull(Program.NextPlatform());
            Play.Bridge(0.5f);
            ui = Play.Ui;
        }
        // Across the two rounds, both ad services report a video watched to the end.
        Assert.Contains("Unity Ads: rewardedVideo watched to the end", output.ToString());
        Assert.Contains("AdMob: rewarded video watched to the end", output.ToString());
    }

    [Fact]
    public void SoundSwitch_TurnsEverySourceOffAndIsRememberedAtTheNextLoad()
    {
        Play.Launch();
        // Switching sound off disables every source checked here and swaps the icon; the choice
        // survives a restart.
        Play.Run("sound");
        Assert.False(Play.Source("Sound").enabled);
        Assert.False(Play.Source("BGM").enabled);
        Assert.False(Play.Source("ps2").enabled);
        Assert.Equal("sound off", Play.Ui.soundImage.sprite.name);

        Play.Run("restart");
        Assert.False(Play.Source("BGM").enabled);
        // Switching it back on re-enables the sources and shows the sound-on icon.
        Play.Run("sound");
        Assert.True(Play.Source("Sound").enabled);
        Assert.True(Play.Source("ps2").enabled);
        Assert.Equal("sound on", Play.Ui.soundImage.sprite.name);
    }

    [Fact]
    public void Comment_OpensTheCommentAddress()
    {
        System.IO.StringWriter output = Play.Launch();
        Play.Run("comment");
        // OpenURL is expected to receive CommentURL exactly as the UI holds it.
        Assert.Contains("OpenURL " + Play.Ui.CommentURL + "\n", output.ToString());
    }

    [Theory]
    [InlineData("ja_JP.UTF-8", "Japanese")]
    [InlineData("zh_CN.UTF-8", "Chinese")]
    [InlineData("en_GB.UTF-8", "English")]
    public void Share_HandsTheTextForTheLanguageToTheSharePage(string lang, string text)
    {
        System.IO.StringWriter output = Play.Launch(lang);
        Play.Run("share");
        // The share text is read by reflection from the UI field for the language that LANG maps
        // to, so en_GB falls back to English. It is escaped as URI data and appended to url.
        string chosen = (string)typeof(UI).GetField("defultTxt" + text).GetValue(Play.Ui);
        Assert.Contains("OpenURL " + Play.Ui.url + Uri.EscapeDataString(chosen) + "\n", output.ToString());
    }

    [Fact]
    public void Banner_ShownAtLaunchIsRemovedAgain()
    {
        System.IO.StringWriter output = Play.Launch();
        // The banner logged at launch is logged as removed after RemoveBanner.
        Assert.Contains("AdMob: banner banner shown", output.ToString());
        AdmobInterface.instance.RemoveBanner();
        Assert.Contains("AdMob: banner banner removed", output.ToString());
    }

    [Theory]
    [InlineData("en_US.UTF-8", "Best score", "Start")]
    [InlineData("zh_CN.UTF-8", "最高分", "开始游戏")]
    [InlineData("zh_TW.UTF-8", "最高分", "开始游戏")]
    [InlineData("ja_JP.UTF-8", "ベストスコア", "スタート")]
    public void Labels_TakeTheirValuesFromTheLanguageFile(string lang, string best, string start)
    {
        // zh_TW is expected to get the same labels as zh_CN.
        Play.Launch(lang);
        Assert.Equal(best, Play.Ui.highestScore.GetComponent<Text>().text);
        Assert.Equal(start, Program.Text("StartBtn"));

        // A LocalizationText whose key the language file lacks blanks its Text instead of keeping
        // the earlier value.
        GameObject unknown = new GameObject("Unknown");
        unknown.AddComponent<Text>().text = "left over";
        unknown.AddComponent<LocalizationText>().key = "no such key";
        Assert.True(string.IsNullOrEmpty(unknown.GetComponent<Text>().text));
    }
}
