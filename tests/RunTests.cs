using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static eGameState;
using static ePlayerCommand;
using Object = UnityEngine.Object;

public class RunTests
{
	public static PlayerController PC { get { return Game.playerController; } }
	static GameDataManager GD { get { return Game.gameDataManager; } }
	static UIControler UI { get { return World.UI; } }
	public static Collider Body { get { return Game.player.transform.FindChild("Bip01").collider; } }
	public static string Text (Transform t, string path) { return t.FindChild(path).GetComponent<SpriteText>().Text; }
	public static T[] All<T> () { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	public static void StartRun (int jieZu = 0)
	{
		World.Boot();
		World.Data.settingsData.showTutorial = false;
		World.Data.zhuangBeiCount.jieZuXianDeng = jieZu;
		UI.SendMessage("OnPressedStart");
		Assert.True(World.RunUntil(() => Game.gameState == GameState_Gaming));
	}

	public static void Swipe (float dx, float dy)
	{
		Input.SetTouches(new Touch { position = new Vector2(300, 300), phase = TouchPhase.Began });
		Engine.Step();
		Input.SetTouches(new Touch { position = new Vector2(300 + dx, 300 + dy), phase = TouchPhase.Ended });
		Engine.Step();
	}

	static void Settle () { World.RunUntil(() => PC.currentPlayerState == ePlayerState.PlayerState_StopMoving && PC.commandQueue.Count == 0); }

	public static void ClimbTo (int floor)
	{
		while (GD.lastPlayFloorsNum < floor)
		{
			PC.PushCommand(PlayerCommand_JumpUp);
			Settle();
		}
	}

	[Theory]
	[InlineData(1, false, true)]
	[InlineData(1, true, false)]
	[InlineData(0, false, false)]
	public void StartCountsDownThenOffersOwnedFlyItems (int owned, bool tutorial, bool offered)
	{
		World.Boot();
		World.Data.zhuangBeiCount.jieZuXianDeng = owned;
		World.Data.settingsData.showTutorial = tutorial;
		UI.SendMessage("OnPressedStart");
		Assert.Equal(GameState_CountDownTimer, Game.gameState);
		var shown = new List<string>();
		float t0 = Time.realtimeSinceStartup;
		World.RunUntil(() => {
			if (UI.countDownTimer.Text != shown.LastOrDefault()) shown.Add(UI.countDownTimer.Text);
			return Game.gameState == GameState_Gaming;
		});
		Assert.Equal(new[] { "", "3", "2", "1", "" }, shown);
		Assert.InRange(Time.realtimeSinceStartup - t0, 2.9f, 3.1f);
		Assert.Equal((offered, false, tutorial), (UI.jieZuXianDengBtn.gameObject.active, UI.pingBuQingYunBtn.gameObject.active, UI.tutor.pages[0].active));
		Assert.Empty(Engine.Exceptions);
	}

	// Right and left also climb a floor; up while moving queues a two-floor jump; a tap and a steep
	// downward swipe add nothing. Score = floors under a minute of play, doubled in the second minute.
	[Fact]
	public void SwipesClimbAndFloorsMakeTheScore ()
	{
		StartRun();
		Swipe(100, 10); Settle();
		Assert.Equal((1f, 1), (PC.transform.position.x, PC.floor));
		Swipe(-100, -40); Settle();
		Swipe(0, 100); Engine.Step(); Swipe(5, 100); Settle();
		Swipe(5, 5); Swipe(10, -100); Settle();
		Assert.Equal((0f, 5, 5, "5"), (PC.transform.position.x, PC.floor, GD.lastPlayFloorsNum, UI.scoreText.Text));
		GD.lastPlayTime = 60;
		Engine.Step();
		Assert.Equal(10, GD.lastPlayScore);
	}

	// On a desktop: a held key adds one command; the newest key replaces a queued one; W while moving jumps.
	[Fact]
	public void KeysClimbOnADesktop ()
	{
		SystemInfo.deviceType = DeviceType.Desktop;
		try { StartRun(); }
		finally { SystemInfo.deviceType = DeviceType.Handheld; }
		Input.SetKey(KeyCode.A, true);
		Engine.Run(1f);
		Input.SetKey(KeyCode.A, false);
		Engine.Step();
		Assert.Equal((-1f, 1), (PC.transform.position.x, PC.floor));
		foreach (KeyCode k in new[] { KeyCode.D, KeyCode.W, KeyCode.W }) { Input.PressKey(k); Engine.Step(); Engine.Step(); }
		Settle();
		Assert.Equal((0f, 4), (PC.transform.position.x, PC.floor));
	}

	[Fact]
	public void AtFiftyFloorsTheBannerSlidesIn ()
	{
		StartRun();
		ClimbTo(45);
		Assert.Equal(new Vector3(-700, -260, 2), UI.louCengTiShi.transform.localPosition);
		ClimbTo(50);
		Engine.Run(1f);
		Assert.Equal(("50", -200f), (Text(UI.louCengTiShi.transform, "LouCengNum"), UI.louCengTiShi.transform.position.x));
	}

	// Pieces 8 floors below (spikes 7) go back to their pools and are reused; rows reach 24 above the player.
	[Fact]
	public void PassedPiecesArePooledAndTheWallStaysFilledAbove ()
	{
		Random.seed = 3;
		StartRun();
		ClimbTo(30);
		Wall pooled = Game.infiniteWallManager.wallQueueMap[eWallType.WallType_Normal].Peek();
		Assert.False(pooled.gameObject.active);
		ClimbTo(40);
		float y = PC.transform.position.y;
		Assert.True(pooled.gameObject.active && pooled.transform.position.y > y);
		Assert.All(All<Wall>().Concat<Component>(All<WallEdgeController>()), p => Assert.True(y - p.transform.position.y < 8));
		Assert.All(All<ZhuanQiangCiController>(), p => Assert.True(y - p.transform.position.y < 7));
		Assert.InRange(All<Wall>().Max(w => w.transform.position.y) - y, 23f, 25f);
	}

	// The building places the pickups; one gives the next task, that many floors up; the arrow climbs the
	// ruler; at the target the coins (type 0) or the score (other types) are paid, once. A new run has
	// a fresh building with fresh pickups, one of each type on its first rows.
	[Theory]
	[InlineData(0, 50, 12)]
	[InlineData(1, 0, 1012)]
	public void ATaskPickupIsRewardedAtItsTargetFloor (int type, int coins, int score)
	{
		StartRun();
		GameObject pickup = GameObject.Find("WenHao" + type + "(Clone)");
		Engine.SendMessage(pickup, "OnTriggerEnter", Body);
		Engine.Step();
		Transform page = UI.taskPage.transform;
		Assert.Equal((true, "Leaning Tower of Pisa", "10", 10), (pickup == null, Text(page, "TaskName"), Text(page, "FenShuText"), UI.taskData.famousBuildingData.currentTarget));
		ClimbTo(5);
		Assert.Equal(-161f + 32.2f * PC.floor, UI.tiShiRulerAndJianTou.transform.FindChild("JianTou").localPosition.y, 1);
		ClimbTo(12);
		Assert.Equal((coins, coins, score, false), (World.Data.scatteredData.currentTotalCoins, GD.lastPlayCoinsNum, GD.lastPlayScore, UI.taskData.hasTask));
		UI.SendMessage("OnPressedPause");
		UI.SendMessage("OnPressedGamePausePageRestartBtn");
		UI.SendMessage("OnPressedWarningWindowYes");
		Assert.True(World.RunUntil(() => Game.gameState == GameState_Gaming));
		Assert.Equal(new[] { 0, 1 }, All<WenHaoController>().Select(w => w.taskType).OrderBy(t => t));
	}

	// A fly item is spent and saved, flies its floors onto plain walls, sets the score factor; none owned: nothing.
	[Theory]
	[InlineData("OnPressedJieZuXianDengBtn", 1, 30, 2)]
	[InlineData("OnPressedPingBuQingYunBtn", 1, 100, 3)]
	[InlineData("OnPressedJieZuXianDengBtn", 0, 0, 1)]
	public void AFlyItemFliesItsFloors (string button, int owned, int floors, int factor)
	{
		StartRun();
		World.Data.zhuangBeiCount.jieZuXianDeng = World.Data.zhuangBeiCount.pingBuQingYun = owned;
		UI.SendMessage(button);
		Engine.Run(10f);
		ZhuangBeiCount saved = new GameDataManager().gameData.zhuangBeiCount;
		Assert.Equal((floors, floors * factor, ePlayerState.PlayerState_StopMoving, 0),
			(GD.lastPlayFloorsNum, GD.lastPlayScore, PC.currentPlayerState, button.Contains("JieZu") ? saved.jieZuXianDeng : saved.pingBuQingYun));
		Assert.All(All<Wall>().Where(w => floors > 0 && System.Math.Abs(w.transform.position.y - PC.startPos.y - floors) <= 2),
			w => Assert.Equal(eWallType.WallType_Normal, w.wallType));
	}

	// A hat lasts hatLastTime of its level: the bar empties with it and hits only count.
	[Fact]
	public void TheHatBarRunsDownAndTheHatTakesTheHits ()
	{
		StartRun();
		World.Data.daoJuItemLevel.maoZiLevel = 1;
		ClimbTo(7);
		Engine.SendMessage(Game.player, "OnTriggerEnter", GameObject.Find("HatPickup(Clone)").collider);
		Engine.Run(5f);
		Assert.True(UI.gameHatBarPage.active);
		Assert.Equal(0.5f, UI.gameHatBarPage.transform.FindChild("ProgressBar").GetComponent<UIProgressBar>().Value, 1);
		PC.PushImmediateCommand(PlayerCommand_Hitted);
		Assert.Equal((false, 1), (PC.IsFalling, Game.daoJuManager.CollideCount));
		Engine.Run(5.1f);
		Assert.False(UI.gameHatBarPage.active);
		PC.PushImmediateCommand(PlayerCommand_Hitted);
		Assert.True(PC.IsFalling);
	}
}
