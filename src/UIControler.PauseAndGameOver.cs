/*
 * Drives the pause, reborn, game-over, confirmation-window, club, options and upgrade screens of
 * the UIControler partial class, mostly by activating page GameObjects, sliding them with iTween
 * and switching Game.gameState. Many button handlers first check Game.gameState and ignore the
 * press otherwise, so that value decides which page currently accepts input. When a run ends,
 * RebornOrGameOver shows the reborn page and sets GameState_ShowRebornOrNotPage; Reborn then
 * either revives the player or opens the purchase page, while Reborn_Close falls through to
 * GameOver. GameOver runs the review and ad counters, fills the game-over page, stores the last
 * section and reports the results. ShowPausePage and ShowGameOverPage add a BlurEffect to the main
 * camera, and HidePausePage removes it.
 */
using System.Collections;
using UnityEngine;

public partial class UIControler : MonoBehaviour
{
    /// <summary>
    /// Blurs the scene and slides the pause page in from 800 scaled units above the centre to the
    /// origin; once the tween ends, iTween calls MovePausePageComplete on this object. The duration
    /// is 0.3 multiplied by the current Time.timeScale. The coroutine finishes after a single
    /// yield, and all the visible work is done before that yield.
    /// </summary>
    private IEnumerator ShowPausePage()
    {
        // A new BlurEffect is added on every call, and HidePausePage removes only one, so each
        // show needs its own matching hide.
        BlurEffect blur = Camera.mainCamera.gameObject.AddComponent("BlurEffect") as BlurEffect;
        blur.blurShader = Shader.Find("Hidden/BlurEffectConeTap");
        pausePage.SetActiveRecursively(true);
        posY = 800 * screen_Y_Ratio_Pos;
        pausePage.transform.position = new Vector3(0, posY, -9002f);
        iTween.MoveTo(pausePage, iTween.Hash(
            "position", new Vector3(0, 0, -9002f),
            "time", 0.3f * Time.timeScale,
            "easetype", iTween.EaseType.linear,
            "onComplete", "MovePausePageComplete",
            "onCompleteTarget", this.gameObject));
        yield return null;
    }
    
    /// <summary>
    /// Runs when the pause page's slide-in tween ends. Each of the four button colliders is
    /// disabled and then re-enabled, so all four end up enabled. Afterwards, any iTween component
    /// left on the main camera is destroyed. FindChild returns null for a missing child, and the
    /// collider access would then throw, so all four children must exist under pausePage.
    /// </summary>
    private void MovePausePageComplete()
    {
        pausePage.transform.FindChild("MainPageButton").collider.enabled = false;
        pausePage.transform.FindChild("RestartButton").collider.enabled = false;
        pausePage.transform.FindChild("ContinueButton").collider.enabled = false;
        pausePage.transform.FindChild("MoreGames").collider.enabled = false;
        pausePage.transform.FindChild("MainPageButton").collider.enabled = true;
        pausePage.transform.FindChild("RestartButton").collider.enabled = true;
        pausePage.transform.FindChild("ContinueButton").collider.enabled = true;
        pausePage.transform.FindChild("MoreGames").collider.enabled = true;
        iTween tween = Camera.mainCamera.gameObject.GetComponent("iTween") as iTween;
        if (tween != null)
        {
            Destroy(tween);
        }
    }

    /// <summary>
    /// Removes the camera blur if there is one, then deactivates the pause page and the background.
    /// StartCoroutine runs this body up to its yield straight away, so callers can override
    /// backGround.active on the lines after they start it, as OnPressedWarningWindowYesComplete
    /// does.
    /// </summary>
    private IEnumerator HidePausePage()
    {
        BlurEffect blur = Camera.mainCamera.gameObject.GetComponent("BlurEffect") as BlurEffect;
        if (blur != null)
            Destroy(blur);
        pausePage.SetActiveRecursively(false);
        backGround.active = false; 
        yield return null;
    }

