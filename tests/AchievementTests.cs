/*
 * Drives the achievements screen through the game's own UI handlers on a booted world. The test
 * first seeds stats and one earned award, saves them and boots again, so the page reads them back
 * from the save. Opening the page runs the award checks and writes the results. The tab buttons
 * then switch the game state and which sub-page is active, and back returns to the main page. A
 * short climb afterwards must score as expected. The theory probes the 80-floor award at 79 and 80
 * floors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stats page, the award checks started by name, the bonus multiplier, tabs and back.
public class AchievementTests
{
	/// <summary>
	/// Text of the Name label on the list item at index i; an award not yet earned shows its name
	/// with a grey colour prefix "[#a0a0a0ff]".
	/// </summary>
	static string Name (int i)
	{
		return ((UIListItemContainer)World.UI.gameChengJiuPage.GetItem(i)).transform.FindChild("Name").GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void StatsPageTabsBackAndTheBonusFeedsTheScore ()
	{
		World.Boot();
		GameData d = World.Data;
		d.singleClimbData.highestScore = 1234567;
		d.singleClimbData.highestFloor = 321;
		d.singleClimbData.mostCoins = 88;
		d.lifeTimeData.totalFloorCounts = 900;
		d.lifeTimeData.totalGameCounts = 5;
		d.scatteredData.currentTotalCoins = 4321;
		d.chengJiuStatusData.chengJiuStatusList[3] = true;	// 101 floors, 2 points
		// Save before rebooting with true so the seeded values come back from the saved data
		// rather than from memory.
		Game.gameDataManager.Save();
		World.Boot(true);

		World.UI.OnPressedAchievements();
		Assert.Equal(eGameState.GameState_ShowAchievementsPage, Game.gameState);
		GameObject page = World.UI.gameChengJiuAndChengJiPage;
		// The highest score is shown grouped with commas, while the coin total of 4321 is shown
		// without them.
		Assert.Equal(new[] { "1,234,567", "321", "88", "900", "5", "4321" }, new[] { "ToppestScore", "HighestFloor", "MostCoins",
			"TotalFloors", "TotalGames", "CoinNum" }.Select(n => GameOverTests.Text(page, "GameChengJiPage/" + n)));
		// One game and two games played are earned now (1 point each), beside the saved 2 points.
		Assert.Equal("4x", GameOverTests.Text(page, "GameChengJiuPage/ChengJiuJiaChengRight"));
		Assert.False(Name(1).StartsWith("[#a0a0a0ff]"));
		Assert.StartsWith("[#a0a0a0ff]", Name(2));
		// A fresh GameDataManager reads the saved data, so this proves the two earned awards were
		// written, not only set in memory; index 2 stays unearned.
		Assert.Equal(new[] { true, true, false, true }, new GameDataManager().gameData.chengJiuStatusData.chengJiuStatusList[..4]);

		World.UI.OnPressedChengJiuBtn();
		Assert.Equal(eGameState.GameState_ShowChengJiuPage, Game.gameState);
		Assert.True(page.transform.FindChild("GameChengJiuPage").gameObject.active);
		Assert.False(page.transform.FindChild("GameChengJiPage").gameObject.active);
		World.UI.OnPressedChengJiBtn();
		Assert.Equal(eGameState.GameState_ShowAchievementsPage, Game.gameState);
		Assert.True(page.transform.FindChild("GameChengJiPage").gameObject.active);
		World.UI.OnPressedChengJiuBtn();
		World.UI.OnPressedBack();
		Assert.Equal(eGameState.GameState_ShowMainPage, Game.gameState);
		// Half a second lets the page change finish before the main page's active flag is checked.
		Engine.Run(0.5f);
		Assert.True(World.UI.gameMainPage.active);

		World.UI.OnPressedStart();
		Assert.True(World.RunUntil(() => Game.gameState == eGameState.GameState_Gaming, 8));
		for (int i = 0; i < 3; i++)
		{
			Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbUp);
			Engine.Run(0.3f);
		}
		// A little more time lets the last climb settle before the floors and score are read.
		Engine.Run(0.1f);
		// Three climb commands give 3 floors and a score of 15, 5 per floor.
		Assert.Equal(new[] { 3, 3 * 5 }, new[] { Game.gameDataManager.lastPlayFloorsNum, Game.gameDataManager.lastPlayScore });
		Assert.Empty(Engine.Exceptions);
	}

	// The last run's floors as the run left them; the 80-floor award (1 point) needs 80 exactly or more.
	[Theory]
	[InlineData(79, false)]
	[InlineData(80, true)]
	public void FloorAwardEarnedAtItsThresholdNotBelow (int floors, bool earned)
	{
		World.Boot();
		// Only the last run's floor count is set; no run is played.
		Game.gameDataManager.lastPlayFloorsNum = floors;
		World.UI.OnPressedAchievements();
		Assert.Equal(earned, new GameDataManager().gameData.chengJiuStatusData.chengJiuStatusList[2]);
		Assert.Equal(!earned, Name(2).StartsWith("[#a0a0a0ff]"));
		// After a fresh boot nothing else is earned, so the multiplier is this award's single
		// point or none.
		Assert.Equal(earned ? "1x" : "0x", GameOverTests.Text(World.UI.gameChengJiuAndChengJiPage, "GameChengJiuPage/ChengJiuJiaChengRight"));
	}
}
