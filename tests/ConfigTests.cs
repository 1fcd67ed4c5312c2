using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The remote config (WWW_Communication): connectivity test, fetch, decrypt, parse, save, apply.
public class ConfigTests
{
	// The server stand-in's config.json with some English ("_1") values changed.
	static string Config (float latestVer, int newVerSwitch = 1)
	{
		// config.json is read from the folder of the assembly that holds GameServer.
		JsonNode json = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "config.json")));
		JsonNode d = json["data"];
		d["newVer_latestVer"] = latestVer;
		d["newVer_Switch_1"] = newVerSwitch;
		d["bonusCoins_Num"] = 700;
		d["IAPBonus_Switch_Lan1_Switch"] = 1;
		d["IAPBonus_Switch_1"] = 1;
		d["IAPBonus_Num_id1"] = 4500;
		d["moreGame_Switch_1"] = 0;
		// The value 3 is the marker BootWithConfig waits for, proving this config, not a default,
		// was applied.
		d["TapjoyLimei_1"] = 3;
		return json.ToJsonString();
	}

	static void BootWithConfig (string config)
	{
		GameServer.Config = config;
		try
		{
			World.Boot();
			// RunUntil returns false if the condition never held, which fails the test.
			Assert.True(World.RunUntil(() => Game.gameDataManager.hasInternetConnection && World.Data.wwwRecord.TapjoyLimei_1 == 3));
		}
		finally
		{
			GameServer.Config = null;
		}
	}

	static void BootOffline (bool keepProgress)
	{
		string host = Environment.GetEnvironmentVariable("WWW_HOST");
		// Every WWW address is rewritten to this host, so both the connectivity test and the fetch
		// fail.
		Environment.SetEnvironmentVariable("WWW_HOST", "http://127.0.0.1:9");
		try
		{
			World.Boot(keepProgress);
			// The condition is never met, so the world runs the full second and lets both failed
			// requests finish.
			World.RunUntil(() => false, 1f); // the connectivity test and the fetch get their errors
		}
		finally
		{
			Environment.SetEnvironmentVariable("WWW_HOST", host);
		}
	}

	static int Layer (GameObject root, string path) { return root.transform.FindChild(path).gameObject.layer; }
	static string Text (GameObject root, string path) { return root.transform.FindChild(path).GetComponent<SpriteText>().Text; }

	// The switches of a config as the pages show them: promotion (IAP page and club), more games, free button.
	static void AssertApplied (bool promotion, int freeState)
	{
		UIControler ui = World.UI;
		Assert.Equal(promotion ? 1 : 0, Game.IAPPormotion_lanSwitch);
		// With promotion on, the old Buy1 price goes to layer 10 and the new one to 8; without it
		// they swap, while Buy2 keeps its layers either way.
		Assert.Equal(promotion ? 10 : 8, Layer(ui.IAPPage, "Buy1/Old"));
		Assert.Equal(promotion ? 8 : 10, Layer(ui.IAPPage, "Buy1/New/Now"));
		Assert.Equal(promotion ? 8 : 10, Layer(ui.gameClubPage, "IAPBonus/Buy1/New/Now"));
		Assert.Equal(8, Layer(ui.IAPPage, "Buy2/Old"));
		Assert.Equal(10, Layer(ui.IAPPage, "Buy2/New/Now"));
		Assert.Equal(10, Layer(ui.gameMainPage, "MoreGames"));
		Assert.Equal(freeState == 0 ? "Buy coins" : "Free coins", Text(ui.gameClubPage, "FreeButton/control_text"));
		// freeState 0 means the free button reads "Buy coins" and the IAP page's FreeButton is on
		// layer 10; any other value gives "Free coins" and layer 8.
		Assert.Equal(freeState == 0 ? 10 : 8, Layer(ui.IAPPage, "FreeButton"));
	}

	[Fact]
	public void FetchedConfigIsAppliedSavedAndUsedAgainOffline ()
	{
		string os = SystemInfo.operatingSystem;
		SystemInfo.operatingSystem = "iPhone OS 4.2";
		try
		{
			BootWithConfig(Config(2.0f));
		}
		finally
		{
			SystemInfo.operatingSystem = os;
		}
		Assert.Contains("device: _NewVersion(New version,A new version is available. Update now?)", Device.Log);
		AssertApplied(true, 3);
		Assert.Equal("x4500", Text(World.UI.gameClubPage, "IAPBonus/Buy1/New/Now"));
		Assert.Equal(8, Layer(World.UI.gameMainPage, "GetCoin"));
		Assert.Equal("700", World.UI.gameMainPage.transform.FindChild("GetCoin/TotalCoins").GetComponent<UIButton>().Text);
		Assert.Equal(700, World.Data.wwwData.mainPageMoney);
		Assert.Null(World.UI.gameOverPage.transform.FindChild("ShareToSina"));
		Assert.Null(World.UI.gameOverPage.transform.FindChild("ShareToTwitter"));
		Assert.NotNull(World.UI.gameOverPage.transform.FindChild("ShareToFB"));
		// A new GameDataManager reads the saved record, showing the fetched config was persisted.
		Assert.Equal(2.0f, new GameDataManager().gameData.wwwRecord.newVer_latestVer);

		// Offline with saved progress, the stored config still brings the dialog and switches
		// back. GetCoin and ShareToSina, however, come out as in the defaults, not as in the
		// online boot.
		BootOffline(true);
		Assert.False(Game.gameDataManager.hasInternetConnection);
		Assert.Contains("device: _NewVersion(New version,A new version is available. Update now?)", Device.Log);
		AssertApplied(true, 3);
		Assert.Equal(10, Layer(World.UI.gameMainPage, "GetCoin"));
		Assert.NotNull(World.UI.gameOverPage.transform.FindChild("ShareToSina"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void OfflineNewPlayerGetsTheDefaultConfig ()
	{
		// With no saved config and no connection, the pages show the defaults.
		BootOffline(false);
		Assert.False(Game.gameDataManager.hasInternetConnection);
		Assert.DoesNotContain(Device.Log, l => l.Contains("_NewVersion"));
		AssertApplied(false, 0);
		Assert.Equal(10, Layer(World.UI.gameMainPage, "GetCoin"));
		Assert.Equal(0, World.Data.wwwData.mainPageMoney);
		Assert.Empty(Engine.Exceptions);
	}

	// The dialog needs its switch on and a version newer than the app's (1.0).
	[Theory]
	[InlineData(1.0f, 1)]
	[InlineData(2.0f, 0)]
	public void NoNewVersionDialog (float latestVer, int newVerSwitch)
	{
		BootWithConfig(Config(latestVer, newVerSwitch));
		Assert.DoesNotContain(Device.Log, l => l.Contains("_NewVersion"));
		// The latest version is recorded even when no dialog is shown.
		Assert.Equal(latestVer, World.Data.wwwRecord.newVer_latestVer);
	}
}
