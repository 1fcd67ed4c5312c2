using UnityEngine;

/// <summary>
/// Lives on any GameObject of the game scene (e.g. the Game root); Game.daoJuManager points at it.
/// Looks nothing up. Runs the hat (HatController): PutOnHat starts it for ConstantData.hatLastTime of
/// the bought hat level; while it is on, accumulatedTime grows with play time (UIControler.UpdateHatBar
/// shows it) and hits only count in collideCount; at keepTime the hat is lost.
/// </summary>
public class DaoJuManager : MonoBehaviour
{
	private HatController hatController = new HatController();

	public HatController GetHatController { get { return hatController; } }

	public bool GetHat
	{
		get { return hatController.getHat; }
		set { hatController.getHat = value; }
	}

	public int CollideCount
	{
		get { return hatController.collideCount; }
		set { hatController.collideCount = value; }
	}

	public void Reset ()
	{
		hatController.Reset();
	}

	public void PutOnHat ()
	{
		hatController.keepTime = ConstantData.hatLastTime[Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel];
		hatController.accumulatedTime = 0f;
		hatController.getHat = true;
	}

	void Update ()
	{
		if (!hatController.getHat || (Game.gameState != eGameState.GameState_Gaming && Game.gameState != eGameState.GameState_Invincible))
		{
			return;
		}
		hatController.accumulatedTime += Time.deltaTime;
		if (hatController.accumulatedTime >= hatController.keepTime)
		{
			hatController.getHat = false;
			hatController.accumulatedTime = 0f;
		}
	}
}
