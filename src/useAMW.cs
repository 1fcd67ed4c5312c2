/*
 * Holds handlers that forward button actions to internalAMW, show or hide more-games buttons, and
 * record rating answers in the saved game data.
 */
using UnityEngine;

public class useAMW : MonoBehaviour 
{
	public bool showMoreGame;
	public GameObject[] moreGameBts;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void MoreGame()
	{
		internalAMW.MoreGame_Show();
	}
	
	public void Weibo()
	{
        // The black page is activated before the share call is made.
        Game.uiController .ActiveBlackPage();
		internalAMW.Weibo(Game.gameDataManager.lastPlayFloorsNum);
	}
	
	public void MoreGame_Show()
	{
		showMoreGame = true;
	}
	
	/// <summary>
	/// Hiding clears the flag and destroys every object in moreGameBts right away.
	/// </summary>
	public void MoreGame_Hide()
	{
		showMoreGame = false;
		for(int i =0;i<moreGameBts.Length;i++)
		{
			DestroyImmediate(moreGameBts[i]);
		}
	}
	
	/// <summary>
	/// Both rating answers set the same flag, so they end up stored alike.
	/// </summary>
	public void NewRating_ReceiveRateNever()
	{
		print("lsyl: rate never");
        Game.gameDataManager.gameData.wwwData.hasReviewAlready = true;
	}
	
	public void NewRating_ReceiveRateAlready()
	{
		print("lsyl: rate already");
        Game.gameDataManager.gameData.wwwData.hasReviewAlready = true;
	}
}
