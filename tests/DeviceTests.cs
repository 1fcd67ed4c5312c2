/*
 * Drives the game's calls to the device bridge, the Social leaderboards and Debug output, then
 * checks what Device.Log, Social.reportedScores and the captured Debug lines hold, usually in
 * exact order. Dispose restores the culture, device type, iPhone generation and system language
 * that single tests change. xUnit calls it after each test because the class implements
 * IDisposable, so every test starts from the same device settings. Capture redirects Debug output
 * into a list the test can inspect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Ads, more games, sharing, rating, new version, analytics and leaderboards through the device stand-in.
public class DeviceTests : IDisposable
{
	/// <summary>
	/// Read when the class is constructed, which xUnit does for each test before the test swaps
	/// CurrentCulture, so Dispose can restore it.
	/// </summary>
	readonly CultureInfo culture = CultureInfo.CurrentCulture;

	public void Dispose ()
	{
		CultureInfo.CurrentCulture = culture;
		SystemInfo.deviceType = DeviceType.Handheld;
		iPhone.generation = iPhoneGeneration.iPhone4;
		Application.systemLanguage = UnityEngine.SystemLanguage.English;
	}

	/// <summary>
	/// Reaches a handler by name through SendMessage on the scene object with that name; if no such
	/// object exists in the booted scene, Find returns null and the call throws.
	/// </summary>
	static void Send (string obj, string method) { GameObject.Find(obj).SendMessage(method); }

	static List<string> Capture ()
	{
		List<string> log = new List<string>();
		Debug.Output = log.Add;
		return log;
	}

	[Fact]
	public void TheGameCallsTheDeviceServices ()
	{
		// The launch call logs the minute of the day, hour * 60 + minute. Reading it before and
		// after boot lets the check pass if the clock ticks over during boot: 14:59 gives 899 and
		// 15:00 gives 900.
		int before = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
		World.Boot();
		int after = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
		Assert.Contains(Device.Log, l => l == "device: _Flurry_Launch_App(" + before + ")" || l == "device: _Flurry_Launch_App(" + after + ")");
		// Clearing here leaves only the calls made below for the exact-order check at the end.
		Device.Clear();
		World.UI.OnPressedClub();
		World.UI.storekit.Buy_2();
		World.UI.OnPressedGameClubBackBtn();
		// The share calls pass on the last run's floor count, so 42 shows up as their argument in
		// the expected log.
		Game.gameDataManager.lastPlayFloorsNum = 42;
		Send("AMW", "MoreGame");
		Send("AMW", "Weibo");
		Send("FT", "Facebook_Show");
		Send("FT", "Twitter_Show");
		Assert.True(World.UI.blackPage.gameObject.active);
		useAMW amw = GameObject.Find("AMW").GetComponent<useAMW>();
		GameObject moreGames = new GameObject("MoreGameBt");
		amw.moreGameBts = new[] { moreGames };
		Send("AMW", "MoreGame_Show");
		Assert.True(amw.showMoreGame);
		Send("AMW", "MoreGame_Hide");
		Assert.False(amw.showMoreGame);
		// Unity's overloaded == treats a destroyed object as null, so this proves MoreGame_Hide
		// destroyed the button it was given.
		Assert.True(moreGames == null);
		// The expected order follows the steps: opening the club logs _SetAdVisible(1,0), buying
		// tier 2 logs the StoreKit buy and then the analytics try, leaving the club logs
		// _SetAdVisible(0,0), and then come more games and the three share calls.
		Assert.Equal(new[] { "device: _SetAdVisible(1,0)", "device: _StoreKitBuy(Tier2)",
			"device: _Flurry_IAP_Try(Tier2_RMB12_8000,Normal_English)", "device: _SetAdVisible(0,0)", "device: _MoreGame_Show()",
			"device: _Weibo(42)", "device: _Facebook_Show(42)", "device: _Twitter_Show(42)" }, Device.Log);
		// Exceptions thrown by handlers are collected in Engine.Exceptions, and none may have
		// occurred.
		Assert.Empty(Engine.Exceptions);
	}

	// The banner: old devices get no ad call at all; with the config's ad switch off the ad is hidden.
	[Theory]
	[InlineData(iPhoneGeneration.iPhone4, 1, 0, "_SetAdVisible(0,2)|_ShowChartboost()|_ShowFlurryAd()")]
	[InlineData(iPhoneGeneration.iPhone4, 0, 0, "_SetAdVisible(1,2)|_ShowChartboost()|_ShowFlurryAd()")]
	[InlineData(iPhoneGeneration.iPodTouch4Gen, 1, 1, "")]
	public void AdsFollowTheDeviceAndTheSwitch (iPhoneGeneration generation, int adSwitch, int hide, string calls)
	{
		World.Boot();
		iPhone.generation = generation;
		// Both arrays are indexed by the game's language, so the test writes the slot that the
		// booted game reads.
		World.Data.wwwRecord.ad_Switch[(int)Game.systemLanguage] = adSwitch;
		World.Data.wwwRecord.ad_Type[(int)Game.systemLanguage] = 2;
		Device.Clear();
		// Traced from the cases: ad_Switch 1 logs visible 0 and ad_Switch 0 logs visible 1, and
		// the second argument is the ad type 2 set above, not hide. The old iPod logs nothing, not
		// even Chartboost or the Flurry ad.
		internalAMW.Show(hide);
		internalAMW.ShowChartboost();
		Game.flurryAd.ShowAd();
		// With the prefix dropped and the calls joined by |, each case is one string, and an empty
		// string means no call at all.
		Assert.Equal(calls, string.Join("|", Device.Log).Replace("device: ", ""));
	}

	[Fact]
	public void ChartboostCountsItsIntervalAndIsSkippedOnShopPages ()
	{
		World.Boot();
		GameData d = World.Data;
		d.wwwRecord.chartboost_Interval = 2;
		d.wwwData.playTimesForChartboost = 0;
		Device.Clear();
		// With interval 2 and the counter at 0, three ordinary calls yield a single show and leave
		// the counter at 0.
		for (int i = 0; i < 3; i++)
			World.UI.ChartBoostLogic(false);
		Assert.Equal(new[] { "device: _ShowChartboost()" }, Device.Log);
		Assert.Equal(0, d.wwwData.playTimesForChartboost);
		// Passing true leaves the counter where it was.
		World.UI.ChartBoostLogic(true);
		Assert.Equal(0, d.wwwData.playTimesForChartboost);
		d.wwwRecord.chartboost_Interval = 0;
		// With the interval at 0, none of the club, IAP or game-over states adds a call, so the
		// log still holds the one entry from above.
		foreach (eGameState page in new[] { eGameState.GameState_ShowClubPage, eGameState.GameState_ShowIAPPage, eGameState.GameState_ShowGameOverPage })
		{
			Game.gameState = page;
			World.UI.ChartBoostLogic(false);
		}
		Assert.Single(Device.Log);
	}

	[Theory]
	[InlineData("NewRating_ReceiveRateNever")]
	[InlineData("NewRating_ReceiveRateAlready")]
	public void AnAnswerToTheRatingWindowStopsThePrompt (string answer)
	{
		World.Boot();
		WwwData w = World.Data.wwwData;
		// One floor above reviewFloor and one play short of reviewTriggerNum make this game over
		// the one that triggers the prompt.
		Game.gameDataManager.lastPlayFloorsNum = ConstantData.reviewFloor + 1;
		w.playTimesForReview = ConstantData.reviewTriggerNum - 1;
		Device.Clear();
		Assert.True(World.UI.GameOver_ReviewLogic());
		// The window opens only after reviewDelay, so the run goes slightly past it.
		Engine.Run(ConstantData.reviewDelay + 0.1f);
		Assert.Equal(new[] { "device: _ShowRateWindow()" }, Device.Log);
		Send("AMW", answer);
		Assert.True(w.hasReviewAlready);
		// Even with the count at the trigger, hasReviewAlready blocks a second prompt and the log
		// keeps its single entry.
		w.playTimesForReview = ConstantData.reviewTriggerNum;
		Assert.False(World.UI.GameOver_ReviewLogic());
		Engine.Run(ConstantData.reviewDelay + 0.1f);
		Assert.Single(Device.Log);
	}

	[Fact]
	public void NewVersionDialogInTheDeviceLanguageAndYesOpensTheStore ()
	{
		// A German device writes numbers with a decimal comma; the app is still version 1.0 (settings.txt).
		Application.systemLanguage = UnityEngine.SystemLanguage.German;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		World.Boot();
		// Waits until the config fetch has filled newVer_Lan4_0 before the version checks.
		Assert.True(World.RunUntil(() => World.Data.wwwRecord.newVer_Lan4_0 != ""));
		WWW_Communication www = GameObject.Find("WWW_Communication").GetComponent<WWW_Communication>();
		Device.Clear();
		// With no newer version set, the first DoDefault logs nothing. Once latestVer is 1.1, the
		// second one logs the dialog in German. Under de-DE the version comparison must still hold
		// with a decimal comma.
		www.DoDefault();
		World.Data.wwwRecord.newVer_latestVer = 1.1f;
		www.DoDefault();
		Assert.Equal(new[] { "device: _NewVersion(Neue Version,Eine neue Version ist verfügbar. Jetzt aktualisieren?)" }, Device.Log);
		Send("NewVersion", "YES");
		Assert.Equal("http://itunes.apple.com/app/id512345678", Application.lastOpenedURL);
	}

	[Fact]
	public void LeaderboardsGetTheThreeValuesAndOpenOnlyFromTheMainPage ()
	{
		World.Boot();
		List<string> log = Capture();
		// The three values go to three leaderboards in argument order, each stored as a long.
		Gamecenter_control.Report(1200, 35, 48);
		Assert.Equal(new[] { ("com.example.climber.leaderboard.1", 1200L), ("com.example.climber.leaderboard.2", 35L),
			("com.example.climber.leaderboard.3", 48L) }, Social.reportedScores);
		World.UI.OnPressedClub();
		// LoadGameCenter shows nothing from the club page and opens the leaderboard UI only after
		// returning to the main page.
		Send("Gamecenter", "LoadGameCenter");
		Assert.DoesNotContain("Social: ShowLeaderboardUI", log);
		World.UI.OnPressedGameClubBackBtn();
		Send("Gamecenter", "LoadGameCenter");
		Assert.Contains("Social: ShowLeaderboardUI", log);
	}

	[Fact]
	public void OnADesktopNoBridgeCallsTheDevice ()
	{
		// The device type is set before boot, so the game starts as if on a desktop.
		SystemInfo.deviceType = DeviceType.Desktop;
		World.Boot();
		List<string> log = Capture();
		Game.gameDataManager.lastPlayFloorsNum = 42;
		internalAMW.Show(0);
		internalAMW.ShowChartboost();
		internalAMW.ShowFlurryAd();
		internalAMW.ShowRateWindow();
		internalAMW.NewVersion("a", "b");
		internalAMW.ShowLimei();
		internalAMW.CheckMoneyLimei();
		Send("AMW", "MoreGame");
		Send("AMW", "Weibo");
		Send("FT", "Facebook_Show");
		Send("FT", "Twitter_Show");
		internalFT.SetLanguage();
		internalFlurry.Flurry_Launch_App();
		internalFlurry.Flurry_GameOver(1, 2f, 3, 0, "0-50", 1);
		internalFlurry.Flurry_Reborn(3, "0-50", 1);
		internalFlurry.Flurry_IAP_Try("a", "b");
		internalFlurry.Flurry_IAP_Succeeded("a", "b");
		internalFlurry.Flurry_IAP_SucceedeNoServer("a", "b");
		internalFlurry.Flurry_IAP_Fail("a", "b");
		Gamecenter_control.Report(1, 2, 3);
		Send("Gamecenter", "LoadGameCenter");
		// On a desktop, only StoreKit calls may reach Device.Log. No score is reported and no
		// Debug line is printed by any of the calls above.
		Assert.All(Device.Log, l => Assert.StartsWith("device: _StoreKit", l));
		Assert.Empty(Social.reportedScores);
		Assert.Empty(log);
		Assert.Empty(Engine.Exceptions);
	}
}
