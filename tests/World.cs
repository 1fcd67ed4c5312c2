// Test helper: starts the game as example/ does (levels built by Scene, device stand-in mapped, server
// stand-in on 127.0.0.1), on a fresh engine, with saved progress kept in a folder of the test run.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	static World ()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Path.Combine(Path.GetTempPath(), "climber-tests-" + Environment.ProcessId));
		// A port of this run's own on 127.0.0.1, so test runs side by side do not share one server.
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		Environment.SetEnvironmentVariable("WWW_HOST", "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port);
		probe.Stop();
		Device.Map(typeof(UIControler).Assembly);
		GameServer.Start();
		Scene.Register();
	}

	// A new engine and, unless keepProgress, a new player; loads the loading level and runs until the main page is up.
	public static void Boot (bool keepProgress = false, float seconds = 6f, int width = 640)
	{
		Engine.Reset();
		if (!keepProgress)
			PlayerPrefs.DeleteAll();
		Device.Clear();
		Device.StoreKitPays = false;
		GameServer.AcceptVerify = false;
		Debug.Output = null;
		Screen.width = width;
		Screen.height = 960;
		Application.LoadLevel("Loading");
		Engine.Run(seconds);
		// The connectivity test and the remote config answer in real time: the game has them before the test goes on.
		RunUntil(() => WWW.inFlight == 0);
		Engine.Step();
	}

	// Steps frames until the condition holds (giving WWW answers real time to arrive) or the time runs out.
	public static bool RunUntil (Func<bool> done, float seconds = 10f)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			if (DateTime.Now > end)
				return false;
			Engine.Step();
			System.Threading.Thread.Sleep(1);
		}
		return true;
	}

	public static UIControler UI { get { return Game.uiController; } }
	public static GameData Data { get { return Game.gameDataManager.gameData; } }
}
