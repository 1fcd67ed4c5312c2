/*
 * Tests for hazards and pausing during a run: a window that drops an object, a wall whose thrown
 * objects are pooled by the wall manager, pause and resume, the warning window, and progress kept
 * across a reboot. Each test starts with RunTests.StartRun, which boots a fresh world and steps
 * until the game is in Gaming state. Frames advance through Engine.Step and Engine.Run, and game
 * code is reached through SendMessage. All tests share the static Game and World state, so each
 * one builds its own objects after the boot.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static eGameState;
using static RunTests;

public class RunHazardTests
{
	// Opens 2 degrees a frame, past 90 drops a copy of its object; pause freezes it; the next opening reuses it.
	[Fact]
	public void AWindowDropsItsObjectFreezesItOnPauseAndReusesIt ()
	{
		StartRun();
		GameObject w = new GameObject("W"), pot = new GameObject("Pot", typeof(Renderer), typeof(Rigidbody));
		new GameObject("LeftWindow", typeof(Renderer)).transform.parent = w.transform;
		new GameObject("RightWindow", typeof(Renderer)).transform.parent = w.transform;
		// The pot is only the template; keeping it inactive leaves just its clone, named
		// "Pot(Clone)", to be found among the Rigidbodies.
		pot.active = false;
		w.transform.position = new Vector3(0, 30, 1);
		w.AddComponent<OpenWindowControler>().droppingObjPrefab = pot;
		// At 2 degrees a frame, 45 steps reach exactly 90, which is not yet past 90, so no clone
		// exists; the 46th step reaches 92 and drops it.
		for (int i = 0; i < 45; i++) Engine.Step();
		Assert.DoesNotContain(All<Rigidbody>(), r => r.name == "Pot(Clone)");
		Engine.Step();
		Rigidbody drop = All<Rigidbody>().Single(r => r.name == "Pot(Clone)");
		// The window sits at y 30, z 1, so the clone must already be below it, falling at 10 or
		// faster, and in front at z -1.
		Assert.True(drop.velocity.y <= -10 && drop.transform.position.y < 30 && drop.transform.position.z == -1);
		Game.gameState = GameState_ShowPausePage;
		// One step lets the pause take hold before the height is read, so the second of play that
		// follows must change nothing.
		Engine.Step();
		float y = drop.transform.position.y;
		Engine.Run(1f);
		Assert.Equal((y, 0f), (drop.transform.position.y, drop.velocity.y));
		Game.gameState = GameState_Gaming;
		Engine.Step();
		Assert.True(drop.velocity.y < -10 && drop.useGravity);
		// The object only comes back above 25 when the window opens again, and the next line shows
		// it is still the first clone.
		Assert.True(World.RunUntil(() => drop.transform.position.y > 25));
		Assert.Same(drop, All<Rigidbody>().Single(r => r.name == "Pot(Clone)"));
	}

	// ThrowObj copies one of MoTian's objects (0-3): it swings out for 0.5 s, then drops at 5/s; PostAnimation
	// pools it after 2 s and replays; the next throw reuses it; ResetAnimationState pools it, wall off.
	// Touching the player it makes the player fall; the revive offer follows.
	[Fact]
	public void ThrownObjectsArcFallArePooledAndHitThePlayer ()
	{
		StartRun();
		GameObject wall = new GameObject("MoTian", typeof(Animation));
		wall.AddComponent<Wall>().wallType = eWallType.WallType_MoTianNobodyKaiChuang;
		// The controller needs a clip to play: after one step the animation must be running.
		wall.animation.clip = new AnimationClip { name = "Open" };
		// Thrown copies are made children of DroppingObj, which is why GetChild(0) finds them.
		Transform holder = new GameObject("DroppingObj").transform;
		holder.parent = wall.transform;
		wall.AddComponent<NoBodyKaiChuangAnimationController>();
		wall.transform.position = new Vector3(0, 10, 1);
		Engine.Step();
		Assert.True(wall.animation.isPlaying);
		Engine.SendMessage(wall, "ThrowObj");
		Transform thrown = holder.GetChild(0);
		Assert.Matches("^Obj[0-3]\\(Clone\\)$", thrown.name);
		for (int i = 0; i < 16; i++) Engine.Step();
		Assert.Equal(-2f, thrown.localPosition.z, 1);
		Assert.Equal(-1.4f, thrown.localPosition.y, 1);
		Engine.Run(1f);
		// After the swing y is -1.4; one more second at 5/s gives -1.4 - 5 = -6.4.
		Assert.Equal(-6.4f, thrown.localPosition.y, 0);
		var pool = Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MoTianNobodyKaiChuang];
		Engine.SendMessage(wall, "PostAnimation");
		// At 1.9 s the 2 s delay after PostAnimation has not run out, so the pool is still empty.
		Engine.Run(1.9f);
		Assert.Empty(pool);
		Engine.Run(0.2f);
		Assert.Equal((1, false, true), (pool.Count, thrown.gameObject.active, wall.animation.isPlaying));
		Engine.SendMessage(wall, "ThrowObj");
		// The second throw takes the pooled Transform back out rather than making a new copy.
		Assert.Same(thrown, holder.GetChild(0));
		// The trigger is sent from the thrown object's first child, with the player's Bip01
		// collider as the other side.
		Engine.SendMessage(thrown.GetChild(0).gameObject, "OnTriggerEnter", Body);
		Assert.True(PC.IsFalling);
		Engine.Run(1.6f);
		Assert.Equal(GameState_ShowRebornOrNotPage, Game.gameState);
		Engine.SendMessage(wall, "ResetAnimationState");
		// The count is 1 again because the reused object goes back into the pool, while the wall
		// itself is switched off.
		Assert.Equal((1, false), (pool.Count, wall.active));
		Assert.Empty(Engine.Exceptions);
	}

	// Pause stops time and input; resume counts down 3 s, then protects the player for 1 s.
	[Fact]
	public void PauseFreezesAndResumeCountsDownThenProtects ()
	{
		StartRun();
		// Four floors give the pause page a score other than zero to show.
		ClimbTo(4);
		World.UI.SendMessage("OnPressedPause");
		Engine.Run(0.5f);
		Transform page = World.UI.pausePage.transform;
		Assert.Equal((GameState_ShowPausePage, "4", "4"), (Game.gameState, Text(page, "Score"), Text(page, "Floors2")));
		// In play this swipe would climb a floor; the floor staying at 4 shows that input is
		// ignored while paused.
		Swipe(0, 100);
		Engine.Run(1f);
		Assert.Equal(4, PC.floor);
		World.UI.SendMessage("OnPressedResume");
		Assert.True(World.RunUntil(() => Game.gameState == GameState_Gaming));
		// The hit comes right after resume, inside the 1 s of protection, so the player does not
		// fall.
		PC.PushImmediateCommand(ePlayerCommand.PlayerCommand_Hitted);
		Assert.Equal((1f, false), (Time.timeScale, PC.IsFalling));
		Engine.Run(1.1f);
		PC.PushImmediateCommand(ePlayerCommand.PlayerCommand_Hitted);
		Assert.True(PC.IsFalling);
	}

	// The warning window: No goes back to the pause page; Yes restarts the run or quits to the main page.
	[Theory]
	[InlineData("OnPressedGamePausePageRestartBtn", GameState_CountDownTimer, 8)]
	[InlineData("OnPressedGamePausePageMainPageBtn", GameState_ShowMainPage, 10)]
	public void TheWarningWindowRestartsOrQuits (string button, eGameState after, int restartTxtLayer)
	{
		StartRun();
		ClimbTo(4);
		World.UI.SendMessage("OnPressedPause");
		World.UI.SendMessage(button);
		// The warning window's first restart text is on layer 8 for Restart and 10 for Main page;
		// the same number then picks the expected floor and whether any walls remain.
		Assert.Equal((true, restartTxtLayer), (World.UI.warningWindow.active, World.UI.warningWindow_restartTxt[0].layer));
		World.UI.SendMessage("OnPressedWarningWindowNo");
		Assert.Equal(GameState_ShowPausePage, Game.gameState);
		World.UI.SendMessage(button);
		World.UI.SendMessage("OnPressedWarningWindowYes");
		Engine.Run(0.2f);
		// A restart counts down again from floor 0; quitting keeps the floor at 4. Either way the
		// time scale is back at 1.
		Assert.Equal((after, 1f, false, restartTxtLayer == 8 ? 0 : 4), (Game.gameState, Time.timeScale, World.UI.pausePage.active, PC.floor));
		Assert.Equal(restartTxtLayer == 10, All<Wall>().Length == 0);
	}

	[Fact]
	public void ProgressSurvivesARestart ()
	{
		StartRun(jieZu: 2);
		// Touching the type-0 pickup starts a coin task; the fly item then carries the player past
		// its target within the 4 s.
		Engine.SendMessage(GameObject.Find("WenHao0(Clone)"), "OnTriggerEnter", Body);
		World.UI.SendMessage("OnPressedJieZuXianDengBtn");
		Engine.Run(4f);
		World.UI.SendMessage("OnPressedPause");
		// keepProgress skips PlayerPrefs.DeleteAll, so the new engine reads back the 50 coins, the
		// one item left and the use flag.
		World.Boot(keepProgress: true);
		Assert.Equal((50, 1, 1, GameState_ShowMainPage), (World.Data.scatteredData.currentTotalCoins, World.Data.zhuangBeiCount.jieZuXianDeng, World.Data.scatteredData.useJieZuXianDeng, Game.gameState));
	}
}
