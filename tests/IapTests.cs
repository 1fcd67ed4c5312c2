/*
 * Buys coin packs on the IAP page opened from the club and follows each purchase through StoreKit,
 * the server check and the config switches. The checks cover the coin total, the confirm or
 * failure window, the processing layer, the buttons' colliders and the analytics calls in
 * Device.Log. OpenIapPageFromClub first waits for the connectivity test and the config, which
 * purchases depend on. Device.StoreKitPays and GameServer.AcceptVerify decide whether the store
 * pays and the server accepts.
 */
using System;
using UnityEngine;
using Xunit;

// Buying coins (IAP page, useStoreKit through the StoreKit and game-server stand-ins).
public class IapTests
{
	static int Coins { get { return World.Data.scatteredData.currentTotalCoins; } }
	static useStoreKit Store { get { return World.UI.storekit; } }

	// After the connectivity test and the config fetch have answered.
	static void OpenIapPageFromClub ()
	{
		World.Boot();
		Assert.True(World.RunUntil(() => Game.gameDataManager.hasInternetConnection && World.Data.wwwRecord.newVer_Lan1_0 != ""));
		World.UI.SendMessage("OnPressedClub");
		World.UI.OnPressedIAPPage(1);
		Engine.Run(0.5f);
	}

	static bool Logged (string call) { return Device.Log.Contains("device: " + call); }

	static bool WindowUp () { return World.UI.IAPConfirmWindow.active || World.UI.IAPConfirmWindowFail.active; }

