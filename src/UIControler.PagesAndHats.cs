/*
 * Drives UIControler's menu screens: it slides the main-page buttons away, brings up the options,
 * achievements, club, hat and purchase pages, buys and equips hats, counts affordable shop items,
 * runs the revive countdown and pauses play. Page moves are iTween tweens, usually started from
 * short coroutines that issue one MoveTo and yield once; offsets are multiplied by
 * screen_X_Ratio_Pos or screen_Y_Ratio_Pos. Most handlers check Game.gameState first and then
 * switch it to the new page's state. IAPPage_ID is set when the purchase page opens, and
 * OnPressedIAPBackBtn reads it to pick the page to return to. posX and posY are shared scratch
 * fields that each method overwrites before its tween.
 */
using UnityEngine;
using System.Collections;

public partial class UIControler : MonoBehaviour
{
	/// <summary>
	/// Snaps each main-page element to its resting position and tweens it 500 scaled units off
	/// screen. For example, GetCoin goes from x=260*ratio to 760*ratio and the logo from
	/// y=280*ratio to 780*ratio. Every delay is wait_time*0, which is zero, so all the tweens start
	/// together.
	/// </summary>
	public void HideMainPage()
	{
		// Stops running tweens so that an earlier slide does not fight the new MoveTo calls on the
		// same objects.
		iTween.Stop();
		float wait_time=2f;
		// GetCoin, MoreGames and both logos are looked up with a null check and skipped if absent.
		// The later buttons are not checked, so they must exist under gameMainPage.
		if(gameMainPage.transform.FindChild("GetCoin")!=null)
		{
			gameMainPage.transform.FindChild("GetCoin").position=new Vector3(260f*screen_X_Ratio_Pos,35f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("GetCoin").position.z);
			// posX and posY hold the target for the MoveTo on the next line. They are overwritten
			// for every element.
			posX=760f*screen_X_Ratio_Pos;posY=35f*screen_Y_Ratio_Pos;
			iTween.MoveTo(gameMainPage.transform.FindChild("GetCoin").gameObject, iTween.Hash("position",new Vector3(posX, posY ,gameMainPage.transform.FindChild("GetCoin").position.z), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		if(gameMainPage.transform.FindChild("MoreGames")!=null)
		{
			gameMainPage.transform.FindChild("MoreGames").position=new Vector3(-158f*screen_X_Ratio_Pos,474f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("MoreGames").position.z);
			posX=-158f*screen_X_Ratio_Pos;posY=974f*screen_Y_Ratio_Pos;
			iTween.MoveTo(gameMainPage.transform.FindChild("MoreGames").gameObject, iTween.Hash("position",new Vector3(posX, posY ,gameMainPage.transform.FindChild("MoreGames").position.z), "time", 0.3f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		if(gameMainPage.transform.FindChild("mainPageLogo")!=null)
		{
			gameMainPage.transform.FindChild("mainPageLogo").position=new Vector3(0,280f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("mainPageLogo").position.z);
			posY=780f*screen_Y_Ratio_Pos;
			iTween.MoveTo(gameMainPage.transform.FindChild("mainPageLogo").gameObject, iTween.Hash("position",new Vector3(0f, posY ,gameMainPage.transform.FindChild("mainPageLogo").position.z), "time", 0.3f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		if(gameMainPage.transform.FindChild("mainPageLogoEng")!=null)
		{
			gameMainPage.transform.FindChild("mainPageLogoEng").position=new Vector3(0,280f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("mainPageLogoEng").position.z);
			posY=780f*screen_Y_Ratio_Pos;
			iTween.MoveTo(gameMainPage.transform.FindChild("mainPageLogoEng").gameObject, iTween.Hash("position",new Vector3(0f, posY ,gameMainPage.transform.FindChild("mainPageLogoEng").position.z), "time", 0.3f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
		}
		// The bottom-left buttons take 0.15 scaled seconds, half the 0.3 used by the others.
		gameMainPage.transform.FindChild("GameCenter").position=new Vector3(-131f*screen_X_Ratio_Pos,-420f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("GameCenter").position.z);
		posX=-631f*screen_X_Ratio_Pos;posY=-420f*screen_Y_Ratio_Pos;
		iTween.MoveTo(gameMainPage.transform.FindChild("GameCenter").gameObject, iTween.Hash("position", new Vector3(posX, posY ,gameMainPage.transform.FindChild("GameCenter").position.z), "time", 0.15f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		gameMainPage.transform.FindChild("Options").position=new Vector3(-247f*screen_X_Ratio_Pos,-420f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("Options").position.z);
		posX=-747f*screen_X_Ratio_Pos;posY=-420f*screen_Y_Ratio_Pos;
		iTween.MoveTo(gameMainPage.transform.FindChild("Options").gameObject, iTween.Hash("position", new Vector3(posX, posY ,gameMainPage.transform.FindChild("Options").position.z), "time", 0.15f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		gameMainPage.transform.FindChild("MessageCenter").position=new Vector3(-247f*screen_X_Ratio_Pos,-308f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("MessageCenter").position.z);
		posX=-747f*screen_X_Ratio_Pos;posY=-308f*screen_Y_Ratio_Pos;
		iTween.MoveTo(gameMainPage.transform.FindChild("MessageCenter").gameObject, iTween.Hash("position", new Vector3(posX, posY ,gameMainPage.transform.FindChild("MessageCenter").position.z), "time", 0.15f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		// The avatar's y is also divided by ScaleRate, both at the start and at the target, so its
		// vertical position differs from the other buttons when ScaleRate is not 1.
		gameMainPage.transform.FindChild("PlayerAvartar").position=new Vector3(-99f*screen_X_Ratio_Pos,-199f*screen_Y_Ratio_Pos/ScaleRate,gameMainPage.transform.FindChild("PlayerAvartar").position.z);
		posX=-599f*screen_X_Ratio_Pos;posY=-199f*screen_Y_Ratio_Pos/ScaleRate;
		iTween.MoveTo(gameMainPage.transform.FindChild("PlayerAvartar").gameObject, iTween.Hash("position", new Vector3(posX, posY ,gameMainPage.transform.FindChild("PlayerAvartar").position.z), "time", 0.3f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		gameMainPage.transform.FindChild("Start").position=new Vector3(177f*screen_X_Ratio_Pos,-102f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("Start").position.z);
		posX=677f*screen_X_Ratio_Pos;posY=-102f*screen_Y_Ratio_Pos;
		iTween.MoveTo(gameMainPage.transform.FindChild("Start").gameObject, iTween.Hash("position", new Vector3(posX, posY ,gameMainPage.transform.FindChild("Start").position.z), "time", 0.3f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		gameMainPage.transform.FindChild("Club").position=new Vector3(268f*screen_X_Ratio_Pos,-254f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("Club").position.z);
		posX=768f*screen_X_Ratio_Pos;posY=-254f*screen_Y_Ratio_Pos;
		iTween.MoveTo(gameMainPage.transform.FindChild("Club").gameObject, iTween.Hash("position", new Vector3(posX, posY ,gameMainPage.transform.FindChild("Club").position.z), "time", 0.3f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		gameMainPage.transform.FindChild("Achievements").position=new Vector3(258f*screen_X_Ratio_Pos,-387f*screen_Y_Ratio_Pos,gameMainPage.transform.FindChild("Achievements").position.z);
		posX=758f*screen_X_Ratio_Pos;posY=-387f*screen_Y_Ratio_Pos;
		iTween.MoveTo(gameMainPage.transform.FindChild("Achievements").gameObject, iTween.Hash("position", new Vector3(posX, posY ,gameMainPage.transform.FindChild("Achievements").position.z), "time", 0.3f*Time.timeScale, "delay", wait_time*0f*Time.timeScale, "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Starts the tween and yields once. The tween keeps running after the coroutine ends.
	/// </summary>
	private IEnumerator ShowClubPage()
	{
		iTween.MoveTo(gameClubPage, iTween.Hash("position", 	new Vector3(0f, 0f, -9020f), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		yield return null;
	}
	private IEnumerator HideClubPage()
	{
		// Every Hide coroutine sends its page to (-5, 650) scaled by the screen ratios, at z
		// -9000.
		posX=-5f*screen_X_Ratio_Pos;
		posY=650f*screen_Y_Ratio_Pos;
        iTween.MoveTo(gameClubPage, iTween.Hash("position", new Vector3(posX,posY,-9000f), "time", 0.3*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		yield return null;
	}	
	
	/// <summary>
	/// Plays the click sound and calls Tutorial_Init before the state check, so both happen even
	/// when the main page is not showing.
	/// </summary>
	public void OnPressedOptions()
	{
		Game.audioManager.PlayButtonPressedMusic();
		
		Tutorial_Init();
		if (Game.gameState == eGameState.GameState_ShowMainPage)
		{
			// The audio manager is initialised before the options page appears.
			Game.audioManager.Init();
			internalAMW.Show(1);
			// Sets the about-us subpage to layer 10 even though the whole options page is
			// activated below.
			gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.layer=10;
			gameOptionsPage.transform.FindChild("UiSkyBlueBackGround").gameObject.SetActiveRecursively(true);
			gameOptionsPage.SetActiveRecursively(true);
			// The main page slides out while the state changes and the options page slides in from
			// ShowOptionsPage.
			HideMainPage();
			Game.gameState = eGameState.GameState_ShowOptionsPage;
			posX=-48f*screen_X_Ratio_Pos;posY=-357f*screen_Y_Ratio_Pos;
			// Places the JianTou marker at local (-48, -357) scaled, with z -6, each time the
			// options page opens.
			gameOptionsPage.transform.FindChild("JianTou").localPosition =new Vector3(posX,posY,-6f);
			StartCoroutine(ShowOptionsPage());
		}
	}
	
	private IEnumerator ShowOptionsPage()
	{
		iTween.MoveTo(gameOptionsPage, iTween.Hash("position", new Vector3(0f, 0f, -9002f), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		yield return null;
	}
	
	private IEnumerator HideOptionsPage()
	{
		posX=-5f*screen_X_Ratio_Pos;
		posY=650f*screen_Y_Ratio_Pos;
        iTween.MoveTo(gameOptionsPage, iTween.Hash("position",new Vector3(posX,posY,-9000f), "time", 0.3*Time.timeScale, "easetype", iTween.EaseType.linear));
		
		yield return null;
	}	
	
	/// <summary>
	/// Works only from the main page. The achievement data is filled in before UpdateAchieveView
	/// redraws it, so the view shows current values.
	/// </summary>
	public void OnPressedAchievements()
	{
		Game.audioManager.PlayButtonPressedMusic();
		
		if (Game.gameState == eGameState.GameState_ShowMainPage)
		{
			internalAMW.Show(1);
			
			HideMainPage();
			
			SetAchievementData();
			
			UpdateAchieveView();
			
			Game.gameState = eGameState.GameState_ShowAchievementsPage;
			posX=-20f*screen_X_Ratio_Pos;posY=-357f*screen_Y_Ratio_Pos;
			gameChengJiuAndChengJiPage.transform.FindChild("JianTou").localPosition =new Vector3(posX,posY,-6f);
			
			// Activates the whole page and then deactivates GameChengJiuPage, so only the other
			// subtree stays active when the page opens.
			gameChengJiuAndChengJiPage.SetActiveRecursively(true);
			gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage").gameObject.SetActiveRecursively(false);
			StartCoroutine(ShowAchievementsPage());
		}
	}
	
	/// <summary>
	/// Places the page at y=800*ratio and zeroes both child pages' local positions, so each opening
	/// starts from the same layout. It then slides the page to y=0 at z -9015.
	/// </summary>
	private IEnumerator ShowAchievementsPage()
	{
		posY=800f*screen_Y_Ratio_Pos;
		gameChengJiuAndChengJiPage.transform.position=new Vector3(0,posY,-9015f);
		gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage").localPosition=new Vector3(0f,0f,0f);
		gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage").localPosition=new Vector3(0f,0f,0f);
		iTween.MoveTo(gameChengJiuAndChengJiPage, iTween.Hash("position", new Vector3(0f, 0f, -9015f), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		yield return null;
	}
	
	/// <summary>
	/// Each Press_hat_N wrapper passes its fixed slot, 0 through 5, to PressHat.
	/// </summary>
	public void Press_hat_0()
	{
		PressHat(0);
	}
	public void Press_hat_1()
	{
		PressHat(1);
	}
	public void Press_hat_2()
	{
		PressHat(2);
	}
	public void Press_hat_3()
	{
		PressHat(3);
	}
	public void Press_hat_4()
	{
		PressHat(4);
	}
	public void Press_hat_5()
	{
		PressHat(5);
	}
	/// <summary>
	/// Acts on the slot's hatStatus. Status 0 tries BuyHat and equips the hat on success. On
	/// failure it opens the purchase page with ID 2, so the back button returns to the hat page.
	/// Status 1 equips the hat; status 2 and any other value change nothing.
	/// </summary>
	public void PressHat(int index)
	{
		int status = Game.gameDataManager.gameData.touKuiStatus.hatStatus[index];
		switch (status)
		{
		case 0:
			if(Game.gameDataManager.gameData.touKuiStatus.BuyHat(index))
				EquipHat(index);
			else
				OnPressedIAPPage(2);
			break;
		case 1:
			EquipHat(index);
			break;
		case 2:
			break;
		}
		
		// Texts are redrawn and the game data is saved after every press, whichever branch ran.
		UpdateHatTxts();
		Game.gameDataManager.Save();
	}
	
	/// <summary>
	/// Sets the chosen slot to 2 and demotes any other slot holding 2 to 1. Afterwards, among the
	/// first txt_hats.Length slots, only the chosen one holds 2. The return value is always false.
	/// </summary>
	public bool EquipHat(int index)
	{
		for (int i=0;i<txt_hats.Length;i++)
		{
			if (i==index)
					Game.gameDataManager.gameData.touKuiStatus.hatStatus[i]=2;
			else if(Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] == 2)
					Game.gameDataManager.gameData.touKuiStatus.hatStatus[i]=1;
		}
		return false;
	}
	
	/// <summary>
	/// Sets the slot to 1 only if index is below txt_hats.Length. The return value is always false.
	/// </summary>
	public bool UnequipHat(int index)
	{
		for (int i=0;i<txt_hats.Length;i++)
		{
			if (i==index)
					Game.gameDataManager.gameData.touKuiStatus.hatStatus[i]=1;
		}
		return false;
	}
	
	/// <summary>
	/// Sets each hat's caption from its status. For status 0 it also shows the price label on layer
	/// 8 with the cost. Statuses 1 and 2 move the label and its first child to layer 10.
	/// </summary>
	public void UpdateHatTxts()
	{
		for (int i=0;i<txt_hats.Length;i++)
		{
			if(Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] == 0)
			{
				txt_hats[i].Text=ConstantData.languageList[LanguageIndex.DianJiGouMai].text[(int)Game.systemLanguage];
				// The path is built from the slot number; for i=3 it is
				// "hats/Mover/c3/TotalCoins". The price table is read one index lower, so c3 shows
				// hatDingZhiNeedCoins[2].
				Transform priceLabel=hatPage.transform.FindChild("hats/Mover/c"+i+"/TotalCoins");
				if(priceLabel != null)
				{
					priceLabel.gameObject.layer=8;
					priceLabel.GetChild(0).gameObject.layer=8;
					UIButton uiButton=priceLabel.GetComponent("UIButton") as UIButton;
					if(uiButton!=null)
					{
						uiButton.Text=ConstantData.hatDingZhiNeedCoins[i-1].ToString();
					}
				}
			}
			
			if(Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] == 1)
			{
				// Status 1 uses languageList entry 77 directly rather than a LanguageIndex name.
				txt_hats[i].Text=ConstantData.languageList[77].text[(int)Game.systemLanguage];
				Transform priceLabel=hatPage.transform.FindChild("hats/Mover/c"+i+"/TotalCoins");
				if(priceLabel != null)
				{
					priceLabel.gameObject.layer=10;
					priceLabel.GetChild(0).gameObject.layer=10;
				}
			}
			
			if(Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] == 2)
			{
				txt_hats[i].Text=ConstantData.languageList[LanguageIndex.ZhengZaiShiYong].text[(int)Game.systemLanguage];
				Transform priceLabel=hatPage.transform.FindChild("hats/Mover/c"+i+"/TotalCoins");
				if(priceLabel != null)
				{
					priceLabel.gameObject.layer=10;
					priceLabel.GetChild(0).gameObject.layer=10;
				}
			}
			
		}
		// The shop coin total is refreshed after the hat labels.
		UpdateShopTotalCoinsNum();
	}
	
	/// <summary>
	/// Returns from the hat page to the club page. Exactly one of the two main-page buttons is
	/// shown: MainPageButton when ClubIsForGameover is false, MainPageButton2 and its first child
	/// when it is true.
	/// </summary>
	public void OnPressedHatBackBtn()
	{
		Game.audioManager.PlayButtonPressedMusic();
		internalAMW.Show(1);
		hatPage.SetActiveRecursively(false);
		gameClubPage.SetActiveRecursively(true);
		Game.gameState = eGameState.GameState_ShowClubPage;
		Transform MainPageButton=gameClubPage.transform.FindChild("MainPageButton");
		Transform MainPageButton2=gameClubPage.transform.FindChild("MainPageButton2");
		if(MainPageButton!=null)
		{
			MainPageButton.renderer.enabled=!ClubIsForGameover;
		}
		if(MainPageButton2!=null)
		{
			MainPageButton2.renderer.enabled=ClubIsForGameover;
			MainPageButton2.GetChild(0).renderer.enabled=ClubIsForGameover;
		}
	}
	
	/// <summary>
	/// When the purchase page was opened for a revive (ID 3), the revive countdown is restarted
	/// first. Then the back-button routing runs, and the processing overlay and the confirm and
	/// fail windows are put away.
	/// </summary>
	public void IAPWindow_Confirm()
	{
		Game.audioManager.PlayButtonPressedMusic();
		if(IAPPage_ID==3)
			UIReborn_Time = ConstantData.RebornOrNotWindowTime;
		OnPressedIAPBackBtn();
		IAPProcessing_bg.layer=10;
		IAPProcessing_bg.collider.enabled=false;
		// Re-enables the store buttons' colliders after the purchase attempt.
		storekit.SetButtonCollider(true);
		IAPConfirmWindow.SetActiveRecursively(false);
        IAPConfirmWindowFail.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Counts how many of eight shop items cost no more than the current coins. When the count is
	/// above zero, it shows the count on every storeNumText badge and makes the shop button flash
	/// instead of restart or start. When it is zero, the badges go to layer 10 and the flash
	/// returns to restart or start.
	/// </summary>
	public void CalculateStoreNum()
	{
		int affordableCount=0;
		
		// The club page is activated for the count and deactivated at the end, so it is left
		// inactive whatever its state was before.
		gameClubPage.SetActiveRecursively(true);
		//大金币
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/DaJinBiItem/CoinsNum/control_text")!=null)
		{
			affordableCount=affordableCount+CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/DaJinBiItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//毛子
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/MaoZiItem/CoinsNum/control_text")!=null)
		{
			affordableCount=affordableCount+CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/MaoZiItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//头盔
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/TouKuiDingZhiItem/CoinsNum/control_text")!=null)
		{
			affordableCount=affordableCount+CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/TouKuiDingZhiItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//磁铁
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/CiTieItem/CoinsNum/control_text")!=null)
		{
			affordableCount=affordableCount+CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/CiTieItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//火箭背包
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/HuoJianBeiBaoItem/CoinsNum/control_text")!=null)
		{
			affordableCount=affordableCount+CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/HuoJianBeiBaoItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//限灯
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/JieZuXianDengItem/CoinsNum/control_text")!=null)
		{
			affordableCount=affordableCount+CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/JieZuXianDengItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//平步青云
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/PingBuQingYunItem/CoinsNum/control_text")!=null)
		{
			affordableCount=affordableCount+CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/PingBuQingYunItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//绝世一族
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeYiZuItem/CoinsNum/control_text")!=null)
		{
			affordableCount=affordableCount+CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeYiZuItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		
		// Example: with coins 600 and visible prices 500, 800 and 300, the count is 2 and the
		// badges read "2".
		if(affordableCount>0)
		{
			for(int j=0;j<storeNumText.Length;j++)
			{
				if(storeNumText[j]!=null)
				{
					storeNumText[j].Text=affordableCount.ToString();
					storeNumText[j].gameObject.layer=8;
					storeNumText[j].transform.GetChild(0).gameObject.layer=8;
				}
			}
			// The game-over page buttons are used while the revive page is up or when the club was
			// opened from game over. Otherwise the main page's Start and Club buttons are used.
			if(Game.gameState==eGameState.GameState_ShowRebornOrNotPage||ClubIsForGameover)
			{
				Debug.Log("11");
				SetFlash(false,gameOverPage.transform.FindChild("RestartButton/txt").gameObject);
				SetFlash(true,gameOverPage.transform.FindChild("ShangDianButton/txt").gameObject);
			}
			else
			{
				Debug.Log("22");
				SetFlash(false,gameMainPage.transform.FindChild("Start/txt").gameObject);
				SetFlash(true,gameMainPage.transform.FindChild("Club/txt").gameObject);
			}
		}
		else
		{
			for(int j=0;j<storeNumText.Length;j++)
			{
				if(storeNumText[j]!=null)
				{
					storeNumText[j].gameObject.layer=10;
					storeNumText[j].transform.GetChild(0).gameObject.layer=10;
				}
			}
			if(Game.gameState==eGameState.GameState_ShowRebornOrNotPage||ClubIsForGameover)
			{
				Debug.Log("33");
				SetFlash(true,gameOverPage.transform.FindChild("RestartButton/txt").gameObject);
				SetFlash(false,gameOverPage.transform.FindChild("ShangDianButton/txt").gameObject);
			}
			else
			{
				Debug.Log("44");
				SetFlash(true,gameMainPage.transform.FindChild("Start/txt").gameObject);
				SetFlash(false,gameMainPage.transform.FindChild("Club/txt").gameObject);
			}
		}
		// Callers that want the club page visible must activate it again after this call.
		gameClubPage.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Returns 0 for a label on layer 10, so labels UpdateHatTxts moved there are not counted.
	/// Otherwise it parses the label text as an integer and returns 1 when the coins cover it; a
	/// price of 500 with 500 coins counts. Text that is not an integer makes Convert.ToInt32 throw.
	/// </summary>
	public int CalculateStoreNumSub(SpriteText txt)
	{
		if(txt.gameObject.layer==10)
			return 0;
		int Cost=System.Convert.ToInt32(txt.Text);
		if(Game.gameDataManager.gameData.scatteredData.currentTotalCoins>=Cost)
			return 1;
		return 0;
	}
	
	/// <summary>
	/// Opens the hat page only when maoZiLevel is at least 1 and the club page is showing. The
	/// labels are refreshed before the page becomes active.
	/// </summary>
	public void OnPressedHatPage()
	{
		Game.audioManager.PlayButtonPressedMusic();
		if(Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel >=1)
		{
		Game.audioManager.PlayButtonPressedMusic();
		if (Game.gameState == eGameState.GameState_ShowClubPage)
		{
			UpdateHatTxts();
			internalAMW.Show(1);
			gameClubPage.SetActiveRecursively(false);
			hatPage.SetActiveRecursively(true);
			Game.gameState = eGameState.GameState_ShowHatPage;
			
			// The hat page's TotalCoins child must exist and carry a UIButton, because its Text is
			// set without a null check.
			UIButton uiButton = hatPage.transform.FindChild("TotalCoins").GetComponent("UIButton") as UIButton;
			
			uiButton.Text=Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
			StartCoroutine(ShowHatPage());
		}
		}
	}
	
	private IEnumerator ShowHatPage()
	{
		iTween.MoveTo(hatPage, iTween.Hash("position", new Vector3(0f, 0f, -9002f), "time", 0.3f*Time.timeScale, "easetype", iTween.EaseType.linear));
		yield return null;
	}
	/// <summary>
	/// Records id so that OnPressedIAPBackBtn knows where to return: 1 goes to the club, 2 to the
	/// hat page and 3 to the revive page. Only the club or hat page is deactivated, depending on
	/// the current state.
	/// </summary>
	public void OnPressedIAPPage(int id)
	{
		IAPPage_ID=id;
		Game.audioManager.PlayButtonPressedMusic();
		
		storekit.SetButtonCollider(true);
		
		if (Game.gameState == eGameState.GameState_ShowClubPage)
		{
			gameClubPage.SetActiveRecursively(false);
		}
		if (Game.gameState == eGameState.GameState_ShowHatPage)
		{
			hatPage.SetActiveRecursively(false);
		}
		
			internalAMW.Show(1);
			
			IAPPage.SetActiveRecursively(true);
			
			// The confirm and fail windows are reset to inactive each time the purchase page
			// opens.
			IAPConfirmWindow.SetActiveRecursively(false);
            IAPConfirmWindowFail.SetActiveRecursively(false);
			
			Game.gameState = eGameState.GameState_ShowIAPPage;
			
	        UIButton uiButton = IAPPage.transform.FindChild("TotalCoins").GetComponent("UIButton") as UIButton;
	        uiButton.Text=Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
            posX=-600f*screen_X_Ratio_Pos;
			// Puts the page at x=-600*ratio so that ShowIAPPage slides it in to x=0.
			IAPPage.transform.position=new Vector3(posX,0,IAPPage.transform.position.z);
			StartCoroutine(ShowIAPPage());
	}
	
	/// <summary>
	/// Opens the purchase page from the revive screen with ID 3. It neither deactivates other pages
	/// nor checks the state first.
	/// </summary>
	public void OnPressedIAPPage_ForReborn()
	{
		IAPPage_ID=3;
		storekit.SetButtonCollider(true);
		Game.audioManager.PlayButtonPressedMusic();
		IAPPage.SetActiveRecursively(true);
		Game.gameState = eGameState.GameState_ShowIAPPage;
		
        UIButton uiButton = IAPPage.transform.FindChild("TotalCoins").GetComponent("UIButton") as UIButton;
        uiButton.Text=Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		posX=-600f*screen_X_Ratio_Pos;
		IAPPage.transform.position=new Vector3(posX,0,IAPPage.transform.position.z);
		StartCoroutine(ShowIAPPage());
	}
	
	/// <summary>
	/// Slides the page to x=0 over 0.2 scaled seconds, keeping its z. It calls
	/// useStoreKit.Authentication every time the page is shown.
	/// </summary>
	private IEnumerator ShowIAPPage()
	{
		iTween.MoveTo(IAPPage, iTween.Hash("position", new Vector3(0f, 0f, IAPPage.transform.position.z), "time", 0.2f*Time.timeScale, "easetype", iTween.EaseType.linear));
		useStoreKit.Authentication();
		yield return null;
	}
	
	/// <summary>
	/// Acts only while the purchase page is showing. An IAPPage_ID other than 1, 2 or 3 leaves
	/// every page and the state unchanged.
	/// </summary>
	public void OnPressedIAPBackBtn()
	{
		Game.audioManager.PlayButtonPressedMusic();
		if (Game.gameState == eGameState.GameState_ShowIAPPage)
		{
           switch(IAPPage_ID)
            {
            case 1:
                IAPPage.SetActiveRecursively(false);
				
				gameClubPage.SetActiveRecursively(true);
				Game.gameState = eGameState.GameState_ShowClubPage;
				Transform MainPageButton=gameClubPage.transform.FindChild("MainPageButton");
				Transform MainPageButton2=gameClubPage.transform.FindChild("MainPageButton2");
				if(MainPageButton!=null)
				{
					MainPageButton.renderer.enabled=!ClubIsForGameover;
				}
				if(MainPageButton2!=null)
				{
					MainPageButton2.renderer.enabled=ClubIsForGameover;
					MainPageButton2.GetChild(0).renderer.enabled=ClubIsForGameover;
				}
                break;
            case 2:
                IAPPage.SetActiveRecursively(false);
				hatPage.SetActiveRecursively(true);
				Game.gameState = eGameState.GameState_ShowHatPage;
               	break;
            // Returning to the revive page calls internalAMW.Show with 0 rather than 1.
            case 3:
				internalAMW.Show(0);
				IAPPage.SetActiveRecursively(false);
				rebornPage.SetActiveRecursively(true);
				Game.gameState = eGameState.GameState_ShowRebornOrNotPage;
                // The help texts ending in 1 are enabled for a male character and those ending in
                // 2 otherwise; the other set is disabled.
                if (Game.gameDataManager.currentCharacter.isMale)
                {
                    SetHelpText(rebornPage.transform.FindChild("help1_0"), true);
                    SetHelpText(rebornPage.transform.FindChild("help1_2"), true);
                    SetHelpText(rebornPage.transform.FindChild("help1_3"), true);
                    SetHelpText(rebornPage.transform.FindChild("help2_0"), false);
                    SetHelpText(rebornPage.transform.FindChild("help2_2"), false);
                    SetHelpText(rebornPage.transform.FindChild("help2_3"), false);
                }
                else
                {
                    SetHelpText(rebornPage.transform.FindChild("help2_0"), true);
                    SetHelpText(rebornPage.transform.FindChild("help2_2"), true);
                    SetHelpText(rebornPage.transform.FindChild("help2_3"), true);
                    SetHelpText(rebornPage.transform.FindChild("help1_0"), false);
                    SetHelpText(rebornPage.transform.FindChild("help1_2"), false);
                    SetHelpText(rebornPage.transform.FindChild("help1_3"), false);
                }
                break;
            }
			
		}
	}
	
	/// <summary>
	/// Counts UIReborn_Time down while the revive page is showing and displays the whole seconds
	/// rounded up. For example, 2.3 shows "3" and 0.4 shows "1".
	/// </summary>
	public void RebornTimeUpdate()
	{
		if (Game.gameState == eGameState.GameState_ShowRebornOrNotPage)
        {
            if (UIReborn_Time > 0.0f)
            {
                UIReborn_Time -= Time.deltaTime;
                 if (UIReborn_Time > 0.0f)
                {
                    int time = (int)(UIReborn_Time + 1);
                    txt_rebornTime.Text = time.ToString();
                }
                else
                {
                    // When the time first reaches zero, the texts show zero, and GameOver runs on
                    // the next call.
                    txt_rebornTime.Text = "0";
                    txt_rebornTime2.Text = "00";
                }
            }
            else if (UIReborn_Time > -50f)
            {
				UIReborn_Time = -100f;
				rebornPage.SetActiveRecursively(false);
				GameOver();
            }
        }
	}
	
	
	private IEnumerator HideIAPPage()
	{
		// Waits zero seconds, which still defers the rest until a later frame.
		yield return new WaitForSeconds(0f*Time.timeScale);
		posX=-5f*screen_X_Ratio_Pos;
		posY=650f*screen_Y_Ratio_Pos;
        iTween.MoveTo(IAPPage, iTween.Hash("position",new Vector3(posX,posY,-9000f), "time", 0.3*Time.timeScale, "easetype", iTween.EaseType.linear));
	}
	
	
	private IEnumerator HideAchievementsPage()
	{
		yield return new WaitForSeconds(0f*Time.timeScale);
		posY=1100f*screen_Y_Ratio_Pos;
		iTween.MoveTo(gameChengJiuAndChengJiPage, iTween.Hash("position", new Vector3(0,posY,-9015f), "time", 0.3*Time.timeScale, "easetype", iTween.EaseType.linear));
		// The main page is reactivated as soon as the tween starts, not after it ends.
		gameMainPage.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Only during play, countdown or invincible states. Pause itself also accepts the revive page
	/// state, so Pause can be called directly from there.
	/// </summary>
	public void OnPressedPause()
	{
		if (Game.gameState == eGameState.GameState_Gaming
			||Game.gameState == eGameState.GameState_CountDownTimer
			||Game.gameState == eGameState.GameState_Invincible)
		{
			Game.audioManager.PlayButtonPressedMusic();
			Pause();
		}
	}
	
	public void Pause()
	{
		if (Game.gameState == eGameState.GameState_Gaming
			||Game.gameState == eGameState.GameState_CountDownTimer
			||Game.gameState == eGameState.GameState_ShowRebornOrNotPage
			||Game.gameState == eGameState.GameState_Invincible)
		{
			Game.audioManager.PauseFlyMusic();
			internalAMW.Show(1);
			Game.gameState = eGameState.GameState_ShowPausePage;
			// Uses a tiny positive timeScale rather than zero. Tween times elsewhere are
			// multiplied by Time.timeScale.
			Time.timeScale = 0.000001f;
			SetPausePageText();
			StartCoroutine(ShowPausePage());
			// The pause button's renderer is disabled while the pause page shows. Coins are
			// refreshed and the game is saved on each pause.
			pause.renderer.enabled=false;
			UpdateShopTotalCoinsNum();
			Game.gameDataManager.Save();
		}
	}
}
