using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootReachesTheMainPage ()
	{
		World.Boot();
		Assert.Equal("CrazyClimber", Application.loadedLevelName);
		Assert.Equal(eGameState.GameState_ShowMainPage, Game.gameState);
		Assert.Empty(Engine.Exceptions);
	}

	// The bar follows the level load; Load2 carries it on from the value saved a frame before (half a bar a
	// second), then the main page slides in. The settings file went into ConstantData.
	[Fact]
	public void TheLoadingBarFollowsTheLoadThenTheMainPageSlidesIn ()
	{
		World.Boot(seconds: 0);
		var bars = new List<float>();
		UIProgressBar bar = null;
		World.RunUntil(() => {
			GameObject page = GameObject.Find("LoadingPage");
			UIProgressBar b = page == null ? null : page.GetComponentInChildren<UIProgressBar>();
			if (b != bar) bars.Add(-1);
			if (b != null && bars[bars.Count - 1] != b.Value) bars.Add(b.Value);
			return (bar = b) == null && bars.Count > 2;
		});
		float saved = PlayerPrefs.GetFloat("LoadingbarProgress");
		Assert.Equal(new[] { -1, 0, 0.2f, 0.4f, 0.6f, 0.8f, -1, saved + 0.5f / 30 }, bars.GetRange(0, 8));
		Assert.True(bars[bars.Count - 2] > 0.95f && saved == 0.6f);
		Transform start = World.UI.gameMainPage.transform.FindChild("Start");
		Assert.Equal(657f, start.position.x);
		Engine.Run(1f);
		Assert.Equal((157f, "512345678", 1f, false), (start.position.x, ConstantData.AppID, ConstantData.AppVersion, ConstantData.isTest));
	}

	// A screen a little wider than 2:3 (720x960): the GUI root is stretched by 1.125 and every text is
	// narrowed by it once, a text tagged to keep its place as much as the rest.
	[Fact]
	public void TheScreenFitNarrowsEachTextOnce ()
	{
		Engine.RegisterLevel("CrazyClimber", () => { Scene.BuildGame(); GameObject.Find("ScoreText").tag = "Pos4NoMove"; });
		try { World.Boot(width: 720); } finally { Scene.Register(); }
		Assert.Equal(1.125f, GameObject.Find("GUI").transform.localScale.x);
		Assert.Equal(1 / 1.125f, World.UI.countDownTimer.transform.localScale.x);
		Assert.Equal(1 / 1.125f, World.UI.scoreText.transform.localScale.x);
		Assert.Empty(Engine.Exceptions);
	}
}
