/*
 * Keeps the club (shop) page, the in-game HUD and the game-over tally in step with the saved game
 * data, and switches Game.gameState when the start, pause, club and back buttons are pressed. The
 * Update...ItemView methods read each item's upgrade level (0 to 5) and set its level lamps, its
 * price and its caption. Update runs every frame and drives the playing HUD, the start countdown,
 * the floor banner and the task page, or only the game-over count-up once that page is showing.
 * The counters it uses (countDownTime, pauseBaseTime, scoreN, floorN, coinN and the banner timers)
 * are fields shared with the rest of this partial class.
 */
using UnityEngine;

public partial class UIControler : MonoBehaviour
{
	
	void UpdateDaJinBiItemView(){
		
		Transform daJinBiItemView = gameClubPage.transform.FindChild("GameClubScrollList/Mover/DaJinBiItem");
		// The five lamps are only written when the item has at least one level, so at level 0 they
		// keep whatever state they already had. At level 3, for example, Level1 to Level3 show
		// "upgrade" and Level4 and Level5 show "normal". Lamps are made non-interactive so they
		// only display progress.
		if(Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel >= 1){
			
			for(int i = 1; i <= 5; i++){
				UIStateToggleBtn levelBtn = (UIStateToggleBtn)daJinBiItemView.FindChild("DaoJuUpgrade/Level" + i).GetComponent("UIStateToggleBtn");
				levelBtn.controlIsEnabled = false;
				if(i <= Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel){
					
					levelBtn.SetToggleState("upgrade");
				}else{
					levelBtn.SetToggleState("normal");
				}
			}
			
		}
		
		UIButton coinsNumBtn = (UIButton)daJinBiItemView.FindChild("CoinsNum").GetComponent("UIButton");
		// The cost table is indexed by the current level, so it gives the price of the next
		// upgrade and needs entries 0 to 4. At level 5 there is nothing left to buy, so the price
		// button and its first child are moved to layer 10 instead.
		if(Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel < 5){
			coinsNumBtn.Text = ConstantData.daJinBiNeedCoins[Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel].ToString();
		}else{
			coinsNumBtn.gameObject.layer = 10;
			coinsNumBtn.transform.GetChild(0).gameObject.layer = 10;
		}
		
		SpriteText upgradeText = (SpriteText)daJinBiItemView.FindChild("UpgradeText").GetComponent("SpriteText");
		SpriteText currentLevelText = (SpriteText)daJinBiItemView.FindChild("Text").GetComponent("SpriteText");
		Language_StyleAttach styleAttach = currentLevelText.GetComponent<Language_StyleAttach>();
		// Caption has three cases: at level 0 it joins language entry 100 with the item name, at
		// level 5 it joins the name with entry 101, and otherwise it joins the text id attached to
		// the label with daJinBiValue for the current level (indices 1 to 4).
		if(Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel == 0){
			upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiJieSuo].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[100].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[LanguageIndex.ChaoJiJinBi].text[(int)Game.systemLanguage];
		}else if(Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel == 5){
			upgradeText.Text = ConstantData.languageList[78].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[LanguageIndex.ChaoJiJinBi].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[101].text[(int)Game.systemLanguage];
		}else{
			upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiShengJi].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[styleAttach.text_IDs[0]].text[(int)Game.systemLanguage] + " " + ConstantData.daJinBiValue[Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel];
		}
	}
	
	void UpdateCiTieItemView(){
		
		// Same lamp, price and caption logic as the big-coin item, using ciTieLevel and the ciTie
		// tables.
		Transform ciTieItemView = gameClubPage.transform.FindChild("GameClubScrollList/Mover/CiTieItem");
		if(Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel >= 1){
			for(int i = 1; i <= 5; i++){
				UIStateToggleBtn levelBtn = (UIStateToggleBtn)ciTieItemView.FindChild("DaoJuUpgrade/Level" + i).GetComponent("UIStateToggleBtn");
				levelBtn.controlIsEnabled = false;
				if(i <= Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel){
					levelBtn.SetToggleState("upgrade");
				}else{
					levelBtn.SetToggleState("normal");
				}
			}
		}
		
		UIButton coinsNumBtn = (UIButton)ciTieItemView.FindChild("CoinsNum").GetComponent("UIButton");
		if(Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel < 5){
			coinsNumBtn.Text = ConstantData.ciTieNeedCoins[Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel].ToString();
		}else{
			coinsNumBtn.gameObject.layer = 10;
			coinsNumBtn.transform.GetChild(0).gameObject.layer = 10;
		}
		
		SpriteText upgradeText = (SpriteText)ciTieItemView.FindChild("UpgradeText").GetComponent("SpriteText");
		SpriteText currentLevelText = (SpriteText)ciTieItemView.FindChild("Text").GetComponent("SpriteText");
		Language_StyleAttach styleAttach = currentLevelText.GetComponent<Language_StyleAttach>();
		if(Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel == 0){
			upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiJieSuo].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[100].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[LanguageIndex.CiTie].text[(int)Game.systemLanguage];
		}else if(Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel == 5){
			upgradeText.Text = ConstantData.languageList[78].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[LanguageIndex.CiTie].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[101].text[(int)Game.systemLanguage];
		}else{
			upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiShengJi].text[(int)Game.systemLanguage];
			// Mid-level caption wraps the ciTieValue entry between the label's first and second
			// attached text ids, so the Language_StyleAttach on the label must carry at least two
			// ids.
			currentLevelText.Text = ConstantData.languageList[styleAttach.text_IDs[0]].text[(int)Game.systemLanguage] + " " + ConstantData.ciTieValue[Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel] + " " + ConstantData.languageList[styleAttach.text_IDs[1]].text[(int)Game.systemLanguage];
		}
	}
	
	void UpdateMaoZiItemView(){
		
		Transform maoZiItemView = gameClubPage.transform.FindChild("GameClubScrollList/Mover/MaoZiItem");
		// Once the hat has any level, the helmet-customisation item's caption also changes to the
		// customise prompt; at level 0 that caption is not touched here.
		if(Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel > 0){
			Transform tkdzItemView = gameClubPage.transform.FindChild("GameClubScrollList/Mover/TouKuiDingZhiItem");
			SpriteText tkdzUpgradeText = (SpriteText)tkdzItemView.FindChild("UpgradeText").GetComponent("SpriteText");
			tkdzUpgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiDingZhi].text[(int)Game.systemLanguage];
		}
		if(Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel >= 1){
			for(int i = 1; i <= 5; i++){
				UIStateToggleBtn levelBtn = (UIStateToggleBtn)maoZiItemView.FindChild("DaoJuUpgrade/Level" + i).GetComponent("UIStateToggleBtn");
				levelBtn.controlIsEnabled = false;
				if(i <= Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel){
					levelBtn.SetToggleState("upgrade");
				}else{
					levelBtn.SetToggleState("normal");
				}
			}
		}
		
		UIButton coinsNumBtn = (UIButton)maoZiItemView.FindChild("CoinsNum").GetComponent("UIButton");
		if(Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel < 5){
			// Price of the next hat upgrade, indexed by the current level 0 to 4, as for the other
			// items.
			coinsNumBtn.Text = ConstantData.hatNeedCoins[Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel].ToString();
		}else{
			coinsNumBtn.gameObject.layer = 10;
			coinsNumBtn.transform.GetChild(0).gameObject.layer = 10;
		}
		
		SpriteText upgradeText = (SpriteText)maoZiItemView.FindChild("UpgradeText").GetComponent("SpriteText");
		SpriteText currentLevelText = (SpriteText)maoZiItemView.FindChild("Text").GetComponent("SpriteText");
		Language_StyleAttach styleAttach = currentLevelText.GetComponent<Language_StyleAttach>();
		if(Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel == 0){
			upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiJieSuo].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[100].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[LanguageIndex.PanYanTouKui].text[(int)Game.systemLanguage];
		}else if(Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel == 5){
			upgradeText.Text = ConstantData.languageList[78].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[LanguageIndex.PanYanTouKui].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[101].text[(int)Game.systemLanguage];
		}else{
			upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiShengJi].text[(int)Game.systemLanguage];
			// Mid-level caption shows hatLastTime for the current level between the label's two
			// attached text ids.
			currentLevelText.Text = ConstantData.languageList[styleAttach.text_IDs[0]].text[(int)Game.systemLanguage] + " " + ConstantData.hatLastTime[Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel] + " " + ConstantData.languageList[styleAttach.text_IDs[1]].text[(int)Game.systemLanguage];
		}
	}
	
	void UpdateHuoJianBeiBaoItemView(){
		
		// Same lamp, price and caption pattern again, driven by huoJianBeiBaoLevel and the
		// huoJianBeiBao tables.
		Transform hjbbItemView = gameClubPage.transform.FindChild("GameClubScrollList/Mover/HuoJianBeiBaoItem");
		if(Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel >= 1){
			for(int i = 1; i <= 5; i++){
				UIStateToggleBtn levelBtn = (UIStateToggleBtn)hjbbItemView.FindChild("DaoJuUpgrade/Level" + i).GetComponent("UIStateToggleBtn");
				levelBtn.controlIsEnabled = false;
				if(i <= Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel){
					levelBtn.SetToggleState("upgrade");
				}else{
					levelBtn.SetToggleState("normal");
				}
			}
		}
		
		UIButton coinsNumBtn = (UIButton)hjbbItemView.FindChild("CoinsNum").GetComponent("UIButton");
		if(Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel < 5){
			coinsNumBtn.Text = ConstantData.huoJianBeiBaoNeedCoins[Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel].ToString();
		}else{
			coinsNumBtn.gameObject.layer = 10;
			coinsNumBtn.transform.GetChild(0).gameObject.layer = 10;
		}
		
		SpriteText upgradeText = (SpriteText)hjbbItemView.FindChild("UpgradeText").GetComponent("SpriteText");
		SpriteText currentLevelText = (SpriteText)hjbbItemView.FindChild("Text").GetComponent("SpriteText");
		Language_StyleAttach styleAttach = currentLevelText.GetComponent<Language_StyleAttach>();
		if(Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel == 0){
			upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiJieSuo].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[100].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[LanguageIndex.HuoJianBeiBao].text[(int)Game.systemLanguage];
		}else if(Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel == 5){
			upgradeText.Text = ConstantData.languageList[78].text[(int)Game.systemLanguage];
			currentLevelText.Text = ConstantData.languageList[LanguageIndex.HuoJianBeiBao].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[101].text[(int)Game.systemLanguage];
		}else{
			upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiShengJi].text[(int)Game.systemLanguage];
			// Mid-level caption shows huoJianBeiBaoFlyFloorNum for the current level between the
			// label's two attached text ids.
			currentLevelText.Text = ConstantData.languageList[styleAttach.text_IDs[0]].text[(int)Game.systemLanguage] + " " + ConstantData.huoJianBeiBaoFlyFloorNum[Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel] + " " + ConstantData.languageList[styleAttach.text_IDs[1]].text[(int)Game.systemLanguage];
		}
	}
	
	void UpdateJieZuXianDengView(){
		// Consumable item rather than an upgrade: it shows the owned count as "x" plus the number
		// and a fixed price, with no level handling.
		Transform jzxdItemView = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JieZuXianDengItem");
		UIButton numBtn = (UIButton)jzxdItemView.FindChild("NumBtn").GetComponent("UIButton");
		numBtn.Text = "x" + Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng.ToString();
		UIButton buyBtn = (UIButton)jzxdItemView.FindChild("CoinsNum").GetComponent("UIButton");
		buyBtn.Text = ConstantData.jieZuXianDengNeedCoins.ToString();
	}
	
	void UpdatePingBuQingYunView(){
		// Same count-and-price display for the second consumable.
		Transform pbqyItemView = gameClubPage.transform.FindChild("GameClubScrollList/Mover/PingBuQingYunItem");
		UIButton numBtn = (UIButton)pbqyItemView.FindChild("NumBtn").GetComponent("UIButton");
		numBtn.Text = "x" + Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun.ToString();
		UIButton buyBtn = (UIButton)pbqyItemView.FindChild("CoinsNum").GetComponent("UIButton");
		buyBtn.Text = ConstantData.pingBuQingYunNeedCoins.ToString();
	}
	
	void UpdateJueSeCoins(){
		// Only the character named "YiZu" is checked; once its usingState is above 0 its price
		// button and first child move to layer 10. Find with a null check means a missing item is
		// skipped instead of throwing.
		foreach(CharacterNameAndState nameAndState in Game.gameDataManager.gameData.characterData.nameAndStateArray ){
			if(nameAndState.name == "YiZu" && nameAndState.usingState > 0){
				Transform jueSeItemCoinsBtn = gameClubPage.transform.Find("GameClubScrollList/Mover/JueSeYiZuItem/CoinsNum");
				if(jueSeItemCoinsBtn != null)
				{
					jueSeItemCoinsBtn.gameObject.layer = 10;
					jueSeItemCoinsBtn.GetChild(0).gameObject.layer = 10;
				}
			}
		}
	}
	
	void UpdateJueSeView(){
		foreach(CharacterNameAndState nameAndState in Game.gameDataManager.gameData.characterData.nameAndStateArray ){
			// Each character's item is found by building "JueSe" + name + "Item", so every name in
			// nameAndStateArray needs a matching child under Mover.
			Transform jueSeItemView = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSe" + nameAndState.name + "Item");
			SpriteText upgradeText = (SpriteText)jueSeItemView.FindChild("UpgradeText").GetComponent("SpriteText");
			// usingState 0 shows the buy prompt, 1 shows language entry 77 and 2 shows the in-use
			// text; any other value leaves the caption unchanged.
			if(nameAndState.usingState == 0){
				upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiGouMai].text[(int)Game.systemLanguage];
			}else if(nameAndState.usingState == 1){
				upgradeText.Text = ConstantData.languageList[77].text[(int)Game.systemLanguage];
			}else if(nameAndState.usingState == 2){
				upgradeText.Text = ConstantData.languageList[LanguageIndex.ZhengZaiShiYong].text[(int)Game.systemLanguage];
			}
		}
		
		// Runs once after every caption is refreshed, so the player is reset with the latest
		// character states.
		Game.ResetPlayer();
	}
	
	public void OnPressedStart(){
		// Pressing start has no effect outside the main page.
		if(Game.gameState == eGameState.GameState_ShowMainPage){
			cam.enabled = true;
			backGround.SetActiveRecursively(false);
			pause.renderer.enabled = true;
			HideMainPage();
			
			// Sets the reference time for the countdown in Update, so its first tick comes one
			// real second after the press. isGameStart is read there once the countdown finishes,
			// to show the consumable buttons only at the start of a run.
			pauseBaseTime = Time.realtimeSinceStartup;
			Game.Restart();
			isGameStart = true;
			Game.audioManager.PlayButtonPressedMusic();
		}
		
	}
	
	void UpdateScore(){
		// While the player is falling the score is frozen at its last value.
		if(Game.playerController.IsFalling){
			return;
		}
		// Play-time factor is whole minutes played plus one: 130 seconds gives 130 / 60 = 2.17,
		// truncated to 2, plus 1 = 3. With 40 floors, a currentRongYuDianShu of 2 and a
		// lastPlayFactor of 1.5 the score is (int)(40 * 3 * 2 * 1.5) = 360, plus taskScoreAward.
		int playTimeFactor = ((int)(Game.gameDataManager.lastPlayTime / 60f)) + 1;
		Game.gameDataManager.lastPlayScore = (int)(Game.gameDataManager.lastPlayFloorsNum * playTimeFactor * currentRongYuDianShu * Game.gameDataManager.lastPlayFactor) + taskScoreAward;
		scoreText.Text = Game.gameDataManager.lastPlayScore.ToString();
	}

	// Update is called once per frame
	public void Update () {
		// These three calls run every frame in every state, including on the game-over page.
		UpdatePlayingUI();
		
		UpdateHatBar();
		
		Flash();
		
		// On the game-over page only the count-up animation runs; the rest of the HUD logic is
		// skipped.
		if(Game.gameState == eGameState.GameState_ShowGameOverPage){

			UpdateGameOverPage();
			
			return;
		}
		
		RebornTimeUpdate();
		
		UpdateScore();
		
		if(Game.gameState == eGameState.GameState_CountDownTimer){
			if(!countDownTimer.gameObject.active){
				countDownTimer.gameObject.active = true;
			}
			// Uses real time rather than scaled time, so the countdown advances whatever
			// Time.timeScale is; the scale is only set back to 1 when the count reaches zero.
			// countDownTime drops by whole units (3, 2, 1, 0), so the exact comparison with 0
			// holds.
			if((Time.realtimeSinceStartup - pauseBaseTime) >= 1){
				countDownTime --;
				pauseBaseTime = Time.realtimeSinceStartup;
			}
			if(countDownTime == 0){
				countDownTimer.Text = string.Empty;
				// Reset to 3 so the next countdown, for example after a reborn or pause, starts
				// from the same value.
				countDownTime = 3f;
				Game.gameState = eGameState.GameState_Gaming;
				Time.timeScale = 1;
				if(isGameStart){
					isGameStart = false;
					bool gotJZXD = false;
					bool gotPBQY = false;
					// A consumable counts as available only if the player owns at least one and
					// the tutorial is off.
					if(Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng > 0 && !Game.gameDataManager.gameData.settingsData.showTutorial){
						gotJZXD = true;
					}
					if(Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun > 0 && !Game.gameDataManager.gameData.settingsData.showTutorial){
						gotPBQY = true;
					}
					// Each owned consumable gets its button shown with its flash restarted, and a
					// lone one hides the other button. When neither is available no branch runs
					// and both buttons keep their previous state.
					if(gotJZXD && !gotPBQY){
						jieZuXianDengBtn.gameObject.SetActiveRecursively(true);
						FlashController jzxdBtnFlashController = jieZuXianDengBtn.GetComponent<FlashController>();
						jzxdBtnFlashController.ResetFlash();
						
						pingBuQingYunBtn.gameObject.SetActiveRecursively(false);
					}else if(!gotJZXD && gotPBQY){
						pingBuQingYunBtn.gameObject.SetActiveRecursively(true);
						FlashController pbqyBtnFlashController = pingBuQingYunBtn.GetComponent<FlashController>();
						pbqyBtnFlashController.ResetFlash();
						
						jieZuXianDengBtn.gameObject.SetActiveRecursively(false);
					}else if(gotJZXD && gotPBQY){
						jieZuXianDengBtn.gameObject.SetActiveRecursively(true);
						FlashController jzxdBtnFlashController = jieZuXianDengBtn.GetComponent<FlashController>();
						jzxdBtnFlashController.ResetFlash();
						
						pingBuQingYunBtn.gameObject.SetActiveRecursively(true);
						FlashController pbqyBtnFlashController = pingBuQingYunBtn.GetComponent<FlashController>();
						pbqyBtnFlashController.ResetFlash();
					}
					
				}
			}else{
				// While counting, the label shows the remaining whole number of seconds.
				countDownTimer.Text = countDownTime.ToString();
			}
		}
		
		UpdateLouCengTiShi();
		
		UpdateTaskPage();
		
		// The ruler arrow is only updated while a task is active.
		if(taskData.hasTask){
			UpdateRulerJianTou();
		}
	}
	
	void UpdateGameOverPage(){
		// The three totals are tallied one after another: score first, then floors, then coins.
		// Each frame only the first unfinished counter moves, by its step times Time.deltaTime.
		if(scoreN < Game.gameDataManager.lastPlayScore){
			SpriteText gameOverScoreText = (SpriteText)gameOverPage.transform.FindChild("Score").GetComponent("SpriteText");
			// Shows the value from before this frame's step; the exact final total is written once
			// the counter passes it.
			gameOverScoreText.Text = InsertComma((int)scoreN);
			scoreN += scoreStep * Time.deltaTime;
			// Scores under 200 skip the animation and jump straight to the final value.
			if(Game.gameDataManager.lastPlayScore < 200){
				scoreN = Game.gameDataManager.lastPlayScore;
			}
			if(scoreN >= Game.gameDataManager.lastPlayScore){
				gameOverScoreText.Text = InsertComma(Game.gameDataManager.lastPlayScore);
			}
		}else if(floorN < Game.gameDataManager.lastPlayFloorsNum){
			SpriteText floorsText = (SpriteText)gameOverPage.transform.FindChild("Floors2").GetComponent("SpriteText");
			floorsText.Text = ((int)floorN).ToString();
			floorN += floorStep * Time.deltaTime;
			// Fewer than 60 floors jump straight to the total, as scores do.
			if(Game.gameDataManager.lastPlayFloorsNum < 60){
				floorN = Game.gameDataManager.lastPlayFloorsNum;
			}
			if(floorN >= Game.gameDataManager.lastPlayFloorsNum){
				floorsText.Text = Game.gameDataManager.lastPlayFloorsNum.ToString();
			}
		}else if(coinN < Game.gameDataManager.lastPlayCoinsNum){
			SpriteText coinsText = (SpriteText)gameOverPage.transform.FindChild("Coins2").GetComponent("SpriteText");
			coinsText.Text = ((int)coinN).ToString();
			coinN += coinStep * Time.deltaTime;
			// Fewer than 50 coins also jump straight to the total.
			if(Game.gameDataManager.lastPlayCoinsNum < 50){
				coinN = Game.gameDataManager.lastPlayCoinsNum;
			}
			if(coinN >= Game.gameDataManager.lastPlayCoinsNum){
				coinsText.Text = Game.gameDataManager.lastPlayCoinsNum.ToString();
			}
		}
	}
	
	void UpdateStopMovingReminder(){
		if(isStopMovingReminderShowing){
			stopMovingAccumulatedTime += Time.deltaTime;
			if(stopMovingAccumulatedTime >= 1){
				// The remaining seconds are held only in the label text, parsed back to an integer
				// each tick. When the next value would be 0 the reminder is hidden rather than
				// showing 0.
				int showingNum = System.Convert.ToInt32(stopMovingReminder.Text);
				if((showingNum - 1) == 0){
					HideStopMovingReminderTime();
				}else{
					stopMovingReminder.Text = (showingNum - 1).ToString();
					// Subtracting one second keeps the leftover fraction, so 1.02 accumulated
					// becomes 0.02 and the ticks stay one second apart over time.
					stopMovingAccumulatedTime--;
				}
			}
		}
	}
	
	void UpdateLouCengTiShi(){
		if(isLouCengTiShiShowing){
			louCengTiShiTime += Time.deltaTime;
			// After 3 seconds on screen the floor banner slides back out to x = -550 times the
			// screen ratio over 0.75 seconds.
			if(louCengTiShiTime >= 3f){
				isLouCengTiShiShowing = false;
				posX = -550f * screen_X_Ratio_Pos;
				posY = -260f * screen_Y_Ratio_Pos;
				iTween.MoveTo(louCengTiShi, new Vector3(posX, posY, -9000), 0.75f); 
			}
		}else{
			// The banner appears whenever the floor count is a positive multiple of 50, such as
			// 50, 100 or 150, sliding in to x = -200 times the screen ratio with the floor number
			// filled in.
			if(!isLouCengTiShiShowing && Game.gameDataManager.lastPlayFloorsNum % 50 == 0 && Game.gameDataManager.lastPlayFloorsNum > 0){
				isLouCengTiShiShowing = true;
				louCengTiShiTime = 0;
				SpriteText louCengTiShiLouCengNumText = (SpriteText)louCengTiShi.transform.FindChild("LouCengNum").GetComponent("SpriteText");
				louCengTiShiLouCengNumText.Text = Game.gameDataManager.lastPlayFloorsNum.ToString();
				((UIButton)louCengTiShi.transform.FindChild("HeadIcon").GetComponent("UIButton")).SetUVs(new Rect(0, 0, 1.0f, 1.0f));
				
				posX = -200f * screen_X_Ratio_Pos;
				posY = -260 * screen_Y_Ratio_Pos;
				iTween.MoveTo(louCengTiShi, new Vector3(posX, posY, -9000), 0.75f); 
			}
		}
	}
	
	void UpdateTaskPage(){
		if(isTaskPageShowing){
			taskPageShowTime += Time.deltaTime;
			// The task page stays visible for 3 seconds and then slides to x = -294 times the
			// screen ratio.
			if(taskPageShowTime >= 3 ){
				isTaskPageShowing = false;
				taskPageShowTime = 0;
				posX = -294f * screen_X_Ratio_Pos;
				iTween.MoveTo(taskPage.gameObject, new Vector3(posX, 0, 0), 0.75f); 
				
				// With no active task the arrow is put back at its starting offset and the ruler
				// is hidden, ready for the next task.
				if(!taskData.hasTask){
					posX = 27 * screen_X_Ratio_Pos;
					posY = -161 * screen_Y_Ratio_Pos;
					tiShiRulerAndJianTou.transform.FindChild("JianTou").localPosition = new Vector3(posX, posY, 0);
					tiShiRulerAndJianTou.gameObject.SetActiveRecursively(false);
				}
				
			}
		}
	}
	
	public void OnPause(){
		
		// The click sound plays even when the press is ignored on the game-over page.
		Game.audioManager.PlayButtonPressedMusic();
		
		if(Game.gameState == eGameState.GameState_ShowGameOverPage){
			return;
		}
		
		// Each press toggles pause: a time scale of 0 freezes scaled-time movement, and 1 resumes
		// play in the gaming state.
		isPause = !isPause;
		
		if(isPause){
			Time.timeScale = 0;
			Game.gameState = eGameState.GameState_ShowPausePage;
		}else{
			Time.timeScale = 1;
			
			Game.gameState = eGameState.GameState_Gaming;
		}
	}
	
	public void OnPressedClub(){
		
		Game.audioManager.PlayButtonPressedMusic();
		
		if(Game.gameState == eGameState.GameState_ShowMainPage){
			
			// The club opened from the main page is marked as not being the game-over club.
			ClubIsForGameover = false;
			internalAMW.Show(1);
			
			HideMainPage();
			
			gameClubPage.SetActiveRecursively(true);
				
			// The character price button is updated after the page is activated, because Find does
			// not return children of an inactive hierarchy.
			UpdateJueSeCoins();
			
			Game.gameState = eGameState.GameState_ShowClubPage;
		
			UpdateShopTotalCoinsNum();
			
			StartCoroutine(ShowClubPage());
			
			Transform mainPageButton = gameClubPage.transform.FindChild("MainPageButton");
			Transform mainPageButton2 = gameClubPage.transform.FindChild("MainPageButton2");
			// The first main-page button is shown and the second hidden, each only if it exists
			// under the club page.
			if(mainPageButton != null){
				mainPageButton.renderer.enabled = true;
			}
			if(mainPageButton2 != null){
				mainPageButton2.gameObject.SetActiveRecursively(false);
			}
			
		}
		
		// Runs in every state, not only from the main page, so the club list always opens scrolled
		// back to the top.
		if(gameClubPage.transform.FindChild("GameClubScrollList") != null){
			UIScrollList scrollList = (UIScrollList)gameClubPage.transform.FindChild("GameClubScrollList").GetComponent(typeof(UIScrollList));
			scrollList.ScrollPosition = 0;
		}
	}
	
	public void OnPressedBack(){
		
		// These calls run whatever the current state is; only the page-specific hide coroutine and
		// the switch to the main-page state depend on it.
		ShowMainPageNow();
		
		internalAMW.Show(0);
		
		CalculateStoreNum();
		
		Game.audioManager.PlayButtonPressedMusic();
		// Each page has its own hide coroutine; in a state not listed here, no page is hidden and
		// gameState is left as it was.
		if(Game.gameState == eGameState.GameState_ShowClubPage){
			
			StartCoroutine(HideClubPage());
			
			Game.gameState = eGameState.GameState_ShowMainPage;
		}else if(Game.gameState == eGameState.GameState_ShowOptionsPage){
			StartCoroutine(HideOptionsPage());
			
			Game.gameState = eGameState.GameState_ShowMainPage;
		}else if(Game.gameState == eGameState.GameState_ShowAchievementsPage || Game.gameState == eGameState.GameState_ShowChengJiuPage){
			StartCoroutine(HideAchievementsPage());
			
			Game.gameState = eGameState.GameState_ShowMainPage;
		}else if(Game.gameState == eGameState.GameState_ShowIAPPage){
			StartCoroutine(HideIAPPage());
			
			Game.gameState = eGameState.GameState_ShowMainPage;
		}
		
	}
}
