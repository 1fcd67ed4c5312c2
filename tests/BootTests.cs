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
}
