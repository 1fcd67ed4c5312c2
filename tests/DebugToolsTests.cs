/*
 * Boots the world, presses the cheat button and checks that the coins rise by 10000 in memory, on
 * the club page counter and in a freshly loaded save, and that the tutorial is switched off. The
 * second test builds a bare scene with a camera that carries the example component and checks that
 * only the collider under the mouse is printed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The cheat button and example.cs.
public class DebugToolsTests
{
	[Fact]
	public void CheatGivesCoinsTurnsTheTutorialOffAndSaves ()
	{
		World.Boot();
		int coins = World.Data.scatteredData.currentTotalCoins;
		GUI.Click("Cheat");
		// One engine step lets the click's handler run before the checks.
		Engine.Step();
		Assert.Equal(coins + 10000, World.Data.scatteredData.currentTotalCoins);
		Assert.Equal((coins + 10000).ToString(), World.UI.gameClubPage.transform.FindChild("TotalCoins").GetComponent<UIButton>().Text);
		// A new GameDataManager reads the save again, so the check proves the coins were written
		// and not only held in memory.
		GameData saved = new GameDataManager().gameData;
		Assert.Equal(coins + 10000, saved.scatteredData.currentTotalCoins);
		Assert.False(saved.settingsData.showTutorial);
	}

	[Fact]
	public void ExamplePrintsTheColliderUnderTheMouse ()
	{
		Engine.Reset();
		Screen.width = 640;
		Screen.height = 960;
		List<string> log = new List<string>();
		Debug.Output = log.Add;
		GameObject cam = new GameObject("UICamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<example>();
		GameObject crate = new GameObject("Crate");
		crate.AddComponent<BoxCollider>();
		crate.transform.position = new Vector3(2, 1, 5);
		// 960 pixels span the camera's 10 units: (2, 1) is at pixel (512, 576).
		Input.mousePosition = new Vector3(512, 576, 0);
		Engine.Step();
		// A second step with the mouse over empty space must print nothing, so the log holds
		// exactly one name.
		Input.mousePosition = new Vector3(100, 100, 0);
		Engine.Step();
		Debug.Output = null;
		Assert.Equal(new[] { "Crate" }, log);
	}
}
