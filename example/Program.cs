// The start: does the engine's part — maps the device stand-in, starts the game-server stand-in, sets an
// iPhone 4 portrait screen, registers the two levels, loads the first one and runs frames.
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		Device.Map (typeof (UIControler).Assembly);
		GameServer.Start ();
		Screen.width = 640;
		Screen.height = 960;
		Scene.Register ();
		Application.LoadLevel ("Loading");
		Engine.Run (5f);
		System.Console.WriteLine ("state: " + Game.gameState + ", coins: " + Game.gameDataManager.gameData.scatteredData.currentTotalCoins);
		GameServer.Stop ();
	}
}
