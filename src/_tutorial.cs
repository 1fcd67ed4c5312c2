using UnityEngine;

/// <summary>
/// Lives on the tutorial root object (UIControler.tutor). Its children, in order, are the pages (at least
/// 4; pages 0 and 3 have a child "PlayerAvartar" with a UIButton). When the setting showTutorial is on,
/// Restart shows page 0 and each page stays pageTime seconds of play; the pages hide when the tutorial
/// ends or the run leaves for the game-over or main page.
/// </summary>
public class _tutorial : MonoBehaviour
{
	public GameObject[] pages;
	public float pageTime = 3f;
	public int currentPage = -1;
	private float shownTime;

	void Awake ()
	{
		pages = new GameObject[transform.childCount];
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i] = transform.GetChild(i).gameObject;
		}
	}

	public void Restart ()
	{
		currentPage = Game.gameDataManager.gameData.settingsData.showTutorial ? 0 : -1;
		shownTime = 0f;
		ShowPage();
	}

	void ShowPage ()
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActiveRecursively(i == currentPage);
		}
	}

	void Update ()
	{
		if (currentPage < 0)
		{
			return;
		}
		if (Game.gameState == eGameState.GameState_ShowGameOverPage || Game.gameState == eGameState.GameState_ShowMainPage)
		{
			currentPage = -1;
			ShowPage();
		}
		else if (Game.gameState == eGameState.GameState_Gaming && (shownTime += Time.deltaTime) >= pageTime)
		{
			shownTime = 0f;
			currentPage = currentPage + 1 < pages.Length ? currentPage + 1 : -1;
			ShowPage();
		}
	}
}
