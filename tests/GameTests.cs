/*
 * xUnit tests that drive the game's scripts through the stub Engine. Each test builds a fresh
 * Scene after clearing the engine's objects and the PlayerPrefs file, plays frames, and then
 * checks texts, active flags, coins and stored prefs. Engine.objects, PlayerPrefs, the loaded
 * scene name and Singleton instances are static and shared by every test. Singleton<MyMoney> is
 * not reset between tests, so a test that changes it must set it back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's statics are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Each test plays only the scene it builds, from empty PlayerPrefs (but those it sets first).
    static Scene NewScene(int coins = 0, string inviteTime = null)
    {
        // The invite time is stored after the reset but before the Scene is built, so the scripts'
        // Awake and Start can already read it.
        Engine.Reset();
        if (inviteTime != null)
            PlayerPrefs.SetString(FacebookManager.Key_Invite, inviteTime);
        var scene = new Scene();
        // The coins are saved after construction, which replaces what CoreData read at Awake; the
        // single Frame then runs Start on the active objects.
        scene.coreData.SavePlayerCoin(coins);
        Engine.Frame(1 / 60f);
        return scene;
    }

    // Plays the spin to its end; then the panel shows "+value" with the drawn reward's icon, and CoreData has the value.
    static void AssertGranted(Scene scene, int coinsBefore)
    {
        var wheel = scene.wheel;
        // With timeStop 3 this plays 3.1 s, which is Round(186) = 186 frames.
        Engine.Play(wheel.timeStop + 0.1f);
        var reward = wheel.rewards[wheel.saveIdReward];
        // A panel text of "+50" gives 50.
        int value = int.Parse(wheel.txt_Value.text.TrimStart('+'));
        bool coin = reward.boost == BOOSTER_TYPE.COIN;
        Assert.True(wheel.pnlReward.activeSelf);
        Assert.Same(reward.icon, wheel.img_Icon.sprite);
        Assert.Equal(coinsBefore + (coin ? value : 0), scene.coreData.playerCoin);
        // Prefs start empty, so a booster reward's pref equals its value, while a coin reward
        // leaves its pref at 0.
        Assert.Equal(coin ? 0 : value, PlayerPrefs.GetInt(reward.boost.ToString()));
    }

    [Fact]
    public void PaidSpinGrantsTheRewardThenAPressResets()
    {
        var scene = NewScene(120);
        scene.wheel.Show();
        // This plays 30 frames before the first press.
        Engine.Play(0.5f);
        scene.wheel.Btn_Spin();
        scene.wheel.Btn_Spin();
        // 120 − 50 = 70 shows that the second press, made during the spin, takes no second price.
        AssertGranted(scene, 70);
        int coins = scene.coreData.playerCoin;
        // A press after the reward shows is expected to hide the panel, return the wheel to 0
        // degrees, and charge nothing.
        scene.wheel.Btn_Spin();
        Assert.False(scene.wheel.pnlReward.activeSelf);
        Assert.Equal(0, scene.wheel.wheel.localEulerAngles.z);
        Assert.Equal(coins, scene.coreData.playerCoin);
    }

    [Fact]
    public void TooFewCoinsClosesTheWheelAndOpensTheShop()
    {
        // 10 coins is below the price of 50.
        var scene = NewScene(10);
        scene.wheel.Show();
        scene.wheel.Btn_Spin();
        Assert.False(scene.wheel.gameObject.activeSelf);
        Assert.True(scene.shop.gameObject.activeSelf);
        Assert.Equal(10, scene.coreData.playerCoin);
    }

    [Fact]
    public void FreeVideoSpinsWithoutCoinsOnlyWhenTheAdIsWatched()
    {
        var scene = NewScene(100);
        scene.wheel.Show();
        // With watched false, the ad reports "not watched", and no reward panel is expected even
        // after the whole spin time.
        Singleton<MyMoney>.Instance.watched = false;
        scene.wheel.FreeVideo();
        // This is set back at once because the Singleton instance outlives Engine.Reset and is
        // shared with other tests.
        Singleton<MyMoney>.Instance.watched = true;
        Engine.Play(scene.wheel.timeStop + 0.1f);
        Assert.False(scene.wheel.pnlReward.activeSelf);
        scene.wheel.FreeVideo();
        // A coin balance before the spin of 100, the starting amount, means a video spin takes no
        // price.
        AssertGranted(scene, 100);
    }

    [Fact]
    public void TheWholeRateIsDrawnAndCoinsComeInTensBelowTheValue()
    {
        var scene = NewScene(50);
        // Every rate except rewards[4]'s becomes 0, so every draw must land on that reward.
        foreach (var reward in scene.wheel.rewards)
            reward.rate = 0;
        var sure = scene.wheel.rewards[4];
        (sure.rate, sure.boost, sure.value) = (1, BOOSTER_TYPE.COIN, 55);
        scene.wheel.Show();
        scene.wheel.Btn_Spin();
        AssertGranted(scene, 0);
        Assert.Same(sure, scene.wheel.rewards[scene.wheel.saveIdReward]);
        // The spin costs all 50 starting coins, and the 55-coin reward is expected to pay a
        // multiple of ten from 10 to 50.
        Assert.Contains(scene.coreData.playerCoin, new[] { 10, 20, 30, 40, 50 });
    }

    [Fact]
    public void FacebookButtonShowsWithNoInviteOrOneThreeDaysOld()
    {
        // The cases are: no stored invite, which shows the button; 3 days ago, which shows it; and
        // 2.9 days ago, which hides it.
        foreach (var (daysAgo, shown) in new (double?, bool)[] { (null, true), (3, true), (2.9, false) })
        {
            // The time is stored with DateTime.ToString, the same way FacebookManager stores it.
            var scene = NewScene(0, daysAgo.HasValue ? DateTime.Now.AddDays(-daysAgo.Value).ToString() : null);
            Assert.Equal(shown, scene.menu.facebookButton.activeSelf);
        }
    }

    [Fact]
    public void InviteHidesTheButtonAndStoresTheTime()
    {
        var scene = NewScene();
        scene.menu.Btn_InviteFB();
        Assert.False(scene.menu.facebookButton.activeSelf);
        // The stored time must parse and fall within the last 5 seconds.
        Assert.InRange(DateTime.Parse(PlayerPrefs.GetString(FacebookManager.Key_Invite)), DateTime.Now.AddSeconds(-5), DateTime.Now);
    }

    [Fact]
    public void RatingAddsFiftyCoinsOnceAndSetsRateGame()
    {
        var scene = NewScene(5);
        scene.menu.OnButtonRate();
        // The second call must not pay again: 5 + 50 = 55.
        scene.menu.OnButtonRate();
        Assert.Equal(55, PlayerPrefs.GetInt("PlayerCoin"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateGame"));
    }

    [Fact]
    public void PlayLoadsTheSceneNamedInSceneTransition()
    {
        NewScene().menu.PlayButtonClick();
        Assert.Equal("Map", SceneManager.loadedScene);
    }

    [Fact]
    public void LoadingFillsThenShowsTheChapter()
    {
        var loading = NewScene().loading;
        // This is expected to start the bar at -posY, fill it to about half after 0.65 s, then
        // hide it and activate only maps[1], which is chapter 2.
        loading.ShowLoading(-1, 2);
        Assert.Equal(-400, loading.transformCache.anchoredPosition.y);
        Engine.Play(0.65f);
        Assert.Equal(0.5f, loading.img.fillAmount, 0.02f);
        Engine.Play(0.4f);
        Assert.False(loading.gameObject.activeSelf);
        Assert.Equal(new[] { false, true, false }, MapMaker.Instance.maps.Select(m => m.activeSelf));
    }

    [Fact]
    public void InitTimerCountsWholePeriodsSinceTheStoredTime()
    {
        var countdown = NewScene().countdown;
        (int periods, float seconds) report = (-1, 0);
        countdown.InitTimer((n, s) => report = (n, s), "key", 60);
        Assert.Equal(0, report.periods);
        // 150 s ago with a 60 s period gives 2 whole periods and about 30 s into the next; the 29
        // to 32 range allows for the whole seconds that ToString keeps.
        PlayerPrefs.SetString("key", DateTime.Now.AddSeconds(-150).ToString());
        countdown.InitTimer((n, s) => report = (n, s), "key", 60);
        Assert.Equal(2, report.periods);
        Assert.InRange(report.seconds, 29, 32);
    }

    [Fact]
    public void RunTimerShowsHoursThenReportsAndStoresAtZero()
    {
        var countdown = NewScene().countdown;
        (int, float) report = default;
        countdown.InitTimer((n, s) => report = (n, s), "key", 60);
        // 3725.5 s is 1 h 2 min 5.5 s, and one frame later it shows as "01:02:05".
        countdown.RunTimer(3725.5f);
        Engine.Frame(1 / 60f);
        Assert.Equal("01:02:05", countdown.txt_Timer.text);
        countdown.RunTimer(0.5f);
        // The 0.6 s of frames runs past the remaining 0.5 s, so one period is expected to be
        // reported at 0 s and the key to be stored.
        Engine.Play(0.6f);
        Assert.Equal((1, 0f), report);
        Assert.NotEqual("", PlayerPrefs.GetString("key"));
    }

    [Fact]
    public void FinishTimerShowsItsTextAndStoresTheTime()
    {
        var countdown = NewScene().countdown;
        countdown.InitTimer((n, s) => { }, "key", 60);
        countdown.FinishTimer("Ready");
        Assert.Equal("Ready", countdown.txt_Timer.text);
        Assert.NotEqual("", PlayerPrefs.GetString("key"));
    }
}