    /// <summary>
    /// Slides the background to the origin at depth -9000, using the same 0.3-times-timeScale
    /// duration as the other page moves.
    /// </summary>
    private void ShowMainMenu()
    {
        iTween.MoveTo(backGround, new Vector3(0, 0, -9000f), 0.3f * Time.timeScale);
    }
    /// <summary>
    /// A null transform is ignored, so a help child missing from the reborn page doesn't stop
    /// RebornOrGameOver.
    /// </summary>
    public void SetHelpText(Transform tran, bool show)
    {
        if (tran != null)
            tran.gameObject.active = show;
    }
    /// <summary>
    /// Acts only while a run is live (Gaming or Invincible). Switching to
    /// GameState_ShowRebornOrNotPage makes Reborn and Reborn_Close accept input and stops a second
    /// call from running this again. The page shows the floor count, the run's coins, the total
    /// coins and the reborn cost from Get_RebornCost.
    /// </summary>
    public void RebornOrGameOver()
    {
        if (Game.gameState == eGameState.GameState_Gaming || Game.gameState == eGameState.GameState_Invincible)
        {
            SpriteText loucengShow = rebornPage.transform.FindChild("LouCengTiShi_Reborn/LouCengNum").GetComponent<SpriteText>();
            loucengShow.Text = Game.gameDataManager.lastPlayFloorsNum.ToString();
            // The reborn window's countdown starts at ConstantData.RebornOrNotWindowTime; Reborn
            // later sets it to -100.
            UIReborn_Time = ConstantData.RebornOrNotWindowTime;
            Game.gameState = eGameState.GameState_ShowRebornOrNotPage;
            // The coin button and its Text child move to layer 10 here, and Reborn puts both back
            // on layer 8.
            Game.uiController.coinNumBtn.layer = 10;
            Game.uiController.coinNumBtn.transform.FindChild("Text").gameObject.layer = 10;
            if (!rebornPage.active)
            {
                rebornPage.SetActiveRecursively(true);
            }
            // The pause button is hidden while the reborn page is up, and a successful Reborn
            // shows it again.
            if (pauseButton.active)
            {
                pauseButton.SetActiveRecursively(false);
            }

            //根据人物性别材质，显示角色对话
            if (Game.gameDataManager.currentCharacter.isMale)
            {
                // Exactly one of the two help sets is visible: help1_* for a male character and
                // help2_* otherwise.
                SetHelpText(rebornPage.transform.FindChild("help1_0"), true);
                SetHelpText(rebornPage.transform.FindChild("help1_2"), true);
                SetHelpText(rebornPage.transform.FindChild("help1_3"), true);
                SetHelpText(rebornPage.transform.FindChild("help2_0"),false);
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
            //文本给上变化

            UIButton currentCoinsButton = rebornPage.transform.FindChild("TotalCoins_current").GetComponent<UIButton>();
            currentCoinsButton.Text = Game.gameDataManager.lastPlayCoinsNum.ToString();

            UIButton totalCoinsButton = rebornPage.transform.FindChild("TotalCoins").GetComponent<UIButton>();
            totalCoinsButton.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();

            UIButton rebornCostButton = rebornPage.transform.FindChild("TotalCoins_Reborn").GetComponent<UIButton>();
            rebornCostButton.Text = Game.gameDataManager.Get_RebornCost().ToString();

            // The page is placed 700 scaled units below the centre and then slides up to -178
            // scaled units, keeping its z of -9002.
            posY = -700 * screen_Y_Ratio_Pos;
            rebornPage.transform.position = new Vector3(0, posY, -9002f);
            posY = -178 * screen_Y_Ratio_Pos;
            iTween.MoveTo(rebornPage, iTween.Hash(
               "position", new Vector3(0, posY, rebornPage.transform.position.z),
               "time", 0.3f * Time.timeScale,
               "easetype", iTween.EaseType.linear));
        }
    }
    /// <summary>
    /// Ends the run without reviving. It only works while the reborn page owns the state, which
    /// also keeps GameOver from being reached twice through this button.
    /// </summary>
    public void Reborn_Close()
    {
        if (Game.gameState == eGameState.GameState_ShowRebornOrNotPage)
        {
            rebornPage.SetActiveRecursively(false);
            GameOver();
        }
    }

    /// <summary>
    /// Reborn_Use decides whether the revive is allowed, and on failure the purchase page opens for
    /// reborn. In that case Game.gameState stays at ShowRebornOrNotPage, so the player can press
    /// again after buying. On success, the layers and pause button changed by RebornOrGameOver are
    /// restored, time is set back to normal speed and the player is revived.
    /// </summary>
    public void Reborn()
    {
        if (Game.gameState == eGameState.GameState_ShowRebornOrNotPage)
        {
            if (Game.gameDataManager.Reborn_Use())
            {
                Game.uiController.coinNumBtn.layer = 8;
                Game.uiController.coinNumBtn.transform.FindChild("Text").gameObject.layer = 8;
                // -100 is written over the reborn countdown value set in RebornOrGameOver.
                UIReborn_Time = -100;
                pauseButton.SetActiveRecursively(true);
                Time.timeScale = 1;
                Game.playerController.Rope_Reborn();
                rebornPage.SetActiveRecursively(false);

                // rebornTimesInLastGame is included later in the Flurry_GameOver report, so each
                // successful revive in a run is counted there.
                Game.gameDataManager.rebornTimesInLastGame++;
                Game.gameDataManager.chongWanNum++;
                Debug.Log("FloorNumText: " + Game.gameDataManager.GetFloorsRangeText());
                internalFlurry.Flurry_Reborn(Game.playerController.wallSectionBelong.sectionId, Game.gameDataManager.GetFloorsRangeText(), Game.infiniteWallManager.whichFloorData);
                internalAMW.Show(0);
            }
            else
            {
                OnPressedIAPPage_ForReborn();               
            }
        }
    }

    /// <summary>
    /// Counts games that ended above ConstantData.reviewFloor floors; a game that ends exactly on
    /// that floor is not counted. When the count reaches reviewTriggerNum, the count is reset,
    /// ShowNewReview is scheduled after reviewDelay seconds and true is returned, which makes
    /// GameOver skip the ad for that game. Once hasReviewAlready is set, nothing is counted and
    /// false is always returned.
    /// </summary>
    public bool GameOver_ReviewLogic()
    {
        if (!Game.gameDataManager.gameData.wwwData.hasReviewAlready)
        {
            if (Game.gameDataManager.lastPlayFloorsNum>ConstantData.reviewFloor)
                ++Game.gameDataManager.gameData.wwwData.playTimesForReview;

            if (Game.gameDataManager.gameData.wwwData.playTimesForReview >= ConstantData.reviewTriggerNum)
            {
                Game.gameDataManager.gameData.wwwData.playTimesForReview = 0;
                Invoke("ShowNewReview", ConstantData.reviewDelay);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Called by name through Invoke from GameOver_ReviewLogic, so renaming it breaks the review
    /// prompt.
    /// </summary>
    public void ShowNewReview()
    { 
        internalAMW.ShowRateWindow();
    }

    /// <summary>
    /// The counter grows by one per call until it reaches flurry_Interval; the next call resets it
    /// and shows the ad. With an interval of 2, the counter goes 0→1, then 1→2, and on the third
    /// call the ad shows, so one ad appears every interval+1 games. An interval of 0 shows one on
    /// every call.
    /// </summary>
    public void FlurryAd_logic()
    { 
        if (Game.gameDataManager.gameData.wwwData.playTimesForFlurryAd >= Game.gameDataManager.gameData.wwwRecord.flurry_Interval)
        {
            Game.gameDataManager.gameData.wwwData.playTimesForFlurryAd = 0;
            Game.flurryAd.ShowAd();
        }
        else
        {
            ++Game.gameDataManager.gameData.wwwData.playTimesForFlurryAd;
        }
    }
    
    /// <summary>
    /// Finishes a run. The review check runs first and, if it returns false, the ad counter runs,
    /// but only on devices other than the listed iPod touch generations and the first iPad, and
    /// only when SwitchHelper.FlurryIsOn. The page is then filled, the state becomes
    /// GameState_ShowGameOverPage and the results are reported.
    /// </summary>
    public void GameOver()
    {
        bool showReviewAlready = GameOver_ReviewLogic();
        if(!showReviewAlready)
        { 
                if (iPhone.generation == iPhoneGeneration.iPodTouch1Gen || iPhone.generation == iPhoneGeneration.iPodTouch2Gen 
						|| iPhone.generation == iPhoneGeneration.iPodTouch3Gen
                        || iPhone.generation == iPhoneGeneration.iPodTouch4Gen
						|| iPhone.generation == iPhoneGeneration.iPad1Gen) {
                }
                else {
                    if (SwitchHelper.FlurryIsOn()) {
                        FlurryAd_logic();
                    }                
                } 
        }
        // The page is activated before the new-record markers are changed. The three marker
        // renderers all follow BreakRecord, and each missing marker child is skipped.
        gameOverPage.SetActiveRecursively(true);

        if (Game.gameDataManager.BreakRecord())
        {
            if (gameOverPage.transform.FindChild("newrecord_0") != null)
                gameOverPage.transform.FindChild("newrecord_0").renderer.enabled = true;
            if (gameOverPage.transform.FindChild("newrecord_2") != null)
                gameOverPage.transform.FindChild("newrecord_2").renderer.enabled = true;
            if (gameOverPage.transform.FindChild("newrecord_3") != null)
                gameOverPage.transform.FindChild("newrecord_3").renderer.enabled = true;
        }
        else
        {
            if (gameOverPage.transform.FindChild("newrecord_0") != null)
                gameOverPage.transform.FindChild("newrecord_0").renderer.enabled = false;
            if (gameOverPage.transform.FindChild("newrecord_2") != null)
                gameOverPage.transform.FindChild("newrecord_2").renderer.enabled = false;
            if (gameOverPage.transform.FindChild("newrecord_3") != null)
                gameOverPage.transform.FindChild("newrecord_3").renderer.enabled = false;
        }
        CalculateStoreNum();
        rebornPage.SetActiveRecursively(false);

        Game.gameState = eGameState.GameState_ShowGameOverPage;
        // With no wall section the player is in, -1 is stored. This must be set before
        // Flurry_GameOver below reads lastPlaySectionID.
        if (Game.playerController.wallSectionBelong == null)
            Game.gameDataManager.lastPlaySectionID = -1;
        else
            Game.gameDataManager.lastPlaySectionID = Game.playerController.wallSectionBelong.sectionId; 
        UpdateShopTotalCoinsNum();
        Game.gameDataManager.UpdateLifeTimeData();
        UpdateAchieveView();
        SetGameOverPageText();
        // The page slides in from wherever it was last left, since no start position is set here.
        // After the game-over main-page button it is 1100 scaled units up, and after the club
        // button it is 1200.
        StartCoroutine(ShowGameOverPage());
        Debug.Log("FloorNumText: " + Game.gameDataManager.GetFloorsRangeText());
        internalFlurry.Flurry_GameOver(Game.gameDataManager.lastPlayCoinsNum, Game.gameDataManager.lastPlayTime, Game.gameDataManager.lastPlaySectionID, Game.gameDataManager.rebornTimesInLastGame,Game.gameDataManager.GetFloorsRangeText(),Game.infiniteWallManager.whichFloorData);
        Gamecenter_control.Report(Game.gameDataManager.lastPlayScore, Game.gameDataManager.lastPlayCoinsNum, Game.gameDataManager.lastPlayFloorsNum);
    }
    
    /// <summary>
    /// Adds a second camera blur and slides the game-over page to the origin. Nothing in this
    /// class's game-over paths calls HidePausePage, so this blur stays on the camera when the
    /// player leaves through the restart or main-page buttons.
    /// </summary>
    private IEnumerator ShowGameOverPage()
    {
        BlurEffect blur = Camera.mainCamera.gameObject.AddComponent("BlurEffect") as BlurEffect;
        blur.blurShader = Shader.Find("Hidden/BlurEffectConeTap");
        iTween.MoveTo(gameOverPage, iTween.Hash(
            "position", new Vector3(0, 0, -9002f), 
            "time", 0.3 * Time.timeScale, 
            "easetype", iTween.EaseType.linear));
        yield return null;
    }
    /// <summary>
    /// Resuming doesn't unpause at once. It hides the pause page, switches to
    /// GameState_CountDownTimer with countDownTime 3, and records pauseBaseTime from
    /// realtimeSinceStartup, which keeps counting while Time.timeScale is 0. isPausePretecting is
    /// set and the player's command queue is cleared before play continues.
    /// </summary>
    public void OnPressedResume()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState == eGameState.GameState_ShowPausePage)
        {
            Game.audioManager.UnpauseFlyMusic();
            // internalAMW.Show(0) is used on every path back to play or the main page, while the
            // club page from the game-over screen uses Show(1).
            internalAMW.Show(0);
            backGround.active = false; 
            StartCoroutine(HidePausePage());
            Game.gameState = eGameState.GameState_CountDownTimer;
            pauseBaseTime = Time.realtimeSinceStartup;
            pause.renderer.enabled = true;
            countDownTime = 3;
            Game.playerController.isPausePretecting = true;
            Game.playerController.ClearCommandQueue();
        }
    }

    /// <summary>
    /// Fills the stats panel from the saved single-run bests and lifetime totals. Only the highest
    /// score goes through InsertComma; the other values use plain ToString. Each named child must
    /// exist under GameChengJiPage, because the results aren't null-checked.
    /// </summary>
    private void SetAchievementData()
    {
        Transform GameStatus = gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage");
        SpriteText toppestScore = (GameStatus.FindChild("ToppestScore").GetComponent("SpriteText") as SpriteText);
        toppestScore.Text = InsertComma(Game.gameDataManager.gameData.singleClimbData.highestScore);
        SpriteText highestFloor = (GameStatus.FindChild("HighestFloor").GetComponent("SpriteText") as SpriteText);
        highestFloor.Text = Game.gameDataManager.gameData.singleClimbData.highestFloor.ToString();
        SpriteText mostCoins = (GameStatus.FindChild("MostCoins").GetComponent("SpriteText") as SpriteText);
        mostCoins.Text = Game.gameDataManager.gameData.singleClimbData.mostCoins.ToString();
        SpriteText totalFloors = (GameStatus.FindChild("TotalFloors").GetComponent("SpriteText") as SpriteText);
        totalFloors.Text = Game.gameDataManager.gameData.lifeTimeData.totalFloorCounts.ToString();
        SpriteText totalGames = (GameStatus.FindChild("TotalGames").GetComponent("SpriteText") as SpriteText);
        totalGames.Text = Game.gameDataManager.gameData.lifeTimeData.totalGameCounts.ToString();
        UIButton coinNum = (GameStatus.FindChild("CoinNum").GetComponent("UIButton") as UIButton);
        coinNum.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
    }

    /// <summary>
    /// Maps the floor count to a percentage by straight-line interpolation between the paired
    /// values and percents tables, taking the highest breakpoint not above the count. For 300
    /// floors the segment is 50–500, so rate = 250/450 ≈ 0.556 and percent = 30 + 0.556 × 60 ≈
    /// 63.3, which truncates to 63. At 100000 floors or more, 100 is returned.
    /// </summary>
    private int GetYouBeatPercentage()
    {
        float playFloors = Game.gameDataManager.lastPlayFloorsNum;
        float[] values = {0,10,50,500,5000,10000,100000};
        float[] percents = { 0,10,30,90,97,99,100 };
        if(playFloors >= values[values.Length-1])
        {
            return (int)percents[percents.Length-1];
        }
        // The search starts at the second-to-last breakpoint, because index + 1 must still be a
        // valid upper bound. Only a negative count gets past index 0 and reaches the return of 0.
        int index = values.Length-2;
        for (;index>=0 ;index--)
        {
            if (playFloors >= values[index])
            {
                float rate = (playFloors - values[index]) / (values[index + 1] - values[index]);
                float percent = percents[index] + rate * (percents[index + 1] - percents[index]);
                return (int)percent;
            }
        }
        return 0;
    }
    
    /// <summary>
    /// Score, floors and coins are reset to "0", while the per-step values are set from the last
    /// run. The step values are the coin and floor totals unchanged and the score halved by integer
    /// division, so a score of 1001 gives a step of 500.
    /// </summary>
    private void SetGameOverPageText()
    {
        SpriteText msgScore = gameOverPage.transform.FindChild("Score").GetComponent("SpriteText") as SpriteText;
        msgScore.Text = "0";

        SpriteText msgLuCeng = gameOverPage.transform.FindChild("Floors2").GetComponent("SpriteText") as SpriteText;
        msgLuCeng.Text = "0";

        SpriteText msgCoins = gameOverPage.transform.FindChild("Coins2").GetComponent("SpriteText") as SpriteText;
        msgCoins.Text = "0";

        SpriteText msgMultiplyer = gameOverPage.transform.FindChild("MultiplierBackText").GetComponent("SpriteText") as SpriteText;
        // The multiplier text shows one less than currentRongYuDianShu, so a value of 3 displays
        // "2x".
        msgMultiplyer.Text = (currentRongYuDianShu - 1) + "x";

        SpriteText msgTotalCoins = gameOverPage.transform.FindChild("TotalCoins/txt").GetComponent("SpriteText") as SpriteText;
        msgTotalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();

        coinStep = Game.gameDataManager.lastPlayCoinsNum / 1;
        floorStep = Game.gameDataManager.lastPlayFloorsNum / 1;
        scoreStep = Game.gameDataManager.lastPlayScore / 2;

        UpdateYouBeat(gameOverPage.transform.FindChild("YouBeat1").GetComponent<SpriteText>());
    }
    /// <summary>
    /// In Simplified Chinese, the text size drops to 36 when 100% is shown, before the text is set.
    /// </summary>
    private void UpdateYouBeat(SpriteText txt)
    {
        int youBeatPercentage = GetYouBeatPercentage();
        if (youBeatPercentage == 100 && Game.systemLanguage == SystemLanguage.ChineseSimplified)
            txt.SetCharacterSize(36);
        txt.Text = youBeatPercentage + "%";
    }
    /// <summary>
    /// Builds the digits from the lowest place upward into reversedDigits, adding a comma after
    /// every third digit, and then reverses the string. For 1234567 the reversed string grows to
    /// "765,432,1" and comes back as "1,234,567". Zero is handled up front because the loop would
    /// otherwise produce an empty string.
    /// </summary>
    private string InsertComma(int x)
    {
        if (x == 0)
            return x.ToString();
        string reversedDigits = string.Empty;
        long placeValue = 1;
        for (int i = 0; i < 20; i++)
        {
            // j is x with the digits already emitted removed; once it reaches 0, every digit has
            // been written.
            long j = x / placeValue;
            if (j > 0)
            {
                // placeValue grows by ten each digit; the cap of 20 passes keeps the loop bounded
                // because an int has at most ten digits.
                placeValue *= 10;
                reversedDigits += ((x % placeValue) / (placeValue/10)).ToString();
                // The j >= 10 test stops a leading comma when a group of three ends on the top
                // digit. For 123456, j is 1 when the final digit is written at i = 5, so "654,321"
                // gets no trailing comma and reverses to "123,456".
                if(i%3==2)
                if (j >= 10)
                    reversedDigits += ",";
            }
            else
            {
                break;
            }
        }
        string result = string.Empty;
        for (int i = reversedDigits.Length - 1; i >= 0;i-- )
        {
            result += reversedDigits[i];
        }
        return result;
    }
    
     /// <summary>
     /// Shows the live run's score with thousands commas, the floor and coin counts, and the saved
     /// coin total on the pause page.
     /// </summary>
     private void SetPausePageText()
    {
        SpriteText msgScore = pausePage.transform.FindChild("Score").GetComponent("SpriteText") as SpriteText;
        msgScore.Text = InsertComma(Game.gameDataManager.lastPlayScore);

        SpriteText msgLuCeng = pausePage.transform.FindChild("Floors2").GetComponent("SpriteText") as SpriteText;
        msgLuCeng.Text = Game.gameDataManager.lastPlayFloorsNum.ToString();

        SpriteText msgCoins = pausePage.transform.FindChild("Coins2").GetComponent("SpriteText") as SpriteText;
        msgCoins.Text = Game.gameDataManager.lastPlayCoinsNum.ToString();

        UIButton msgTotalCoins = pausePage.transform.FindChild("TotalCoins").GetComponent("UIButton") as UIButton;
        msgTotalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
    }

    /// <summary>
    /// Confirms the pause-page confirmation window. The window slides back down to -680 scaled
    /// units over 0.1 × timeScale, and the actual restart or exit happens in
    /// OnPressedWarningWindowYesComplete when the tween ends.
    /// </summary>
    public void OnPressedWarningWindowYes()
    {
        UpdateShopTotalCoinsNum();
        Game.audioManager.PlayButtonPressedMusic();
        blackPage.gameObject.SetActiveRecursively(false);
        posY = -680 * screen_Y_Ratio_Pos;
        iTween.MoveTo(warningWindow, iTween.Hash(
            "position", new Vector3(0, posY, -9300f), 
            "time", 0.1f * Time.timeScale,
            "easetype", iTween.EaseType.linear, 
            "onComplete", "OnPressedWarningWindowYesComplete", 
            "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Runs after the confirmation window has left the screen. Normal time is restored,
    /// pauseBaseTime is reset and the pause page is hidden. isWarningWindowRestart, set by
    /// whichever pause button opened the window, then chooses between Game.Restart and returning to
    /// the main page.
    /// </summary>
    public void OnPressedWarningWindowYesComplete()
    {
        Time.timeScale = 1;
        pauseBaseTime = Time.realtimeSinceStartup;

        MainCamHide(1f);
        internalAMW.Show(0);
        CalculateStoreNum();
        warningWindow.SetActiveRecursively(false);
        StartCoroutine(HidePausePage());
        pause.renderer.enabled = true;
        if (isWarningWindowRestart)
        {
            Game.Restart();
        }
        else
        {
            // This has to come after HidePausePage, which already ran up to its yield and turned
            // the background off; setting it here turns it back on for the main page.
            backGround.active = true;
            Game.infiniteWallManager.DestroyAllObjects();
            Game.gameState = eGameState.GameState_ShowMainPage;
            gameMainPage.SetActiveRecursively(true);
            ShowMainPageNow();          
        }
    }

    /// <summary>
    /// Cancels the confirmation window. The window slides down and the state is set back to
    /// GameState_ShowPausePage, so the pause-page buttons work again.
    /// </summary>
    public void OnPressedWarningWindowNo()
    {
        Game.audioManager.PlayButtonPressedMusic();
        posY = -680 * screen_Y_Ratio_Pos;
        iTween.MoveTo(warningWindow, iTween.Hash(
            "position", new Vector3(0, posY, -9300f),
            "time", 0.12f * Time.timeScale,
            "easetype", iTween.EaseType.linear));
        blackPage.gameObject.SetActiveRecursively(false);
        Game.gameState = eGameState.GameState_ShowPausePage;
    }

    public void OnPressedSet()
    {
        Game.audioManager.PlayButtonPressedMusic();
    }

    /// <summary>
    /// Displays the given number of seconds and marks the reminder as shown.
    /// </summary>
    public void SetStopMovingReminderTime(int time)
    {
        stopMovingReminder.Text = time.ToString();
        isStopMovingReminderShowing = true;
	}

	/// <summary>
	/// Clears the text and also resets stopMovingAccumulatedTime, so the next reminder starts
	/// timing from zero.
	/// </summary>
	public void HideStopMovingReminderTime()
    {
        stopMovingReminder.Text = string.Empty;
        isStopMovingReminderShowing = false;
        stopMovingAccumulatedTime = 0;
	}

    /// <summary>
    /// Leaves the game-over page for the club page. The game-over page slides up to 1200 scaled
    /// units and the club page slides up from -1100 to the origin. ClubIsForGameover is set so that
    /// OnPressedGameClubBackBtn returns here rather than to the main page. The club page's first
    /// main-page button is hidden by its renderer, and MainPageButton2 is shown in its place.
    /// </summary>
    public void OnPressedGameOverGameClubPageBtn()
    {
        if (Game.gameState == eGameState.GameState_ShowGameOverPage)
        {
            ClubIsForGameover = true;
            posY = 1200 * screen_Y_Ratio_Pos;      
            iTween.MoveTo(gameOverPage, iTween.Hash(
                "position", new Vector3(0, posY, -9002f), 
                "time", 0.3 * Time.timeScale, 
                "easetype", iTween.EaseType.linear));
            
            posY = -1100 * screen_Y_Ratio_Pos;
            gameClubPage.transform.position = new Vector3(0, posY, -9020f);
            iTween.MoveTo(gameClubPage, iTween.Hash(
                "position", new Vector3(0, 0, -9020f), 
                "time", 0.3f * Time.timeScale,
                "easetype", iTween.EaseType.linear));

            internalAMW.Show(1);
            
            gameClubPage.SetActiveRecursively(true);
            Game.gameState = eGameState.GameState_ShowClubPage;
            UpdateShopTotalCoinsNum();
            Transform mainPageButton = gameClubPage.transform.FindChild("MainPageButton");
            Transform mainPageButton2 = gameClubPage.transform.FindChild("MainPageButton2"); 
            if (mainPageButton != null)
                mainPageButton.renderer.enabled = false;
            if (mainPageButton2 != null)
                mainPageButton2.gameObject.SetActiveRecursively(true);
        }
    }
    
	/// <summary>
	/// The state switches to the main page at once, while the game-over page slides up to 1100
	/// scaled units. The remaining teardown waits for MoveGameOverPageComplete when that tween
	/// ends.
	/// </summary>
	public void OnPressedGameOverGameMainPageBtn()
    {
        if (Game.gameState == eGameState.GameState_ShowGameOverPage)
        {
            MainCamHide(1f);
            Game.gameState = eGameState.GameState_ShowMainPage;
            ShowMainPageNow();
            
            internalAMW.Show(0);
            CalculateStoreNum();
            
            posY = 1100 * screen_Y_Ratio_Pos;
            iTween.MoveTo(gameOverPage, iTween.Hash(
                "position", new Vector3(0, posY, -9002f), 
                "time", 0.3 * Time.timeScale, 
                "easetype", iTween.EaseType.linear,
                "onComplete", "MoveGameOverPageComplete", 
                "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Completes the exit from the game-over page: normal time, main page and background on, and
    /// all wall objects destroyed. In Simplified Chinese the main page's MessageCenter child is
    /// kept hidden.
    /// </summary>
    private void MoveGameOverPageComplete()
    {
        Time.timeScale = 1f;
        gameOverPage.SetActiveRecursively(false);
        gameMainPage.SetActiveRecursively(true);
        backGround.active = true;
        Game.infiniteWallManager.DestroyAllObjects();
        if (Game.systemLanguage == SystemLanguage.ChineseSimplified)
            gameMainPage.transform.FindChild("MessageCenter").gameObject.SetActiveRecursively(false);
    }

	/// <summary>
	/// Restarts straight from the game-over page, with no confirmation window, after restoring
	/// normal time and resetting pauseBaseTime.
	/// </summary>
	public void OnPressedGameOverPageRestartGameBtn()
    {
        if (Game.gameState == eGameState.GameState_ShowGameOverPage)
        {
            Time.timeScale = 1f;
            pauseBaseTime = Time.realtimeSinceStartup;
            backGround.active = false;
            gameOverPage.SetActiveRecursively(false);
            Game.Restart();
        }
    }

    /// <summary>
    /// Returns from options to the main page without checking the state first.
    /// </summary>
    public void OnPressedGameOptionsPageBackBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        internalAMW.Show(0);
        CalculateStoreNum();
        gameOptionsPage.SetActiveRecursively(false);
        Time.timeScale = 1;
        gameMainPage.SetActiveRecursively(true);
        ShowMainPageNow();
        Game.gameState = eGameState.GameState_ShowMainPage;
    }

    /// <summary>
    /// Switches the options screen from About Us back to Settings. The arrow moves to x = -48
    /// scaled units on the same row used by OnPressedAboutUsBtn. The About Us page goes to layer 10
    /// and the sky-blue MiddleFront is shown again. The arrow tween lasts a fixed 0.2 seconds, not
    /// a timeScale-multiplied time.
    /// </summary>
    public void OnPressedGameOptionsPageSettingsBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState == eGameState.GameState_ShowAboutUsPage)
        {   
            Game.gameState = eGameState.GameState_ShowOptionsPage;
            gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.layer = 10;
            gameOptionsPage.transform.FindChild("UiSkyBlueBackGround/MiddleFront").gameObject.active = true;
            posX = -48 * screen_X_Ratio_Pos;
            posY = -357 * screen_Y_Ratio_Pos * ScaleRate;
            iTween.MoveTo(gameOptionsPage.transform.FindChild("JianTou").gameObject, iTween.Hash(
                "position", new Vector3(posX, posY, -9020f),
                "easeType", iTween.EaseType.easeOutExpo,
                "time", 0.2f));
            gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.SetActiveRecursively(false);
            gameOptionsPage.transform.FindChild("OptionsPage").gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// The mirror of OnPressedGameOptionsPageSettingsBtn. It works only from the options state,
    /// moves the arrow to x = 201 scaled units, puts the About Us page on layer 8 and hides
    /// MiddleFront.
    /// </summary>
    public void OnPressedAboutUsBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState == eGameState.GameState_ShowOptionsPage)
        {
            Game.gameState = eGameState.GameState_ShowAboutUsPage;
            gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.layer = 8;
            gameOptionsPage.transform.FindChild("UiSkyBlueBackGround/MiddleFront").gameObject.active = false;
            posX = 201 * screen_X_Ratio_Pos;
            posY = -357 * screen_Y_Ratio_Pos * ScaleRate;
            iTween.MoveTo(gameOptionsPage.transform.FindChild("JianTou").gameObject, iTween.Hash(
                "position", new Vector3(posX, posY, -9020f), 
                "easeType", iTween.EaseType.easeOutExpo,
                "time", 0.2f));
            gameOptionsPage.transform.FindChild("OptionsPage").gameObject.SetActiveRecursively(false);
            gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Restores normal time, shows the main page and sets the main-page state, matching the end of
    /// OnPressedGameOptionsPageBackBtn.
    /// </summary>
    private void MoveGameOptionsPageComplete()
    {
        Time.timeScale = 1f;
        gameMainPage.SetActiveRecursively(true);
        Game.gameState = eGameState.GameState_ShowMainPage;
    }

    /// <summary>
    /// Opens the confirmation window in restart mode. The window is placed 500 scaled units up and
    /// slides to the centre. The restart texts are put on layer 8 and the quit texts on layer 10;
    /// OnPressedGamePausePageMainPageBtn swaps these layers. The state stays ShowPausePage while
    /// the window is up.
    /// </summary>
    public void OnPressedGamePausePageRestartBtn()
    {
        if (Game.gameState != eGameState.GameState_ShowPausePage)
            return;
        Game.audioManager.PlayButtonPressedMusic();
        blackPage.gameObject.SetActiveRecursively(true);
        warningWindow.SetActiveRecursively(true);
        posY = 500 * screen_Y_Ratio_Pos;
        warningWindow.transform.position = new Vector3(0, posY, warningWindow.transform.position.z);
        isWarningWindowRestart = true;
        foreach (GameObject each in warningWindow_restartTxt)
        {
            if (each != null)
                each.layer = 8;
        }
        foreach (GameObject each in warningWindow_quitTxt)
        {
            if (each != null)
                each.layer = 10;
        }
        iTween.MoveTo(warningWindow, iTween.Hash(
            "position", new Vector3(0, 0, warningWindow.transform.position.z),
            "easeType", iTween.EaseType.linear, 
            "time", 0.14f * Time.timeScale,
            "onComplete", "MoveWarningWindowComplete", 
            "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// After the window finishes sliding in, each of the yes and no colliders is disabled and
    /// re-enabled, so both end up enabled. Both children must exist, because the FindChild results
    /// aren't null-checked.
    /// </summary>
    private void MoveWarningWindowComplete()
    {
        Transform yes = warningWindow.transform.FindChild("yes");
        yes.collider.enabled = false;
        yes.collider.enabled = true;

        Transform no = warningWindow.transform.FindChild("no");
        no.collider.enabled = false;
        no.collider.enabled = true;
    }

    /// <summary>
    /// Same as the restart button, but isWarningWindowRestart is false and the quit texts are put
    /// on layer 8, so confirming leads to the main page.
    /// </summary>
    public void OnPressedGamePausePageMainPageBtn()
    {
        if (Game.gameState != eGameState.GameState_ShowPausePage)
            return;
        Game.audioManager.PlayButtonPressedMusic();
        
        blackPage.gameObject.SetActiveRecursively(true);

        warningWindow.SetActiveRecursively(true);
        posY = 500 * screen_Y_Ratio_Pos;
        warningWindow.transform.position = new Vector3(0, posY, warningWindow.transform.position.z);
        isWarningWindowRestart = false;
        foreach (GameObject each in warningWindow_restartTxt)
        {
            if (each != null)
                each.layer = 10;
        }
        foreach (GameObject each in warningWindow_quitTxt)
        {
            if (each != null)
                each.layer = 8;
        }
        iTween.MoveTo(warningWindow, iTween.Hash(
            "position", new Vector3(0, 0, warningWindow.transform.position.z), 
            "easeType", iTween.EaseType.linear, 
            "time", 0.14f * Time.timeScale,
            "onComplete", "MoveWarningWindowComplete", 
            "onCompleteTarget", this.gameObject));
    }
    
    /// <summary>
    /// Returns from the club page. When the club page was opened from the game-over page, the
    /// game-over page slides back from 1200 scaled units to the origin and the flag is cleared;
    /// otherwise the main page is shown.
    /// </summary>
    public void OnPressedGameClubBackBtn()
    {
        CalculateStoreNum();
        Game.audioManager.PlayButtonPressedMusic();
        if (ClubIsForGameover)
        {
            gameClubPage.SetActiveRecursively(false);
            iTween.MoveTo(gameOverPage, iTween.Hash(
                "position", new Vector3(0, 0, -9002f), 
                "time", 0.3 * Time.timeScale, 
                "easetype", iTween.EaseType.linear));

            Game.gameState = eGameState.GameState_ShowGameOverPage;
            ClubIsForGameover = false;
        }
        else
        {
            internalAMW.Show(0);
            gameClubPage.SetActiveRecursively(false);
            gameMainPage.SetActiveRecursively(true);
            Game.gameState = eGameState.GameState_ShowMainPage;
            ShowMainPageNow();
        }
    }

    /// <summary>
    /// Upgrades the item only below level 5, so daJinBiNeedCoins needs at least five entries. The
    /// price is indexed by the current level: at level 2, daJinBiNeedCoins[2] is taken from the
    /// coin total and the level becomes 3. Data is saved only after a successful purchase; with too
    /// few coins the purchase page opens with argument 1, and at level 5 only the click sound
    /// plays.
    /// </summary>
    public void OnPressedDaJinBiUpgradeBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        int daJinBiLevel = Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel;
        if (daJinBiLevel < 5)
        {
            if (ConstantData.daJinBiNeedCoins[daJinBiLevel] <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
            {
                Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.daJinBiNeedCoins[daJinBiLevel];
                Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel++;
                UpdateDaJinBiItemView();
                UpdateShopTotalCoinsNum();
                Game.gameDataManager.Save();
            }
            else
            {
                OnPressedIAPPage(1);
            }
        }
    }
}