	[Fact]
	public void PaidPackAcceptedByTheServerAddsItsCoinsAndOkReturnsToTheClub ()
	{
		OpenIapPageFromClub();
		Assert.True(Logged("_StoreKitInstall(com.example.climber.iap)"));
		Device.StoreKitPays = true;
		GameServer.AcceptVerify = true;
		Store.Buy_1();
		// While a purchase runs, the processing background sits on layer 8 and the pack buttons
		// take no clicks.
		Assert.Equal(8, World.UI.IAPProcessing_bg.layer);
		Assert.False(Store.bts[0].collider.enabled);
		Assert.True(World.RunUntil(WindowUp));
		Assert.True(World.UI.IAPConfirmWindow.active);
		// tier1 is worth 3500, so from 0 coins both counters read 3500 and the save agrees.
		Assert.Equal("3500", Store.moneyText.Text);
		Assert.Equal("3500", World.UI.IAPPage.transform.FindChild("TotalCoins").GetComponent<UIButton>().Text);
		Assert.True(Logged("_StoreKitBuy(tier1)"));
		Assert.True(Logged("_Flurry_IAP_Try(tier1_RMB6_3500,Insufficient_Club_English)"));
		Assert.True(Logged("_Flurry_IAP_Succeeded(tier1_RMB6_3500,Insufficient_Club_English)"));
		Assert.Equal(3500, new GameDataManager().gameData.scatteredData.currentTotalCoins);

		// OK returns to the club, moves the background back to layer 10 and re-enables the
		// buttons.
		Store.WindowOK();
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);
		Assert.False(World.UI.IAPConfirmWindow.active);
		Assert.Equal(10, World.UI.IAPProcessing_bg.layer);
		Assert.True(Store.bts[0].collider.enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void UnpaidPurchaseIsCancelledWithoutCoins ()
	{
		OpenIapPageFromClub();
		Store.Buy_10();
		// Without StoreKitPays the store does not pay, so once processing ends (layer 10 again)
		// there are no coins and no window, and neither success nor failure is logged.
		Assert.True(World.RunUntil(() => World.UI.IAPProcessing_bg.layer == 10));
		Engine.Run(2f);
		Assert.Equal(0, Coins);
		Assert.False(WindowUp());
		Assert.True(Store.bts[3].collider.enabled);
		Assert.False(World.UI.IAPProcessing_bg.collider.enabled);
		Assert.True(Logged("_StoreKitBuy(Tier10)"));
		Assert.DoesNotContain(Device.Log, l => l.Contains("_Flurry_IAP_Succeeded") || l.Contains("_Flurry_IAP_Fail"));
	}

	[Fact]
	public void ServerRefusingThePurchaseEndsInBuyError ()
	{
		OpenIapPageFromClub();
		Device.StoreKitPays = true;
		// The store pays but AcceptVerify is not set, so the server refuses and the failure path
		// runs.
		Store.Buy_20();
		Assert.True(World.RunUntil(WindowUp));
		Assert.True(World.UI.IAPConfirmWindowFail.active);
		Assert.Equal("Purchase failed", World.UI.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text);
		Assert.Equal(0, Coins);
		Assert.True(Logged("_Flurry_IAP_Fail(Tier20_RMB128_300000,Insufficient_Club_English)"));
	}

	// With the server check off in the config, the coins come at once even though the server would refuse.
	[Fact]
	public void CheckSwitchedOffAddsTheCoinsAtOnce ()
	{
		OpenIapPageFromClub();
		// The switch is per language; at 0 pack 52 adds its 1000000 coins without waiting for the
		// server.
		World.Data.wwwRecord.IAP_Check_Switch[(int)Game.systemLanguage] = 0;
		Device.StoreKitPays = true;
		Store.Buy_52();
		Assert.True(World.RunUntil(WindowUp));
		Assert.True(World.UI.IAPConfirmWindow.active);
		Assert.Equal(1000000, Coins);
	}

	// The server is unreachable once the auth number came: the coins come when the check time runs out,
	// unless the processing bar first completes its three laps (90 s), which ends in Buy_Error.
	[Theory]
	[InlineData(30f, 35000)]
	[InlineData(100f, 0)]
	public void CheckThatNeverAnswers (float timeLimit, int coins)
	{
		OpenIapPageFromClub();
		World.Data.wwwRecord.IAP_Check_TimeLimit = timeLimit;
		Device.StoreKitPays = true;
		Store.Buy_5();
		string host = Environment.GetEnvironmentVariable("WWW_HOST");
		try
		{
			// The host is swapped after Buy_5 has started, so the check cannot reach the server;
			// the finally block restores it for other tests.
			Environment.SetEnvironmentVariable("WWW_HOST", "http://127.0.0.1:9");
			// Each poll advances one more second; 60 caps how long RunUntil keeps trying.
			Assert.True(World.RunUntil(() => { Engine.Run(1f); return WindowUp(); }, 60));
		}
		finally
		{
			Environment.SetEnvironmentVariable("WWW_HOST", host);
		}
		// With a limit of 30, the check times out first and adds 35000 through the no-server path;
		// with 100, the bar's 90 ends first and nothing is added.
		Assert.Equal(coins, Coins);
		Assert.Equal(coins > 0, World.UI.IAPConfirmWindow.active);
		Assert.Equal(coins > 0, Logged("_Flurry_IAP_SucceedeNoServer(Tier5_RMB30_35000,Insufficient_Club_English)"));
		Assert.Equal(coins == 0, World.UI.IAPConfirmWindowFail.active);
		Assert.True(Time.time > (coins > 0 ? timeLimit : 90f));
	}

	[Fact]
	public void PromotionGivesTheConfiguredCoins ()
	{
		OpenIapPageFromClub();
		World.Data.wwwRecord.IAPBonus_Switch_3 = 1;
		// Buy_5 is the pack these id3 fields apply to: with both switches on it gives 45000
		// instead of 35000, and its label gets a trailing " P".
		World.Data.wwwRecord.IAPBonus_Num_id3 = 45000;
		Game.IAPPormotion_lanSwitch = 1;
		Device.StoreKitPays = true;
		GameServer.AcceptVerify = true;
		Store.Buy_5();
		Assert.True(World.RunUntil(WindowUp));
		Assert.Equal(45000, Coins);
		Assert.Equal("45000", Store.moneyText.Text);
		Assert.True(Logged("_Flurry_IAP_Succeeded(Tier5_RMB30_45000 P,Insufficient_Club_English)"));
	}

	[Fact]
	public void OfflineBuyShowsTheFailureWindowWithoutAskingTheStore ()
	{
		OpenIapPageFromClub();
		Game.gameDataManager.hasInternetConnection = false;
		Store.Buy_2();
		// Offline, the failure window opens at once on layer 8 and StoreKit is never asked to buy.
		Assert.True(World.UI.IAPConfirmWindowFail.active);
		Assert.Equal(8, World.UI.IAPProcessing_bg.layer);
		Assert.DoesNotContain(Device.Log, l => l.Contains("_StoreKitBuy"));
		Store.WindowOK();
		Assert.False(World.UI.IAPConfirmWindowFail.active);
		Assert.Equal(10, World.UI.IAPProcessing_bg.layer);
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);
	}

	// The back button returns where the page was opened from: 1 club, 2 hats, 3 the revive page.
	[Theory]
	[InlineData(2, eGameState.GameState_ShowHatPage)]
	[InlineData(3, eGameState.GameState_ShowRebornOrNotPage)]
	public void BackReturnsToTheOpeningPage (int id, eGameState back)
	{
		OpenIapPageFromClub();
		if (id == 3)
			World.UI.OnPressedIAPPage_ForReborn();
		else
			World.UI.OnPressedIAPPage(id);
		Assert.Equal(eGameState.GameState_ShowIAPPage, Game.gameState);
		// Opened from the hat page or the revive page, the counter reads 0 and back returns to
		// that page, leaving it active.
		Assert.Equal("0", World.UI.IAPPage.transform.FindChild("TotalCoins").GetComponent<UIButton>().Text);
		World.UI.OnPressedIAPBackBtn();
		Assert.Equal(back, Game.gameState);
		Assert.False(World.UI.IAPPage.active);
		Assert.True((id == 2 ? World.UI.hatPage : World.UI.rebornPage).active);
	}
}
