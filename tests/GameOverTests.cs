/*
 * Plays runs through the fall, the revive offer, reviving or declining, and the game-over tally,
 * and checks page texts, coin changes, game state, logged device calls and the save afterwards.
 * Play boots, optionally edits the save and boots again so the game loads the edited values, then
 * waits for the gaming state. Fall forces a hit and waits for the revive page. EndRun sets the
 * run's numbers and then declines the revive straight away.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The fall → revive offer → revive or game over → tally and its buttons.
public class GameOverTests
{
	// Boots (saved progress edited first by `save`) and plays until the countdown is over.
	public static void Play (System.Action<GameData> save = null)
	{
		World.Boot();
		if (save != null)
		{
			save(World.Data);
			// The edit is written to the save and the world boots again with true, so the run
			// starts from the saved values.
			Game.gameDataManager.Save();
			World.Boot(true);
		}
		World.UI.OnPressedStart();
		Assert.True(World.RunUntil(() => Game.gameState == eGameState.GameState_Gaming, 8));
	}

	public static string Text (GameObject page, string path)
	{
		Transform t = page.transform.FindChild(path);
		SpriteText s = t.GetComponent<SpriteText>();
		// A label is either a SpriteText or a UIButton; a path that has neither fails on null.
		return s != null ? s.Text : t.GetComponent<UIButton>().Text;
	}

	static void Fall ()
	{
		// An immediate Hitted command makes the player fall at once, without playing a real
		// collision.
		Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_Hitted);
		Assert.True(World.RunUntil(() => Game.gameState == eGameState.GameState_ShowRebornOrNotPage, 5));
	}

	// The run's numbers set as a run leaves them, then the fall and a declined revive.
	static void EndRun (int floors, int score)
	{
		Game.gameDataManager.lastPlayFloorsNum = floors;
		Game.gameDataManager.lastPlayScore = score;
		World.UI.RebornOrGameOver();
		World.UI.Reborn_Close();
	}

	[Fact]
	public void FallReviveFallAgainAndTimeoutEndsInGameOver ()
	{
		Play(d => d.scatteredData.currentTotalCoins = 700);
		// Twelve climbs 0.3 apart give 12 floors, which the offer then shows as the floor count.
		for (int i = 0; i < 12; i++)
		{
			Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbUp);
			Engine.Run(0.3f);
		}
		Game.gameDataManager.lastPlayCoinsNum = 42;
		Fall();
		GameObject offer = World.UI.rebornPage;
		Engine.Run(1.5f);
		// After 1.5 of waiting, the offer reads floors 12, run coins 42, total 700, revive price
		// 500 and a countdown of 4.
		Assert.Equal(new[] { "12", "42", "700", "500", "4" }, new[] { Text(offer, "LouCengTiShi_Reborn/LouCengNum"),
			Text(offer, "TotalCoins_current"), Text(offer, "TotalCoins"), Text(offer, "TotalCoins_Reborn"), World.UI.txt_rebornTime.Text });

		World.UI.Reborn();
		// The first revive costs 500, so 700 − 500 leaves 200, and the player becomes invincible.
		Assert.Equal(200, World.Data.scatteredData.currentTotalCoins);
		Assert.Equal(eGameState.GameState_Invincible, Game.gameState);
		Assert.False(offer.active);
		Assert.Single(Device.Log, l => l.StartsWith("device: _Flurry_Reborn(0,0-50,"));
		// After 3.5 the invincible state has ended and gaming resumes.
		Engine.Run(3.5f);
		Assert.Equal(eGameState.GameState_Gaming, Game.gameState);

		Fall();
		// The second offer prices the revive at 1000, twice the first.
		Assert.Equal("1000", Text(offer, "TotalCoins_Reborn"));
		// Leaving the second offer unanswered lets its countdown run out into game over.
		Assert.True(World.RunUntil(() => Game.gameState == eGameState.GameState_ShowGameOverPage, 8));
		Engine.Run(4f);
		GameObject over = World.UI.gameOverPage;
		// Score and floors both read 12, run coins 42, and YouBeat and the multiplier read 11% and
		// 1x for this run.
		Assert.Equal(new[] { "12", "12", "42", "11%", "1x" }, new[] { Text(over, "Score"), Text(over, "Floors2"),
			Text(over, "Coins2"), Text(over, "YouBeat1"), Text(over, "MultiplierBackText") });
		Assert.True(over.transform.FindChild("newrecord_0").renderer.enabled);
		Assert.Single(Device.Log, l => l.StartsWith("device: _Flurry_GameOver(42,") && l.Contains(",1,0-50,"));
		// The three reported values are 12, 42 and 12, and the save matches them with one game
		// played and the first achievement unlocked.
		Assert.Equal(new long[] { 12, 42, 12 }, Social.reportedScores.Select(r => r.score));
		GameData saved = new GameDataManager().gameData;
		Assert.Equal(new[] { 12, 42, 12, 1 }, new[] { saved.singleClimbData.highestScore, saved.singleClimbData.mostCoins,
			saved.lifeTimeData.totalFloorCounts, saved.lifeTimeData.totalGameCounts });
		Assert.True(saved.chengJiuStatusData.chengJiuStatusList[0]);

		World.UI.OnPressedGameOverPageRestartGameBtn();
		Assert.Equal(eGameState.GameState_CountDownTimer, Game.gameState);
		Assert.False(over.active);
		Assert.Empty(Engine.Exceptions);
	}
	[Theory]
	[InlineData(499, false)]
	[InlineData(500, true)]
	public void ReviveIsPaidOrRefusedForTheCoinPage (int coins, bool revived)
	{
		// 500 is exactly the first revive price: 500 pays and leaves 0, while 499 opens the IAP
		// page, keeps its coins and counts no revive.
		Play(d => d.scatteredData.currentTotalCoins = coins);
		Fall();
		World.UI.Reborn();
		Assert.Equal(revived ? eGameState.GameState_Invincible : eGameState.GameState_ShowIAPPage, Game.gameState);
		Assert.Equal(revived ? 0 : coins, new GameDataManager().gameData.scatteredData.currentTotalCoins);
		Assert.Equal(revived ? 1 : 0, Game.gameDataManager.rebornTimesInLastGame);
	}

	[Theory]
	[InlineData(100, false)]
	[InlineData(101, true)]
	public void NewRecordOnlyWhenTheBestIsBeaten (int score, bool record)
	{
		Play(d => d.singleClimbData.highestScore = 100);
		EndRun(5, score);
		// 100 only ties the saved best and is no record, while 101 beats it; in both cases the
		// saved highest then equals the score.
		Assert.Equal(record, World.UI.gameOverPage.transform.FindChild("newrecord_2").renderer.enabled);
		Assert.Equal(score, new GameDataManager().gameData.singleClimbData.highestScore);
	}

	// Runs above reviewFloor (100) count toward the review prompt; when it falls due the ad is skipped.
	[Theory]
	[InlineData(101, true)]
	[InlineData(100, false)]
	public void ReviewPromptAfterLongRunsElseFlurryAdOnItsInterval (int floors, bool review)
	{
		// Review counter 4 and ad counter 3: at 101 floors the rate window shows, review resets to
		// 0 and the ad counter stays 3; at 100 the review count stays 4, the ad shows and its
		// counter resets to 0.
		Play(d => { d.wwwData.playTimesForReview = 4; d.wwwData.playTimesForFlurryAd = 3; });
		EndRun(floors, 0);
		Engine.Run(2f);
		Assert.Equal(review, Device.Log.Contains("device: _ShowRateWindow()"));
		Assert.Equal(!review, Device.Log.Contains("device: _ShowFlurryAd()"));
		WwwData saved = new GameDataManager().gameData.wwwData;
		Assert.Equal(new[] { review ? 0 : 4, review ? 3 : 0 }, new[] { saved.playTimesForReview, saved.playTimesForFlurryAd });
	}

	[Theory]
	[InlineData(0, 0, "0", "0%")]
	[InlineData(10, 999, "999", "10%")]
	[InlineData(99999, 1000, "1,000", "99%")]
	[InlineData(100000, 1000000000, "1,000,000,000", "100%")]
	public void TallyScoreWithCommasAndYouBeatPercentage (int floors, int score, string scoreText, string beat)
	{
		Play();
		EndRun(floors, score);
		Engine.Run(2.5f);
		Assert.Equal(new[] { scoreText, beat }, new[] { Text(World.UI.gameOverPage, "Score"), Text(World.UI.gameOverPage, "YouBeat1") });
	}

	[Fact]
	public void GameOverClubAndMainPageButtons ()
	{
		Play();
		EndRun(3, 3);
		World.UI.OnPressedGameOverGameClubPageBtn();
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);
		Assert.True(World.UI.gameClubPage.active);
		World.UI.OnPressedGameClubBackBtn();
		// The club opened from game over returns to game over.
		Assert.Equal(eGameState.GameState_ShowGameOverPage, Game.gameState);
		Engine.Run(0.5f);
		World.UI.OnPressedGameOverGameMainPageBtn();
		// The main page button needs the half-second run before the state is the main page.
		Engine.Run(0.5f);
		Assert.Equal(eGameState.GameState_ShowMainPage, Game.gameState);
		Assert.False(World.UI.gameOverPage.active);
		Assert.True(World.UI.gameMainPage.active);
		Assert.Empty(Engine.Exceptions);
	}
}
