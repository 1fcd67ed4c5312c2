/*
 * Partial UIControler methods that react to presses and game state: they set achievement flags,
 * slide in a task page, pulse an object's alpha, pay out a one-time main-page coin bonus, and show
 * or hide widgets. Showing and hiding work by toggling colliders and moving objects between layers
 * 8 and 10. Most methods read and write Game.gameDataManager and its gameData, including the
 * wwwRecord switches. Flash and the Update* methods act on current time or state at each call, so
 * they change things only when called again. The coin press finishes through an iTween completion
 * callback into OnPressedMainPageMoney_Finished, and SetFreeButtonState stores the freeButtonState
 * that Freebt_Normal later switches on.
 */
using UnityEngine;

public partial class UIControler : MonoBehaviour
{
    // btn function
	public void Fun21()
	{
		// Fun21 to Fun38 share one pattern: when their condition holds and whichChengJiuItem is
		// not -1, they set that entry of chengJiuStatusList to true. None of them sets an entry
		// back to false, so a repeat call after success changes nothing. The index is used as it
		// stands, so it must lie inside the list.
		if(Game.gameDataManager.chongWanNum >= 8 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
	
	public void Fun22()
	{
		// Score thresholds on lastPlayScore rise through Fun22 (10,000,000), Fun27 (50,000,000),
		// Fun33 (100,000,000), Fun36 (200,000,000), Fun37 (500,000,000) and Fun38 (1,000,000,000).
		// For example, a last score of 120,000,000 passes Fun22, Fun27 and Fun33 only.
		if(Game.gameDataManager.lastPlayScore >= 10000000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
	
	public void Fun23()
	{
		// Coin thresholds on lastPlayCoinsNum rise through Fun23 (1100), Fun28 (2000), Fun31
		// (4000), Fun32 (8000) and Fun34 (16000). Each compares against the last play's count, not
		// a running total, so 5000 coins in one play passes Fun23, Fun28 and Fun31.
		if(Game.gameDataManager.lastPlayCoinsNum >= 1100 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}


	public void Fun24()
	{
		// Both conditions must hold. A score of 12,000,000 with useFlyCount of 1 fails here, while
		// Fun22 passes on the same score.
		if(Game.gameDataManager.useFlyCount == 0 && Game.gameDataManager.lastPlayScore >= 10000000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun25()
	{
		// Each of the four levels must equal exactly 5. Any level above or below 5 fails the
		// check.
		if(Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel == 5 &&
			Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel == 5 &&
			Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel == 5 &&
			Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel == 5 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun26()
	{
		// Only entry 1 of nameAndStateArray is checked, and any usingState of 1 or more passes.
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[1].usingState >= 1 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
	
	public void Fun27()
	{
		if(Game.gameDataManager.lastPlayScore >= 50000000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
	
	public void Fun28()
	{
		if(Game.gameDataManager.lastPlayCoinsNum >= 2000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
	
	public void Fun29()
	{
		if(Game.gameDataManager.dingZhiMaoZi && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun30()
	{
		// Floor thresholds on lastPlayFloorsNum are 1100 here and 2000 in Fun35.
		if(Game.gameDataManager.lastPlayFloorsNum >= 1100 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun31()
	{
		if(Game.gameDataManager.lastPlayCoinsNum >= 4000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun32()
	{
		if(Game.gameDataManager.lastPlayCoinsNum >= 8000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
	
	public void Fun33()
	{
		if(Game.gameDataManager.lastPlayScore >= 100000000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun34()
	{
		if(Game.gameDataManager.lastPlayCoinsNum >= 16000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun35()
	{
		if(Game.gameDataManager.lastPlayFloorsNum >= 2000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun36()
	{
		if(Game.gameDataManager.lastPlayScore >= 200000000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
	
	public void Fun37()
	{
		if(Game.gameDataManager.lastPlayScore >= 500000000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}

	public void Fun38()
	{
		if(Game.gameDataManager.lastPlayScore >= 1000000000 && whichChengJiuItem != -1)
		{
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}	
	
	//////////////////////////////////////////////////////////////////////////	
	
	public void SetTaskData(bool isCoinType)
	{
		tiShiRulerAndJianTou.gameObject.SetActiveRecursively(true);
		// SetTask runs before taskData.currentTaskIndex is read below, so the floor and name shown
		// come from the index as SetTask leaves it.
		taskData.SetTask(isCoinType);
		
		isTaskPageShowing  = true;
		
		// The page starts off to the left and is moved right by 294 scaled units over 0.3 s. With
		// both ratios at 1, it goes from x = -468 to x = -174 at y = -92.
		posX  = -468 * screen_X_Ratio_Pos;
		posY  = -92  * screen_Y_Ratio_Pos;
		taskPage.transform.localPosition  = new Vector3(posX,posY,2);
		iTween.MoveBy(taskPage.gameObject,iTween.Hash("amount",new Vector3(294 * screen_X_Ratio_Pos , 0 , 0) , "time" , 0.3f, "easetype" , iTween.EaseType.easeInOutExpo));
		
		UIButton title_text            = taskPage.transform.FindChild("Title").GetComponent<UIButton>();
		GameObject taskBg               = taskPage.transform.FindChild("JinBiShu").gameObject;
		// JinBiShu is hidden and FenShuText shown whatever isCoinType is; the flag only reaches
		// SetTask.
		taskBg.SetActiveRecursively(false);
		
		SpriteText fenShu_text          = taskPage.transform.FindChild("FenShuText").GetComponent<SpriteText>();
		fenShu_text.gameObject.active = true;
			
		title_text.Text                = ConstantData.languageList[LanguageIndex.QuDeRenWu].text[(int)Game.systemLanguage];
		
		// ConstantData.taskData is indexed by language first and then by task, so both indexes
		// must be in range for the current language.
		string shuLiang                = ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].floor.ToString();
		fenShu_text.Text               =  shuLiang;
		
		string shuoMingText            = ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].name;
		SpriteText TaskNameText        = taskPage.transform.FindChild("TaskName").GetComponent<SpriteText>();
		TaskNameText.Text              = shuoMingText;
	}
	
	//////////////////////////////////////////////////////////////////////////	
	
	public void 	DeactiveBlackPage()
	{
		blackPage.gameObject.SetActiveRecursively(false);
	}
	
	public void   ActiveBlackPage()
	{
		blackPage.gameObject.SetActiveRecursively(true);
	}
	
	public void 	SetFlash(bool isFlash,GameObject obj)
	{
		if(isFlash)
		{
			// Both branches reset to mid grey with alpha 1; only the true branch also registers obj
			// as flashObj and starts a 1.6 s cycle.
			obj.renderer.material.color	= new Color(0.5f,0.5f,0.5f,1);
			flashObj 					= obj;
			flashTime 					= 1.6f;
		}
		else
		{
			obj.renderer.material.color	= new Color(0.5f,0.5f,0.5f,1);
		}
	}
	public void 	Flash()
	{
		// Flash advances by Time.deltaTime per call, so it needs calling every frame, and it
		// expects flashObj to have been set by SetFlash(true). One 1.6 s cycle runs like this:
		// from 1.6 to 1.2 the alpha drops by 2*deltaTime per frame, about 0.8 in total. From 1.2
		// to 0.8 it rises by the same rate. From 0.8 down to 0 it holds.
		if(flashTime > 0)
		{
			flashTime -= Time.deltaTime;
			if(flashTime > 1.2f)
			{
				flashObj.renderer.sharedMaterial.color = new Color(flashObj.renderer.material.color.r,flashObj.renderer.material.color.g,flashObj.renderer.material.color.b,flashObj.renderer.material.color.a - 2*Time.deltaTime);
			}
			else if(flashTime > 0.8f)
			{
				flashObj.renderer.sharedMaterial.color = new Color(flashObj.renderer.material.color.r,flashObj.renderer.material.color.g,flashObj.renderer.material.color.b,flashObj.renderer.material.color.a + 2*Time.deltaTime);
			}
 		}
		else
		{
			// When the countdown reaches zero or below, the timer restarts at 1.6 and the colour
			// snaps back to grey with alpha 1. This undoes any drift left by uneven frame times.
			flashTime 									= 1.6f;
			flashObj.renderer.material.color			= new Color(0.5f,0.5f,0.5f,1);
		}
	}

	public void OnPressedMainPageMoney()
	{
		// hasGotMainPageMoney is checked first, so later presses do nothing once the bonus has
		// been granted.
		if(!Game.gameDataManager.gameData.wwwData.hasGotMainPageMoney)
		{
			// The pending flag lets the completion callback destroy the GetCoin object once only.
			isPendingMainPageMoneyBtDestroy 							= true;
		
			SpriteText Text 											=	gameMainPage.transform.FindChild("GetCoin/txt").GetComponent<SpriteText>();
			Text.Text													= ConstantData.languageList[98].text[(int)Game.systemLanguage];
			
			posX														= 468 * screen_X_Ratio_Pos;
			posY														= 35 * screen_Y_Ratio_Pos;
			// The tween waits 0.5 s, then moves GetCoin to (468, 35) scaled, keeping its z. Its
			// duration is multiplied by Time.timeScale. On completion it calls
			// OnPressedMainPageMoney_Finished on this controller's gameObject.
			iTween.MoveTo(
				gameMainPage.transform.FindChild("GetCoin").gameObject,
				iTween.Hash(
					"position" ,new Vector3(posX,posY,gameMainPage.transform.FindChild("GetCoin").position.z),
					"delay"			,0.5f,
					"time"			,0.2f*Time.timeScale,
					"easetype"		,iTween.EaseType.linear,
					"onComplete" 	,"OnPressedMainPageMoney_Finished",
					"onCompleteTarget" ,gameObject)
				);
			
			// The flag and the money are set right away, before the tween has even started. The
			// bonus is therefore credited even if the animation never completes.
			Game.gameDataManager.gameData.wwwData.hasGotMainPageMoney	= true;
			Game.gameDataManager.AddMoney(Game.gameDataManager.gameData.wwwData.mainPageMoney);
		}
	}

	public void OnPressedMainPageMoney_Finished()
	{
		if(isPendingMainPageMoneyBtDestroy)
		{
			isPendingMainPageMoneyBtDestroy								= false;
			// GetCoin is destroyed immediately rather than at frame end. From here on,
			// FindChild("GetCoin") returns null, and SetMainPageMoneyVisible skips its work.
			DestroyImmediate(gameMainPage.transform.FindChild("GetCoin").gameObject);
		}
	}
	
	// layer change
	
	public void SetMainPageMoneyVisible(bool show)
	{
		if(show)
		{
			// The null check covers the case where the coin object has already been destroyed
			// after a press.
			if(gameMainPage.transform.FindChild("GetCoin") != null)
			{
				gameMainPage.transform.FindChild("GetCoin").collider.enabled  = true;
				gameMainPage.transform.FindChild("GetCoin").gameObject.layer  = 8;
				gameMainPage.transform.FindChild("GetCoin/txt").gameObject.layer  = 8;
				gameMainPage.transform.FindChild("GetCoin/TotalCoins").gameObject.layer  = 8;
				gameMainPage.transform.FindChild("GetCoin/TotalCoins/txt").gameObject.layer  = 8;
			}
		}
		else
		{
			// Only the hide path sits in a try block. Any exception, such as a missing child path
			// making FindChild return null, is discarded and the remaining layer changes are left
			// undone.
			try{
				if(gameMainPage.transform.FindChild("GetCoin") != null)
				{
					gameMainPage.transform.FindChild("GetCoin").collider.enabled  = false;
					gameMainPage.transform.FindChild("GetCoin").gameObject.layer  = 10;
					gameMainPage.transform.FindChild("GetCoin/txt").gameObject.layer  = 10;
					gameMainPage.transform.FindChild("GetCoin/TotalCoins").gameObject.layer  = 10;
					gameMainPage.transform.FindChild("GetCoin/TotalCoins/txt").gameObject.layer  = 10;
				}
			}catch{}
		}
	}

	public void UpdatePlayingUI()
	{
		// The in-play widgets get layer 8 only in the Gaming, Invincible and CountDownTimer
		// states, and layer 10 in every other state. Only each button's first child is switched,
		// along with children 0 and 1 of gameHatBarPage and the first child of child 1.
		// pauseButton changes by itself alone.
		if(Game.gameState != eGameState.GameState_Gaming
			&& Game.gameState != eGameState.GameState_Invincible
			&& Game.gameState != eGameState.GameState_CountDownTimer)
		{
			// coinNumBtn
			coinNumBtn.gameObject.layer 					= 10;
			coinNumBtn.transform.GetChild(0).gameObject.layer 	= 10;
			
			// jieZuXianDengBtn
			jieZuXianDengBtn.gameObject.layer 				= 10;
			jieZuXianDengBtn.transform.GetChild(0).gameObject.layer 	= 10;
			
			// pingBuQingYunBtn
			pingBuQingYunBtn.gameObject.layer 				= 10;
			pingBuQingYunBtn.transform.GetChild(0).gameObject.layer 	= 10;
			
			// pauseButton
			pauseButton.gameObject.layer 					= 10;
			
			// gameHatBarPage
			gameHatBarPage.transform.GetChild(0).gameObject.layer 		= 10;
			gameHatBarPage.transform.GetChild(1).gameObject.layer 		= 10;
            gameHatBarPage.transform.GetChild(1).GetChild(0).gameObject.layer = 10;
		}
		else
		{
			// coinNumBtn
			coinNumBtn.gameObject.layer 					= 8;
			coinNumBtn.transform.GetChild(0).gameObject.layer 	= 8;
			
			// jieZuXianDengBtn
			jieZuXianDengBtn.gameObject.layer 				= 8;
			jieZuXianDengBtn.transform.GetChild(0).gameObject.layer 	= 8;
			
			// pingBuQingYunBtn
			pingBuQingYunBtn.gameObject.layer 				= 8;
			pingBuQingYunBtn.transform.GetChild(0).gameObject.layer 	= 8;
			
			// pauseButton
			pauseButton.gameObject.layer 					= 8;
			
			// gameHatBarPage
			gameHatBarPage.transform.GetChild(0).gameObject.layer 		= 8;
			gameHatBarPage.transform.GetChild(1).gameObject.layer 		= 8;
            gameHatBarPage.transform.GetChild(1).GetChild(0).gameObject.layer = 8;
		}
	}

	public void UpdateHatBar()
	{
		// The bar shows the time left as a fraction. With accumulatedTime 3 and keepTime 10, per
		// is 0.3 and the bar is set to 0.7. An accumulatedTime of 0 or less hides the whole page
		// instead.
		if(Game.daoJuManager.GetHatController.accumulatedTime > 0)
		{
			gameHatBarPage.SetActiveRecursively(true);
			
			UIProgressBar bar 							= gameHatBarPage.transform.FindChild("ProgressBar").GetComponent<UIProgressBar>();
			float per									= Game.daoJuManager.GetHatController.accumulatedTime/Game.daoJuManager.GetHatController.keepTime;
			bar.Value 									= 1-per;
		}
		else
		{
			gameHatBarPage.SetActiveRecursively(false);
		}
	}
	
	#region IAP Promotion
	public void IAP_Text_PromotionOff()
	{
		// Turning promotions off puts every old bonus object on layer 8 and every child of every
		// new bonus object on layer 10. The new bonus objects themselves keep their layer.
		foreach(GameObject G in bonus_Old)
		{
			G.layer												= 8;
		}

		foreach(GameObject G in bonus_New)
		{
			for(int i = 0;i < G.transform.GetChildCount();i ++)
			{
				G.transform.GetChild(i).gameObject.layer		= 10;
			}
		}
	}

	public void IAP_Text_PromotionOn()
	{
		// id_1
        if (Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_1 == 1)
		{
            // Each of the six ids follows one pattern. When its switch is 1, it writes "x" plus
            // the bonus number into both labels, so a number of 20 shows "x20". It then moves the
            // paired old objects to layer 10 and the children of the paired new objects to layer
            // 8. Any other switch value reverses the layers and leaves the labels as they were.
            // Ids 1 to 5 pair index n-1 with n+4, for example id 3 uses 2 and 7.
            bonusNows[0].Text                                   = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id1.ToString();
            bonusNows_club[0].Text                              = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id1.ToString();
			bonus_Old[0].layer						= 10;
			bonus_Old[5].layer						= 10;
			for(int i = 0;i < bonus_New[0].transform.GetChildCount();i ++)
			{
				bonus_New[0].transform.GetChild(i).gameObject.layer		= 8;
			}
			for(int i = 0;i < bonus_New[5].transform.GetChildCount();i ++)
			{
				bonus_New[5].transform.GetChild(i).gameObject.layer		= 8;
			}
		}
		else
		{
			bonus_Old[0].layer						= 8;
			bonus_Old[5].layer						= 8;
			for(int i = 0;i < bonus_New[0].transform.GetChildCount();i ++)
			{
				bonus_New[0].transform.GetChild(i).gameObject.layer		= 10;
			}
			for(int i = 0;i < bonus_New[5].transform.GetChildCount();i ++)
			{
				bonus_New[5].transform.GetChild(i).gameObject.layer		= 10;
			}
		}
		
		// id_2
        if (Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_2 == 1)
		{
            bonusNows[1].Text                                   = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id2.ToString();
            bonusNows_club[1].Text                              = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id2.ToString();
			bonus_Old[1].layer						= 10;
			bonus_Old[6].layer						= 10;
			for(int i = 0;i < bonus_New[1].transform.GetChildCount();i ++)
			{
				bonus_New[1].transform.GetChild(i).gameObject.layer		= 8;
			}
			for(int i = 0;i < bonus_New[6].transform.GetChildCount();i ++)
			{
				bonus_New[6].transform.GetChild(i).gameObject.layer		= 8;
			}
		}
		else
		{
			bonus_Old[1].layer						= 8;
			bonus_Old[6].layer						= 8;
			for(int i = 0;i < bonus_New[1].transform.GetChildCount();i ++)
			{
				bonus_New[1].transform.GetChild(i).gameObject.layer		= 10;
			}
			for(int i = 0;i < bonus_New[6].transform.GetChildCount();i ++)
			{
				bonus_New[6].transform.GetChild(i).gameObject.layer		= 10;
			}
		}
		
		// id_3
        if (Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_3 == 1)
		{
            bonusNows[2].Text                                   = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id3.ToString();
            bonusNows_club[2].Text                              = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id3.ToString();
			bonus_Old[2].layer						= 10;
			bonus_Old[7].layer						= 10;
			for(int i = 0;i < bonus_New[2].transform.GetChildCount();i ++)
			{
				bonus_New[2].transform.GetChild(i).gameObject.layer		= 8;
			}
			for(int i = 0;i < bonus_New[7].transform.GetChildCount();i ++)
			{
				bonus_New[7].transform.GetChild(i).gameObject.layer		= 8;
			}
		}
		else
		{
			bonus_Old[2].layer						= 8;
			bonus_Old[7].layer						= 8;
			for(int i = 0;i < bonus_New[2].transform.GetChildCount();i ++)
			{
				bonus_New[2].transform.GetChild(i).gameObject.layer		= 10;
			}
			for(int i = 0;i < bonus_New[7].transform.GetChildCount();i ++)
			{
				bonus_New[7].transform.GetChild(i).gameObject.layer		= 10;
			}
		}

		// id_4
        if (Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_4 == 1)
		{
            bonusNows[3].Text                                   = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id4.ToString();
            bonusNows_club[3].Text                              = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id4.ToString();
			bonus_Old[3].layer						= 10;
			bonus_Old[8].layer						= 10;
			for(int i = 0;i < bonus_New[3].transform.GetChildCount();i ++)
			{
				bonus_New[3].transform.GetChild(i).gameObject.layer		= 8;
			}
			for(int i = 0;i < bonus_New[8].transform.GetChildCount();i ++)
			{
				bonus_New[8].transform.GetChild(i).gameObject.layer		= 8;
			}
		}
		else
		{
			bonus_Old[3].layer						= 8;
			bonus_Old[8].layer						= 8;
			for(int i = 0;i < bonus_New[3].transform.GetChildCount();i ++)
			{
				bonus_New[3].transform.GetChild(i).gameObject.layer		= 10;
			}
			for(int i = 0;i < bonus_New[8].transform.GetChildCount();i ++)
			{
				bonus_New[8].transform.GetChild(i).gameObject.layer		= 10;
			}
		}

		// id_5
        if (Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_5 == 1)
		{
            bonusNows[4].Text                                   = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id5.ToString();
            bonusNows_club[4].Text                              = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id5.ToString();
			bonus_Old[4].layer						= 10;
			bonus_Old[9].layer						= 10;
			for(int i = 0;i < bonus_New[4].transform.GetChildCount();i ++)
			{
				bonus_New[4].transform.GetChild(i).gameObject.layer		= 8;
			}
			for(int i = 0;i < bonus_New[9].transform.GetChildCount();i ++)
			{
				bonus_New[9].transform.GetChild(i).gameObject.layer		= 8;
			}
		}
		else
		{
			bonus_Old[4].layer						= 8;
			bonus_Old[9].layer						= 8;
			for(int i = 0;i < bonus_New[4].transform.GetChildCount();i ++)
			{
				bonus_New[4].transform.GetChild(i).gameObject.layer		= 10;
			}
			for(int i = 0;i < bonus_New[9].transform.GetChildCount();i ++)
			{
				bonus_New[9].transform.GetChild(i).gameObject.layer		= 10;
			}
		}

		// id_6
        if (Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_6 == 1)
		{
            bonusNows[5].Text                                   = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id6.ToString();
            bonusNows_club[5].Text                              = "x" + Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id6.ToString();
			// Id 6 breaks the index pattern: its labels use index 5, but its objects are entries
			// 10 and 11. bonus_Old and bonus_New therefore need at least twelve entries.
			bonus_Old[10].layer						= 10;
			bonus_Old[11].layer						= 10;
			for(int i = 0;i < bonus_New[10].transform.GetChildCount();i ++)
			{
				bonus_New[10].transform.GetChild(i).gameObject.layer		= 8;
			}
			for(int i = 0;i < bonus_New[11].transform.GetChildCount();i ++)
			{
				bonus_New[11].transform.GetChild(i).gameObject.layer		= 8;
			}
		}
		else
		{
			bonus_Old[10].layer						= 8;
			bonus_Old[11].layer						= 8;
			for(int i = 0;i < bonus_New[10].transform.GetChildCount();i ++)
			{
				bonus_New[10].transform.GetChild(i).gameObject.layer		= 10;
			}
			for(int i = 0;i < bonus_New[11].transform.GetChildCount();i ++)
			{
				bonus_New[11].transform.GetChild(i).gameObject.layer		= 10;
			}
		}
	}
	
	#endregion
	
	#region free things
	public void SetMoreGame(bool show)
	{
		// Each of the three pages is handled only if it has a MoreGames child, so a page without
		// one is skipped silently.
		if(gameMainPage.transform.FindChild("MoreGames") != null)
		{
			SetMoreGameSub(gameMainPage.transform.FindChild("MoreGames").gameObject, show);
		}

		if(pausePage.transform.FindChild("MoreGames") != null)
		{
			SetMoreGameSub(pausePage.transform.FindChild("MoreGames").gameObject, show);
		}

		if(gameOverPage.transform.FindChild("MoreGames") != null)
		{
			SetMoreGameSub(gameOverPage.transform.FindChild("MoreGames").gameObject, show);
		}
	}

	private void SetMoreGameSub(GameObject obj ,bool show)
	{
		if(show)
		{
			// Showing turns on the collider and sets layer 8 on the object and its first child
			// only. Hiding reverses both, using layer 10.
			obj.collider.enabled 			= true;
			obj.layer 						= 8;
			obj.transform.GetChild(0).gameObject.layer 	= 8;
		}
		else
		{
			obj.collider.enabled 			= false;
			obj.layer 						= 10;
			obj.transform.GetChild(0).gameObject.layer 	= 10;
		}
	}
	
	#region free_button
	public void Freebt_Normal()
	{
		// 统一的：
		if(freeButtonState == 0)		// iap
		{
			// The checks are separate ifs on freeButtonState. Values 0 to 4 each open one target,
			// and any other value does nothing.
			print("mirorio free Button: 2 IAP");
			Game.uiController.gameClubPage.transform.FindChild("GameClubScrollList").GetComponent<UIScrollList>().ScrollListTo(1f);
		}
		if(freeButtonState == 1)		// tapjoy & limei
		{
			print("mirorio free Button: Tapjoy&Limei");
			// State 1 alternates on a counter kept across presses. With the counter at 0 the press
			// calls TapjoyPlugin.ShowOffers, then the counter is 1 and the next press calls
			// ShowLimei, and so on.
			if(freeButtonStateTapjoyLimeiTimes % 2 == 0)
			{
				TapjoyPlugin.ShowOffers();
			}
			else
			{
				internalAMW.ShowLimei();
			}
			freeButtonStateTapjoyLimeiTimes ++;
		}
		if(freeButtonState == 2)		// tapjoy
		{
			print("mirorio free Button: Tapjoy");
			TapjoyPlugin.ShowOffers();
		}
		if(freeButtonState == 3)		// limei
		{
			print("mirorio free Button: Limei");
			internalAMW.ShowLimei();
		}
		if(freeButtonState == 4)		// flurry
		{
			print("mirorio free Button: Flurry");
			Game.flurryAd.ShowAd();
		}
	}

	public void Freebt_Touch4()
	{
		int state;
		// Simplified Chinese reads one server switch and every other language reads the second one. This
		// path has no Flurry case, so a state of 4 does nothing.
		if(Game.systemLanguage == SystemLanguage.ChineseSimplified)
		{
			state = Game.gameDataManager.gameData.wwwRecord.FreeButtonTouch4_Switch_0;
		}
		else
		{
			state = Game.gameDataManager.gameData.wwwRecord.FreeButtonTouch4_Switch_1;
		}
		if(state == 0)		// iap
		{
			print("mirorio free Button: 2 IAP touch4");
			Game.uiController.gameClubPage.transform.FindChild("GameClubScrollList").GetComponent<UIScrollList>().ScrollListTo(1f);
		}
		if(state == 1)		// tapjoy & limei
		{
			print("mirorio free Button: Tapjoy&Limei touch4");
			// This path keeps its own counter, separate from Freebt_Normal's, so the two
			// alternations do not affect each other.
			if(freeButtonStateTapjoyLimeiTimes_Touch4 % 2 == 0)
			{
				TapjoyPlugin.ShowOffers();
			}
			else
			{
				internalAMW.ShowLimei();
			}
			freeButtonStateTapjoyLimeiTimes_Touch4 ++;
		}
		if(state == 2)		// tapjoy
		{
			print("mirorio free Button: Tapjoy touch4");
			TapjoyPlugin.ShowOffers();
		}
		if(state == 3)		// limei
		{
			print("mirorio free Button: Limei touch4");
			internalAMW.ShowLimei();
		}
	}

	public void OnPressedFreeButton()
	{
		if(Game.gameDataManager.hasInternetConnection)
		{
			// With a connection, the listed older iPod touch models and the first iPad go through
			// Freebt_Touch4, and every other device goes through Freebt_Normal.
			if(iPhone.generation == iPhoneGeneration.iPodTouch1Gen
				|| iPhone.generation == iPhoneGeneration.iPodTouch2Gen
				|| iPhone.generation == iPhoneGeneration.iPodTouch3Gen
				|| iPhone.generation == iPhoneGeneration.iPodTouch4Gen
				|| iPhone.generation == iPhoneGeneration.iPad1Gen)
			{
				Freebt_Touch4();
			}
			else
			{
				Freebt_Normal();
			}
		}
		else
		{
			// Without a connection, the failure window is shown with languageList[60] as its
			// title, if it has a title child. IAPProcessing_bg is also moved to layer 8 with its
			// collider enabled.
			IAPConfirmWindowFail.SetActiveRecursively(true);

			if(IAPConfirmWindowFail.transform.FindChild("title") != null)
			{
				IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text = ConstantData.languageList[60].text[(int)Game.systemLanguage];
			}
			IAPProcessing_bg.layer									= 8;
			IAPProcessing_bg.collider.enabled						= true;
		}
	}
	
	public void SetFreeButtonState(int state)
	{
		// The stored state is what Freebt_Normal switches on. State 0 shows only the game club
		// button, with text 131, and hides the IAPPage button.
		freeButtonState = state;
		if(freeButtonState == 0)
		{
			gameClubPage.transform.FindChild("FreeButton").collider.enabled 		= true;
			gameClubPage.transform.FindChild("FreeButton").gameObject.layer 		= 8;
			gameClubPage.transform.FindChild("FreeButton").GetChild(0).gameObject.layer = 8;
			gameClubPage.transform.FindChild("FreeButton").GetChild(0).GetComponent<SpriteText>().Text 
				= ConstantData.languageList[131].text[(int)Game.systemLanguage];
			
			IAPPage.transform.FindChild("FreeButton").collider.enabled 				= false;
			IAPPage.transform.FindChild("FreeButton").gameObject.layer 				= 10;
			IAPPage.transform.FindChild("FreeButton").GetChild(0).gameObject.layer 	= 10;
		}
		else
		{
			// Any nonzero state, including values Freebt_Normal ignores, shows both buttons with
			// text 66.
			gameClubPage.transform.FindChild("FreeButton").collider.enabled 		= true;
			gameClubPage.transform.FindChild("FreeButton").gameObject.layer 		= 8;
			gameClubPage.transform.FindChild("FreeButton").GetChild(0).gameObject.layer 	= 8;
			gameClubPage.transform.FindChild("FreeButton").GetChild(0).GetComponent<SpriteText>().Text 
				= ConstantData.languageList[66].text[(int)Game.systemLanguage];
			
			IAPPage.transform.FindChild("FreeButton").collider.enabled 				= true;
			IAPPage.transform.FindChild("FreeButton").gameObject.layer 				= 8;
			IAPPage.transform.FindChild("FreeButton").GetChild(0).gameObject.layer 	= 8;
			IAPPage.transform.FindChild("FreeButton").GetChild(0).GetComponent<SpriteText>().Text 
				= ConstantData.languageList[66].text[(int)Game.systemLanguage];
		}
	}
	#endregion
	#endregion
}
