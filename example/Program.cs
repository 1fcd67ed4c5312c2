// The start: does the engine's part — maps the device stand-in, starts the game-server stand-in, sets an
// iPhone 4 portrait screen, registers the two levels (Scene), loads the first one, runs frames, feeds input
// (touch swipes, button presses sent as the buttons would, animation events, trigger contacts) — and plays
// one run from boot to the revive offer, printing what the game did. Progress goes to a fresh folder, so
// every start is a new player. Contacts the host reports: the player with the task pickups and with
// dropped objects (what the windows throw or drop); the climb keeps to the right column, away from the
// windows' line, except to take the pickup and, at the end, to stand under a throw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Program {
	static PlayerController pc { get { return Game.playerController; } }
	static GameDataManager data { get { return Game.gameDataManager; } }
	static UIControler ui { get { return Game.uiController; } }
	static string state = "";
	static int floor = -1;
	static bool task;
	static float frameTime = 1f / 30f;
	static Dictionary<Animation, bool> thrown = new Dictionary<Animation, bool> ();
	static HashSet<GameObject> seen = new HashSet<GameObject> (), touching = new HashSet<GameObject> ();

	public static void Main (string[] args) {
		string prefs = Path.Combine (Path.GetTempPath (), "climber-example");
		if (Directory.Exists (prefs)) Directory.Delete (prefs, true);
		Environment.SetEnvironmentVariable ("PLAYERPREFS_DIR", prefs);
		Random.seed = 7;
		Debug.Output = null;
		Device.Map (typeof (UIControler).Assembly);
		GameServer.Start ();
		Screen.width = 640;
		Screen.height = 960;
		Scene.Register ();

		Say ("boot: loading page");
		Application.LoadLevel ("Loading");
		float bar = -1;
		string level = "";
		while (Game.uiController == null || GameObject.Find ("LoadingPage") != null) {
			Frame ();
			GameObject page = GameObject.Find ("LoadingPage");
			UIProgressBar b = page == null ? null : page.GetComponentInChildren<UIProgressBar> ();
			if (b != null && (b.Value - bar >= 0.2f || level != Application.loadedLevelName)) {
				bar = b.Value;
				level = Application.loadedLevelName;
				Say ("loading bar " + bar.ToString ("0.00") + " (level " + level + ")");
			}
		}
		Say ("loading bar full: loading page gone");
		Transform start = ui.gameMainPage.transform.FindChild ("Start");
		Say ("main page slides in: Start button at x " + start.position.x);
		Frames (1f);
		Say ("main page in place: Start button at x " + start.position.x);

		Say ("press: Cheat (debug button, +10000 coins, tutorial off)");
		GUI.Click ("Cheat");
		Frame ();
		Say ("coins " + data.gameData.scatteredData.currentTotalCoins);
		Press ("OnPressedJieZuXianDengBuyBtn");
		Say ("fly items owned: " + data.gameData.zhuangBeiCount.jieZuXianDeng + ", coins " + data.gameData.scatteredData.currentTotalCoins);

		Press ("OnPressedStart");
		string shown = "";
		while (Game.gameState == eGameState.GameState_CountDownTimer) {
			if (ui.countDownTimer.Text != shown && ui.countDownTimer.Text != "") Say ("countdown " + (shown = ui.countDownTimer.Text));
			Frame ();
		}
		Say ("fly button offered: " + ui.jieZuXianDengBtn.gameObject.active);

		Swipe ("right", 120, 0);
		Swipe ("up", 0, 120);
		Frames (0.1f);
		Swipe ("up while moving (jump)", 0, 120);
		// The building placed the task pickups on its rows: climb to the floor below the first one.
		int at = Floor (Pickups ().First (g => g.GetComponent<WenHaoController> ().taskType == 0));
		Say ("task pickup placed at floor " + at);
		ClimbTo (at - 3);
		while (data.lastPlayFloorsNum < at - 1) Move ("up", 0, 120);
		// Looks up first: waits while something falls in the windows' line above.
		for (int i = 0; i < 150 && Falling ().Any (g => Math.Abs (g.transform.position.x) < 0.5f && g.transform.position.y - pc.transform.position.y is > -1 and < 10); i++) Frame ();
		Move ("left, onto the pickup", -120, 0);
		Say ("task: " + Text (ui.taskPage.transform, "TaskName") + ", " + Text (ui.taskPage.transform, "FenShuText") + " floors, to floor " + ui.taskData.famousBuildingData.currentTarget);
		Move ("right", 120, 0);
		ClimbTo (26);

		Press ("OnPressedJieZuXianDengBtn");
		Frames (3.5f);
		Say ("landed: floor " + data.lastPlayFloorsNum + ", banner shows floor " + ui.louCengTiShi.transform.FindChild ("LouCengNum").GetComponent<SpriteText> ().Text);

		Press ("OnPressedPause");
		Frames (0.5f);
		Transform p = ui.pausePage.transform;
		Say ("pause page: score " + Text (p, "Score") + ", floors " + Text (p, "Floors2") + ", coins " + Text (p, "Coins2") + ", timeScale " + Time.timeScale);
		Press ("OnPressedResume");
		while (Game.gameState == eGameState.GameState_CountDownTimer) Frame ();

		// Climb on until a thrown object falls in the windows' line just above, then step under it.
		for (int i = 0; i < 40 && Game.gameState == eGameState.GameState_Gaming && !pc.IsFalling; i++) {
			GameObject drop = Falling ().FirstOrDefault (g => g.rigidbody == null && g.transform.position.y - pc.transform.position.y > 1 && g.transform.position.y - pc.transform.position.y < 6);
			if (drop != null) {
				Swipe ("left, under the falling " + drop.transform.parent.name, -120, 0);
				Frames (2f);
				break;
			}
			Swipe ("up", 0, 120);
			Frames (0.3f);
		}
		Frames (2f);
		Transform r = ui.rebornPage.transform;
		Say ("revive offer: floor " + Text (r, "LouCengTiShi_Reborn/LouCengNum") + ", cost " + r.FindChild ("TotalCoins_Reborn").GetComponent<UIButton> ().Text
			+ " coins, seconds left " + ui.txt_rebornTime.Text);

		// The ending: the revive offer is left to run out, so the run ends in game over; the tally counts up.
		while (Game.gameState == eGameState.GameState_ShowRebornOrNotPage) Frame ();
		Frames (5f);
		Transform o = ui.gameOverPage.transform;
		Say ("game over: score " + Text (o, "Score") + ", floors " + Text (o, "Floors2") + ", coins " + Text (o, "Coins2") + ", you beat "
			+ Text (o, "YouBeat1") + ", bonus " + Text (o, "MultiplierBackText") + ", new record " + o.FindChild ("newrecord_0").renderer.enabled
			+ ", total coins " + Text (o, "TotalCoins/txt"));
		GameData saved = new GameDataManager ().gameData;
		Say ("saved: best score " + saved.singleClimbData.highestScore + ", best floor " + saved.singleClimbData.highestFloor + ", games "
			+ saved.lifeTimeData.totalGameCounts + ", awards earned " + saved.chengJiuStatusData.chengJiuStatusList.Count (b => b));
		Say ("analytics report: " + Device.Log.Last (l => l.Contains ("_Flurry_GameOver")));
		foreach (var s in Social.reportedScores) Say ("leaderboard report: " + s.board + " = " + s.score);

		foreach (string line in Device.Log) Console.WriteLine (line);
		foreach (Exception e in Engine.Exceptions) Console.WriteLine ("script error: " + e.Message);
		GameServer.Stop ();
	}

	static void Say (string s) { Console.WriteLine (s); }
	static string Text (Transform t, string path) { return t.FindChild (path).GetComponent<SpriteText> ().Text; }

	static void Press (string handler) {
		Say ("press: " + handler);
		ui.SendMessage (handler);
		Frame ();
	}

	// A swipe on the screen: the touch begins in one frame and ends, moved, in the next.
	static void Swipe (string what, float dx, float dy) {
		Say ("swipe " + what);
		Vector2 from = new Vector2 (320, 300);
		Input.SetTouches (new Touch { position = from, phase = TouchPhase.Began });
		Frame ();
		Input.SetTouches (new Touch { position = from + new Vector2 (dx, dy), phase = TouchPhase.Ended });
		Frame ();
	}

	static void Move (string what, float dx, float dy) {
		Swipe (what, dx, dy);
		while (pc.currentPlayerState != ePlayerState.PlayerState_StopMoving && !pc.IsFalling) Frame ();
	}

	static void ClimbTo (int target) {
		while (data.lastPlayFloorsNum < target && !pc.IsFalling) {
			if (pc.commandQueue.Count > 0) { Frame (); continue; }
			Swipe ("up", 0, 120);
			Frames (0.1f);
		}
		while (pc.currentPlayerState != ePlayerState.PlayerState_StopMoving && !pc.IsFalling) Frame ();
	}

	static void Frames (float seconds) {
		for (float t = 0; t < seconds - 1e-4f; t += frameTime) Frame ();
	}

	// One engine frame, then what the engine does after it: trigger contacts and animation events.
	static void Frame () {
		Engine.Step (frameTime);
		System.Threading.Thread.Sleep (1);
		if (Game.player != null && Game.infiniteWallManager != null) {
			Collider body = Game.player.transform.FindChild ("Bip01").collider;
			foreach (GameObject g in Pickups ().Concat (Falling ()).ToArray ())
				if (!Meets (g)) touching.Remove (g);
				else if (touching.Add (g)) {
					Say ("contact: player and " + (g.transform.parent != null ? g.transform.parent.name : g.name));
					Engine.SendMessage (g, "OnTriggerEnter", body);
					Engine.SendMessage (Game.player, "OnTriggerEnter", g.collider);
				}
			Windows ();
		}
		Report ();
	}

	static IEnumerable<GameObject> Pickups () {
		return Object.FindObjectsOfType (typeof (WenHaoController)).Cast<WenHaoController> ().Select (w => w.gameObject).Where (g => g.active);
	}

	// Dropped objects: what the no-body windows throw (NoBodyDroppingObj's child) and what OpenWindowControler drops.
	static IEnumerable<GameObject> Falling () {
		foreach (FallingObjTrigger f in Object.FindObjectsOfType (typeof (FallingObjTrigger)))
			if (f.gameObject.active && (f.rigidbody != null || f.transform.parent != null && f.transform.parent.GetComponent<NoBodyDroppingObj> () != null))
				yield return f.gameObject;
	}

	static bool Meets (GameObject g) {
		Vector3 a = g.transform.position, b = Game.player.transform.position;
		return Math.Abs (a.x - b.x) < 0.5f && Math.Abs (a.y - b.y) < 0.5f;
	}

	// The window clips' events: ThrowObj once a clip plays, PostAnimation when it has ended.
	static void Windows () {
		foreach (NoBodyKaiChuangAnimationController w in Object.FindObjectsOfType (typeof (NoBodyKaiChuangAnimationController))) {
			if (!w.gameObject.active) continue;
			Animation anim = w.animation;
			bool was;
			thrown.TryGetValue (anim, out was);
			if (anim.isPlaying && !was) {
				thrown [anim] = true;
				Engine.SendMessage (w.gameObject, "ThrowObj");
			} else if (!anim.isPlaying && was) {
				thrown [anim] = false;
				Engine.SendMessage (w.gameObject, "PostAnimation");
			}
		}
		foreach (GameObject g in Falling ())
			if (seen.Add (g))
				Say ("window at floor " + Floor (g) + (g.rigidbody != null ? " opens and drops " + g.name : " throws " + g.transform.parent.name));
	}

	static int Floor (GameObject g) { return (int)Math.Round (g.transform.position.y - pc.startPos.y); }

	static void Report () {
		if (Game.uiController == null) return;
		string s = Game.gameState.ToString ();
		ePlayerState ps = pc.currentPlayerState;
		if (ps == ePlayerState.PlayerState_Falling || ps == ePlayerState.PlayerState_Flying || ps == ePlayerState.PlayerState_Landing) s += ", player " + ps;
		if (s != state) Say ("state: " + (state = s));
		if (task && !ui.taskData.hasTask) Say ("task reached: " + ui.taskPage.transform.FindChild ("Title").GetComponent<UIButton> ().Text + ", +" + ui.taskPage.transform.FindChild ("JinBiShu").GetComponent<UIButton> ().Text + " coins");
		task = ui.taskData.hasTask;
		if (data.lastPlayFloorsNum != floor && Game.gameState != eGameState.GameState_ShowMainPage) {
			floor = data.lastPlayFloorsNum;
			if (pc.currentPlayerState != ePlayerState.PlayerState_Flying || floor % 10 == 0)
				Say ("floor " + floor + " score " + data.lastPlayScore + " coins " + data.lastPlayCoinsNum);
		}
	}
}
