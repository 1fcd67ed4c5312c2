using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Free coins (OnPressedFreeButton by state, TapjoyControl and the offer walls' callbacks).
public class FreeCoinsTests
{
	static List<string> log = new List<string>();

	static void Boot ()
	{
		World.Boot();
		Assert.True(World.RunUntil(() => Game.gameDataManager.hasInternetConnection && World.Data.wwwRecord.newVer_Lan1_0 != ""));
		log.Clear();
		Debug.Output = log.Add;
	}

	// The offers opened, in order.
	static List<string> PressTwice ()
	{
		World.UI.SendMessage("OnPressedFreeButton");
		World.UI.SendMessage("OnPressedFreeButton");
		return log.FindAll(l => l == "Tapjoy: ShowOffers" || l == "device: _ShowLimei()" || l == "device: _ShowFlurryAd()");
	}

	const string Tapjoy = "Tapjoy: ShowOffers", Limei = "device: _ShowLimei()", Flurry = "device: _ShowFlurryAd()";

	// 0 scrolls the club list to the shop's coin packs, 1 alternates Tapjoy and Limei, 2 Tapjoy, 3 Limei, 4 a Flurry ad.
	[Theory]
	[InlineData(0, new string[0])]
	[InlineData(1, new[] { Tapjoy, Limei })]
	[InlineData(2, new[] { Tapjoy, Tapjoy })]
	[InlineData(3, new[] { Limei, Limei })]
	[InlineData(4, new[] { Flurry, Flurry })]
	public void FreeButtonOpensTheOffersOfItsState (int state, string[] offers)
	{
		Boot();
		World.UI.SendMessage("OnPressedClub");
		World.UI.SetFreeButtonState(state);
		UIScrollList list = World.UI.gameClubPage.transform.FindChild("GameClubScrollList").GetComponent<UIScrollList>();
		list.ScrollPosition = 0f;
		Assert.Equal(offers, PressTwice());
		Assert.Equal(state == 0 ? 1f : 0f, list.ScrollPosition);
		Assert.Empty(Engine.Exceptions);
	}

	// Old devices take the state from the config's Touch4 switch, which has no Flurry ad.
	[Theory]
	[InlineData(1, new[] { Tapjoy, Limei })]
	[InlineData(4, new string[0])]
	public void OldDeviceUsesTheTouch4Switch (int touch4, string[] offers)
	{
		iPhoneGeneration generation = iPhone.generation;
		iPhone.generation = iPhoneGeneration.iPodTouch4Gen;
		try
		{
			Boot();
			World.UI.SetFreeButtonState(2);
			World.Data.wwwRecord.FreeButtonTouch4_Switch_1 = touch4;
			Assert.Equal(offers, PressTwice());
		}
		finally
		{
			iPhone.generation = generation;
		}
	}

	[Fact]
	public void NoConnectionShowsTheFailureWindow ()
	{
		Boot();
		World.UI.SendMessage("OnPressedClub");
		World.UI.OnPressedIAPPage(1);
		World.UI.SetFreeButtonState(2);
		Game.gameDataManager.hasInternetConnection = false;
		Assert.Empty(PressTwice());
		Assert.True(World.UI.IAPConfirmWindowFail.active);
		Assert.Equal("No connection", World.UI.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text);
		Assert.Equal(8, World.UI.IAPProcessing_bg.layer);
	}

	// The offer walls pay through TapjoyControl: Tapjoy's coins are spent from its points, Limei's are just added.
	[Fact]
	public void OfferWallCoinsAreAddedAndTapPointsSpent ()
	{
		Boot();
		Assert.Contains("device: _CheckMoneyLimei()", Device.Log);
		GameObject tapjoy = GameObject.Find("TapjoyControl");
		TapjoyPlugin.SetPointsForTest(500);
		tapjoy.SendMessage("AddMoney", "300");
		Assert.Equal(200, TapjoyPlugin.QueryTapPoints());
		Assert.Contains("Tapjoy: TapPointsSpent", log);
		Assert.Equal("200", log[log.IndexOf("Tapjoy: TapPointsSpent") + 1]);
		tapjoy.SendMessage("AddMoney_Limei", "250");
		Assert.Equal(550, World.Data.scatteredData.currentTotalCoins);
		Assert.Equal(550, new GameDataManager().gameData.scatteredData.currentTotalCoins);
		Assert.Empty(Engine.Exceptions);
		TapjoyPlugin.SetPointsForTest(0);
	}
}
