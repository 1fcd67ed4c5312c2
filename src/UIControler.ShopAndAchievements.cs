/*
 * Runs the coin shop, the in-run fly items, the character picker, the achievement page and the
 * task ruler for the UI controller, all working on the shared save data in
 * Game.gameDataManager.gameData. Every coin purchase follows the same path: check
 * currentTotalCoins, deduct, change the owned level or count, refresh the views and Save; when
 * coins fall short the coin IAP page opens instead. For achievements, UpdateAchieveView sets
 * whichChengJiuItem to an entry's index and then starts that entry's callback by name; the
 * AwardFor methods read whichChengJiuItem to decide which status flag to set, so that field must
 * be set before a check runs. Page switches use iTween moves, and some of them chain through
 * onComplete callbacks by method name.
 */
using UnityEngine;
using System.Collections;

public partial class UIControler : MonoBehaviour
{
	/// <summary>
	/// Upgrades the ciTie item by one level, up to a cap of 5. The current level is the index into
	/// ciTieNeedCoins, so going from level 2 to 3 costs ciTieNeedCoins[2]. At level 5 the press
	/// only plays the sound and does nothing else, and it does not open the IAP page.
	/// </summary>
	public void OnPressedCiTieUpgradeBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        int level = Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel;
        if (level < 5)
        {
            // Having exactly the price is enough, because the comparison is <=. The deduction and
            // the level increment happen together, before Save, so the stored coins and level stay
            // consistent.
            if (ConstantData.ciTieNeedCoins[level] <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
            {
                Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.ciTieNeedCoins[level];
                Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel++;
                UpdateCiTieItemView();
                UpdateShopTotalCoinsNum();
                Game.gameDataManager.Save();
            }
            else
            {
                // When the player cannot afford the upgrade, the coin IAP page opens and no data
                // changes.
                OnPressedIAPPage((int)ePageType.CoinType);
            }
        }
    }
    /// <summary>
    /// Works the same way as the ciTie upgrade, but reads the maoZi level and the hatNeedCoins
    /// price table, with the same cap of 5.
    /// </summary>
    public void OnPressedMaoZiUpgradeBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        int level = Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel;
        if (level < 5)
        {
            if (ConstantData.hatNeedCoins[level] <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
            {
                Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.hatNeedCoins[level];
                Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel++;
                UpdateMaoZiItemView();
                UpdateShopTotalCoinsNum();
                Game.gameDataManager.Save();
            }
            else
            {
                OnPressedIAPPage((int)ePageType.CoinType);
            }
        }
    }
    /// <summary>
    /// Works the same way as the ciTie upgrade, but for huoJianBeiBao, with its own price table
    /// indexed by the current level and a cap of 5.
    /// </summary>
    public void OnPressedHuoJianBeiBaoUpgradeBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        int level = Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel;
        if (level < 5)
        {
            if (ConstantData.huoJianBeiBaoNeedCoins[level] <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
            {
                Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.huoJianBeiBaoNeedCoins[level];
                Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel++;
                UpdateHuoJianBeiBaoItemView();
                UpdateShopTotalCoinsNum();
                Game.gameDataManager.Save();
            }
            else
            {
                OnPressedIAPPage((int)ePageType.CoinType);
            }
        }
    }

    /// <summary>
    /// Leaves the achievement pages. The combined page slides up to y = 1000 × screen_Y_Ratio_Pos
    /// over 0.5 s, and MoveAchievementsComplete deactivates it once the slide ends. The main page
    /// is shown at once and the game state returns to ShowMainPage.
    /// </summary>
    public void OnPressedChengJiBackBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        internalAMW.Show(0);
        ShowMainPageNow();
        CalculateStoreNum();
        posY = 1000f * screen_Y_Ratio_Pos;
        iTween.MoveTo(gameChengJiuAndChengJiPage, iTween.Hash("position", new Vector3(0f, posY, -9006f),
                                              "easeType", iTween.EaseType.easeOutExpo,
                                              "time", .5f, "onComplete", "MoveAchievementsComplete",
                                              "onCompleteTarget", this.gameObject));
        // Activating the main page recursively turns every child back on, so the English-only
        // hiding of MessageCenter has to come after this line or it would be undone.
        gameMainPage.SetActiveRecursively(true);
        Game.gameState = eGameState.GameState_ShowMainPage;
        if (Game.systemLanguage == SystemLanguage.English)//for English language
        {
            gameMainPage.transform.FindChild("MessageCenter").gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// iTween calls this by name as the onComplete of the slide in OnPressedChengJiBackBtn, so the
    /// page stays visible while it moves away.
    /// </summary>
    void MoveAchievementsComplete()
    {
        gameChengJiuAndChengJiPage.SetActiveRecursively(false);
    }

    /// <summary>
    /// Switches from the ChengJiu sub-page to the ChengJi sub-page. It acts only when the ChengJiu
    /// page is the one showing, so a repeated press does nothing. The JianTou arrow moves to x =
    /// -19 × screen_X_Ratio_Pos, and y is also scaled by ScaleRate.
    /// </summary>
    public void OnPressedChengJiBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState == eGameState.GameState_ShowChengJiuPage)
        {
            Game.gameState = eGameState.GameState_ShowAchievementsPage;
            posX = -19f * screen_X_Ratio_Pos;
            posY = -357f * screen_Y_Ratio_Pos * ScaleRate;
            iTween.MoveTo(gameChengJiuAndChengJiPage.transform.FindChild("JianTou").gameObject, iTween.Hash("position", new Vector3(posX, posY, -9020f),
                                                  "easeType", iTween.EaseType.easeOutExpo,
                                                  "time", .2f));
            gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage").gameObject.SetActiveRecursively(false);
            gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage").gameObject.SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Uses one jieZuXianDeng fly item during a run. It returns early when the game is not in the
    /// Gaming state or the player is falling, and it does nothing when the owned count is 0.
    /// </summary>
    public void OnPressedJieZuXianDengBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState != eGameState.GameState_Gaming || Game.playerController.IsFalling)
        {
            return;
        }
        else
        {
 
            if (Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng >= 1)
            {
                Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng -=1;
                // Both fly buttons are hidden, so after one fly item is used neither button can be
                // pressed again until something else shows them.
                jieZuXianDengBtn.gameObject.SetActiveRecursively(false);
                pingBuQingYunBtn.gameObject.SetActiveRecursively(false);
                // This persisted flag is one of the two that AwardForBothFlyItems checks.
                Game.gameDataManager.gameData.scatteredData.useJieZuXianDeng =1;
                Game.gameDataManager.useFlyCount +=1;
                Game.gameDataManager.Save();
                UpdateJieZuXianDengView();
                // The safe-landing floor count is set before the fly state starts, so the flight
                // begins with its floor target already in place. lastPlayFactor is set to 2 here
                // and to 3 by the other fly item.
                Game.infiniteWallManager.SetSafeLandFloorCount(ConstantData.jieZuXianDengFlyFloorNum);
                Game.playerController.InitializeFlyState();
                Game.gameDataManager.lastPlayFactor = 2;
            }
        }

    }
    /// <summary>
    /// Works the same way as OnPressedJieZuXianDengBtn, but uses the pingBuQingYun item and its
    /// floor count, sets the usePingBuQingYun flag, and sets lastPlayFactor to 3.
    /// </summary>
    public void OnPressedPingBuQingYunBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState != eGameState.GameState_Gaming || Game.playerController.IsFalling)
        {
            return;
        }
        else
        {
            
                 
            if (Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun >= 1)
            {
                Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun -=1;
                jieZuXianDengBtn.gameObject.SetActiveRecursively(false);
                pingBuQingYunBtn.gameObject.SetActiveRecursively(false);
                Game.gameDataManager.gameData.scatteredData.usePingBuQingYun =1;
                Game.gameDataManager.useFlyCount +=1;
                Game.gameDataManager.Save();
                UpdatePingBuQingYunView();
                Game.infiniteWallManager.SetSafeLandFloorCount(ConstantData.pingBuQingYunFlyFloorNum);
                Game.playerController.InitializeFlyState();
                Game.gameDataManager.lastPlayFactor = 3;
            }
        }
    }


    /// <summary>
    /// Buys one jieZuXianDeng at a flat price, with no cap on how many the player can own. It can
    /// be used outside a run, and when coins fall short it opens the coin IAP page.
    /// </summary>
    public void OnPressedJieZuXianDengBuyBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (ConstantData.jieZuXianDengNeedCoins <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
        {
            Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.jieZuXianDengNeedCoins;
            Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng +=1;
            UpdateJieZuXianDengView();
            UpdateShopTotalCoinsNum();
            Game.gameDataManager.Save();
        }
        else
        {
            OnPressedIAPPage((int)ePageType.CoinType);
        }
    }
    /// <summary>
    /// Buys one pingBuQingYun at a flat price, with the same flow as the jieZuXianDeng purchase.
    /// </summary>
    public void OnPressedPingBuQingYunBuyBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (ConstantData.pingBuQingYunNeedCoins <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
        {
            Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.pingBuQingYunNeedCoins;
            Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun +=1;
            UpdatePingBuQingYunView();
            UpdateShopTotalCoinsNum();
            Game.gameDataManager.Save();
        }
        else
        {
            OnPressedIAPPage((int)ePageType.CoinType);
        }
    }
    /// <summary>
    /// Makes FangNu the playing character. It acts only if FangNu's state is UsedCharacter, meaning
    /// unlocked but not current; in any other state it only plays the sound. It returns silently if
    /// the item's UpgradeText node is missing.
    /// </summary>
    public void OnPressedFangNuUnlockBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        Transform fangnuItemText = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeFangNuItem/UpgradeText");
        if(fangnuItemText == null)
        {
            return;
        }
        SpriteText text = (SpriteText)fangnuItemText.GetComponent("SpriteText");

        int characterType = (int)eCharacterType.FangNu;

        if (Game.gameDataManager.gameData.characterData.nameAndStateArray[characterType].usingState == (int)eCharacterStateType.UsedCharacter)
        {
            text.Text = ConstantData.languageList[(int)eTextName.Text_in].text[(int)Game.systemLanguage]; //"使用中";
            // One pass over the array demotes the current PlayingCharacter to UsedCharacter and
            // promotes the entry named "FangNu", leaving exactly one character playing. The
            // promoted entry is found by its name, not by the characterType index used in the
            // check above.
            for (int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
            {
                if (Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == (int)eCharacterStateType.PlayingCharacter)
                {
                    Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = (int)eCharacterStateType.UsedCharacter;
                }
                if (Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "FangNu")
                {
                    Game.gameDataManager.currentCharacter.isMale = true;
                    Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = (int)eCharacterStateType.PlayingCharacter;
                }
            }
            UpdatePlayerAvartarView();
            UpdateJueSeView();
            Game.gameDataManager.Save();
        }
    }
    /// <summary>
    /// Unlocks or selects YiZu. If YiZu is locked and affordable, the price is paid and YiZu
    /// becomes the playing character. If YiZu is locked and not affordable, the coin IAP page
    /// opens. If YiZu is already UsedCharacter, the second block below only switches to it.
    /// </summary>
    public void OnPressedYiZuUnlockBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        Transform yiZuItemText = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeYiZuItem/UpgradeText");
        if(yiZuItemText == null)
        {
            return;
        }
        SpriteText text = (SpriteText)yiZuItemText.GetComponent("SpriteText");
        int characterType = (int)eCharacterType.YiZu;

        if (Game.gameDataManager.gameData.characterData.nameAndStateArray[characterType].usingState == (int)eCharacterStateType.NoUnlockCharacter)
        {
            if (ConstantData.yiZuUnlockNeedCoins <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
            {
                Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.yiZuUnlockNeedCoins;
                // This first Save stores the coin deduction before the character switch, and
                // another Save runs after the switch.
                Game.gameDataManager.Save();
                UpdateShopTotalCoinsNum();
                text.Text = ConstantData.languageList[(int)eTextName.Text_in].text[(int)Game.systemLanguage]; //"使用中";
                for (int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
                {
                    if (Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == (int)eCharacterStateType.PlayingCharacter)
                    {
                        Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = (int)eCharacterStateType.UsedCharacter;
                    }
                    if (Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "YiZu")
                    {
                        Game.gameDataManager.currentCharacter.isMale = false;
                        Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = (int)eCharacterStateType.PlayingCharacter;
                    }
                }
                UpdatePlayerAvartarView();
                UpdateJueSeView();
                UpdateJueSeCoins();
                Game.gameDataManager.Save();
            }
            else
            {
                OnPressedIAPPage((int)ePageType.CoinType);
            }
        }
        // After a successful unlock YiZu is already PlayingCharacter, so this check fails and the
        // same press does not switch twice.
        if (Game.gameDataManager.gameData.characterData.nameAndStateArray[characterType].usingState == (int)eCharacterStateType.UsedCharacter)
        {
            text.Text = ConstantData.languageList[(int)eTextName.Text_in].text[(int)Game.systemLanguage]; //"使用中";
            for (int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
            {
                if (Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == (int)eCharacterStateType.PlayingCharacter)
                {
                    Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = (int)eCharacterStateType.UsedCharacter;
                }
                if (Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "YiZu")
                {
                    Game.gameDataManager.currentCharacter.isMale = false;
                    Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = (int)eCharacterStateType.PlayingCharacter;
                }
            }
            UpdatePlayerAvartarView();
            UpdateJueSeView();
            Game.gameDataManager.Save();
        }
    }
    /// <summary>
    /// Runs the pending achievement checks and then redraws the list. The status list, the
    /// achievement list and the scroll-list items are all matched by the same index i, so
    /// InitialGameChengJiuPage must have created the items in that order first.
    /// </summary>
    public void UpdateAchieveView()
    {
        currentRongYuDianShu = 1f;
        for(int i=0; i < ConstantData.achieveNameAndCallbackFuncList.Count; i++)
        {
            // Only entries not yet earned start their callback, and whichChengJiuItem is set to i
            // just before each start so an AwardFor method knows which flag to set.
            if(Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[i] == false)
            {
                whichChengJiuItem = i;
                StartCoroutine(ConstantData.achieveNameAndCallbackFuncList[i].callBackFuncName);
            }
        }
        // The bonus is reset to 1 and rebuilt from the earned points. For example, two earned
        // entries worth 2 and 3 points give 1 + 2 + 3 = 6, and the label shows 6 - 1 = "5x".
        currentRongYuDianShu = 1f;
        for (int i=0; i<ConstantData.achieveNameAndCallbackFuncList.Count; i++)
        {
            UIListItemContainer item = (UIListItemContainer)gameChengJiuPage.GetItem(i);
            UIButton icon = item.transform.FindChild("Icon").GetComponent<UIButton>();
            icon.SetUVs(new Rect(0f, 0f, 1f, 1f));
            Texture2D iconTex;
            // An unearned entry gets the "no" trophy texture and a grey colour tag in front of its
            // name. An earned entry gets the "yes" texture, its plain name, and adds its points to
            // the bonus.
            if(Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[i] == false)
            {
                iconTex = Resources.Load("GUITextures/jiangbeino") as Texture2D;
            }
            else
            {
                iconTex = Resources.Load("GUITextures/jiangbeiyes") as Texture2D;
                currentRongYuDianShu += ConstantData.achieveNameAndCallbackFuncList[i].point;
            }
            icon.renderer.material.mainTexture = iconTex;
            if(Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[i] == false)
            {
                ((SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText")).Text = "[#a0a0a0ff]" + ConstantData.achieveNameAndCallbackFuncList[i].achieveName[(int)Game.systemLanguage];

            }
            else
            {
                ((SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText")).Text = ConstantData.achieveNameAndCallbackFuncList[i].achieveName[(int)Game.systemLanguage];
            }
        }
        ((SpriteText)gameChengJiuPage.transform.parent.FindChild("ChengJiuJiaChengRight").GetComponent("SpriteText")).Text = (currentRongYuDianShu-1f).ToString()+"x";
        // Saves any status flags that the checks above may have set.
        Game.gameDataManager.Save();
    }
    /// <summary>
    /// Builds the achievement scroll list: one item per achievement entry, in list order, with the
    /// trophy icon, name, description and point text, and the total bonus label. It does not run
    /// any checks, and its item order is the one UpdateAchieveView relies on when it calls
    /// GetItem(i).
    /// </summary>
    public void InitialGameChengJiuPage()
    {
        Debug.Log(Game.systemLanguage.ToString());
        currentRongYuDianShu = 1f;
        for(int i=0; i < ConstantData.achieveNameAndCallbackFuncList.Count; i++)
        {
            UIListItemContainer item = (UIListItemContainer)gameChengJiuPage.CreateItem(chengJiuItemPrefab.gameObject);
            UIButton icon = item.transform.FindChild("Icon").GetComponent<UIButton>();
            icon.SetUVs(new Rect(0f, 0f, 1f, 1f));
            Texture2D iconTex;
            if(Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[i] == false)
            {
                iconTex = Resources.Load("GUITextures/jiangbeino") as Texture2D;
            }
            else
            {
                iconTex = Resources.Load("GUITextures/jiangbeiyes") as Texture2D;
                currentRongYuDianShu += ConstantData.achieveNameAndCallbackFuncList[i].point;
            }
            icon.renderer.material.mainTexture = iconTex;
            // The icon is a UIButton used only to display the trophy, so its input is switched
            // off.
            icon.controlIsEnabled = false;
            item.gameObject.name = ConstantData.achieveNameAndCallbackFuncList[i].achieveName[(int)Game.systemLanguage];
			// Font and font size come from lang_setter before the texts are filled, for each of
			// the three labels.
			lang_setter.SetFont((SpriteText)item.transform.FindChild ("Name").GetComponent ("SpriteText"));
			lang_setter.SetFont((SpriteText)item.transform.FindChild ("Text").GetComponent ("SpriteText"));
			lang_setter.SetFont((SpriteText)item.transform.FindChild ("DianShu").GetComponent ("SpriteText"));
			lang_setter.SetFontSize((SpriteText)item.transform.FindChild ("Name").GetComponent ("SpriteText"));
			lang_setter.SetFontSize((SpriteText)item.transform.FindChild ("Text").GetComponent ("SpriteText"));
			lang_setter.SetFontSize((SpriteText)item.transform.FindChild ("DianShu").GetComponent ("SpriteText"));
            if (Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[i] == false)
            {
                ((SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText")).Text = "[#a0a0a0ff]" + ConstantData.achieveNameAndCallbackFuncList[i].achieveName[(int)Game.systemLanguage];

            }
            else
            {
                ((SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText")).Text = ConstantData.achieveNameAndCallbackFuncList[i].achieveName[(int)Game.systemLanguage];
            }
            ((SpriteText)item.transform.FindChild("Text").GetComponent("SpriteText")).Text = ConstantData.achieveNameAndCallbackFuncList[i].achieveText[(int)Game.systemLanguage];
            ((SpriteText)item.transform.FindChild("DianShu").GetComponent("SpriteText")).Text = ConstantData.achieveNameAndCallbackFuncList[i].point.ToString()+ConstantData.languageList[(int)eTextName.Text_record].text[(int)Game.systemLanguage];
            ((SpriteText)gameChengJiuPage.transform.parent.FindChild("ChengJiuJiaChengRight").GetComponent("SpriteText")).Text = (currentRongYuDianShu-1f).ToString() + "x";
        }
    }

    /// <summary>
    /// Switches back from the ChengJi sub-page to the ChengJiu sub-page, only when the Achievements
    /// page is showing. It refreshes the CoinNum label from the current coin total and moves the
    /// JianTou arrow to x = 215 × screen_X_Ratio_Pos.
    /// </summary>
    public void OnPressedChengJiuBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState == eGameState.GameState_ShowAchievementsPage)
        {
            Game.gameState = eGameState.GameState_ShowChengJiuPage;
            Transform showFenShu = gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage");

            ((UIButton)showFenShu.FindChild("CoinNum").GetComponent("UIButton")).Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
            posX = 215f * screen_X_Ratio_Pos;
            posY = -357f * screen_Y_Ratio_Pos * ScaleRate;
            iTween.MoveTo(gameChengJiuAndChengJiPage.transform.FindChild("JianTou").gameObject, iTween.Hash("position", new Vector3(posX, posY, -9020f),
													  "easeType", iTween.EaseType.easeOutExpo,
                                                      "time", .2f));
            gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage").gameObject.SetActiveRecursively(false);
            gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage").gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Moves the ruler arrow with the player's height during a task and pays the task reward once
    /// the target floor is reached. It does nothing while the player is falling or when there is no
    /// task.
    /// </summary>
    public void UpdateRulerJianTou()
    {
        if (Game.playerController.IsFalling || taskData.hasTask == false)
        {
            return;
        }
        // The arrow position is the player's progress through the current segment. For example,
        // with lastTargetHeight 20, segmentDis 10 and player y 28.9, diff = (28.9 - 3.9 - 20) / 10
        // = 0.5. The arrow then moves up 161 × screen_Y_Ratio_Pos from its base of -161 ×
        // screen_Y_Ratio_Pos, which places it at 0.
        float diff = (Game.player.transform.position.y - 3.9f - taskData.famousBuildingData.lastTargetHeight) / taskData.famousBuildingData.segmentDis;
        posX = 27f * screen_X_Ratio_Pos;
        posY = -161f * screen_Y_Ratio_Pos;
        tiShiRulerAndJianTou.transform.FindChild("JianTou").localPosition = new Vector3(posX,posY,0f) + new Vector3(0f, 322f * screen_Y_Ratio_Pos * diff, 0f);
        // The reward needs an exact match between the floor count and the target. Setting hasTask
        // to false at the end makes the next call return early, so the reward is paid only once.
        if (Game.gameDataManager.lastPlayFloorsNum == taskData.famousBuildingData.currentTarget)
        {
            posX = 294f * screen_X_Ratio_Pos;
            iTween.MoveBy(taskPage.gameObject, iTween.Hash("amount", new Vector3(posX, 0f, 0f), "time", .3f,
							"easetype", iTween.EaseType.easeInOutExpo));

            // A coin task adds its jinBiShu both to the saved coin total and to this run's coin
            // count, so coin achievements see it. A score task adds its fenShu to taskScoreAward
            // instead.
            if (taskData.taskIsCoinType)
            {
                taskPage.transform.FindChild("FenShuText").gameObject.active = false;
                GameObject jinBiShu = taskPage.transform.FindChild("JinBiShu").gameObject;
                jinBiShu.SetActiveRecursively(true);
                ((UIButton)jinBiShu.GetComponent("UIButton")).Text = ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].jinBiShu.ToString();

                Game.gameDataManager.gameData.scatteredData.currentTotalCoins += ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].jinBiShu;
                Game.gameDataManager.lastPlayCoinsNum += ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].jinBiShu;
            }
            else
            {
                taskPage.transform.FindChild("JinBiShu").gameObject.SetActiveRecursively(false);
                SpriteText fenShu = (SpriteText)taskPage.transform.FindChild("FenShuText").GetComponent("SpriteText");
                fenShu.gameObject.active = true;
                fenShu.Text = "+ " + ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].fenShu + ConstantData.languageList[(int)eTextName.Text_score].text[(int)Game.systemLanguage];
                taskScoreAward += ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].fenShu;
            }
            UIButton title = (UIButton)taskPage.transform.FindChild("Title").GetComponent("UIButton");
            title.Text = ConstantData.languageList[(int)eTextName.Text_finish].text[(int)Game.systemLanguage]; //"完成";
            isTaskPageShowing = true;
            taskData.hasTask = false;
        }

    }

    /// <summary>
    /// Slides the ChaoYue and Building texts in over 0.5 s. When Building arrives, iTween calls
    /// MoveChaoYueComplete by name, which continues the sequence.
    /// </summary>
    private void ScaleTishiBackgroundComplete()
    {
        posX = -229.8f * screen_X_Ratio_Pos;
        posY = 443.7f * screen_Y_Ratio_Pos;
        iTween.MoveTo(tiShiRulerAndJianTou.transform.FindChild("ChaoYue").gameObject, iTween.Hash("position", new Vector3(posX, posY, -9003f), "time", 0.5f,
            "easetype", iTween.EaseType.easeInOutExpo));
        posX = -13.4f * screen_X_Ratio_Pos;
        posY = 415.6f * screen_Y_Ratio_Pos;
        iTween.MoveTo(tiShiRulerAndJianTou.transform.FindChild("Building").gameObject, iTween.Hash("position", new Vector3(posX, posY, -9003f), "time", 0.5f,
            "easetype", iTween.EaseType.easeInOutExpo, "onComplete", "MoveChaoYueComplete", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Waits 1.5 s with both texts in view, then slides ChaoYue out to the right and Building out
    /// to the left. When that move ends, iTween calls ResetFamousBuildingText.
    /// </summary>
    private IEnumerator MoveChaoYueComplete()
    { 
        yield return new WaitForSeconds(1.5f);
        posX = 349.1f * screen_X_Ratio_Pos;
        posY = 443.7f * screen_Y_Ratio_Pos;
        iTween.MoveTo(tiShiRulerAndJianTou.transform.FindChild("ChaoYue").gameObject, iTween.Hash("position", new Vector3(posX, posY, -9003f), "time", 0.5f,
            "easetype", iTween.EaseType.easeInOutExpo));
        posX = -546.9f * screen_X_Ratio_Pos;
        posY = 415.6f * screen_Y_Ratio_Pos;
        iTween.MoveTo(tiShiRulerAndJianTou.transform.FindChild("Building").gameObject, iTween.Hash("position", new Vector3(posX, posY, -9003f), "time", 0.5f,
            "easetype", iTween.EaseType.easeInOutExpo, "onComplete", "ResetFamousBuildingText", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Puts ChaoYue and Building back at their starting offsets without animation, so the next run
	/// of the sequence begins from the same place. It then shrinks the background's y-scale to 0
	/// over 0.2 s.
	/// </summary>
	private void ResetFamousBuildingText()
	{
        posX = -463f * screen_X_Ratio_Pos;
        posY = 443.7f * screen_Y_Ratio_Pos;
        tiShiRulerAndJianTou.transform.FindChild("ChaoYue").position = new Vector3(posX, posY, -9003f);
        posX = 336f * screen_X_Ratio_Pos;
        posY = 415.6f * screen_Y_Ratio_Pos;
        tiShiRulerAndJianTou.transform.FindChild("Building").position = new Vector3(posX, posY, -9003f);

        iTween.ScaleTo(tiShiRulerAndJianTou.transform.FindChild("BackGround").gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", .2f, "easetype", iTween.EaseType.easeInOutExpo));
	}

    /// <summary>
    /// Each AwardFor method below tests one condition and, when it holds and whichChengJiuItem is
    /// not -1, sets the status flag at that index. None of them clears a flag, and none of them
    /// saves; UpdateAchieveView saves afterwards. This one uses the lifetime game count, while the
    /// floor, coin and score methods use the last run's values.
    /// </summary>
    public void AwardForOneGamePlayed()
    {
        if (Game.gameDataManager.gameData.lifeTimeData.totalGameCounts >= 1 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForTwoGamesPlayed()
    {
        if (Game.gameDataManager.gameData.lifeTimeData.totalGameCounts >= 2 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    /// <summary>
    /// The threshold is compared with &gt;=, so a run that reaches 80 floors or more earns it.
    /// </summary>
    public void AwardForFloor80()
    {
        if (Game.gameDataManager.lastPlayFloorsNum >= 80 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForFloor101()
    {
        if (Game.gameDataManager.lastPlayFloorsNum >= 101 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForFloor127()
    {
        if (Game.gameDataManager.lastPlayFloorsNum >= 127 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForFloor160()
    {
        if (Game.gameDataManager.lastPlayFloorsNum >= 160 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    /// <summary>
    /// lastPlayCoinsNum includes coins paid out by a coin task in UpdateRulerJianTou.
    /// </summary>
    public void AwardForCoins100()
    {
        if (Game.gameDataManager.lastPlayCoinsNum >= 100 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForScore10000()
    {
        if (Game.gameDataManager.lastPlayScore >= 10000 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForFloor200()
    {
        if (Game.gameDataManager.lastPlayFloorsNum >= 200 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForCoins300()
    {
        if (Game.gameDataManager.lastPlayCoinsNum >= 300 && whichChengJiuItem != -1)
        {
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
        }
    }
    public void AwardForScore100000()
    {
        if (Game.gameDataManager.lastPlayScore >= 100000 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    /// <summary>
    /// Requires the daJinBi, maoZi, huoJianBeiBao and ciTie levels to each be at least 1.
    /// </summary>
    public void AwardForBuyingAllItems()
    {
        if (Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel >= 1 && Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel >= 1 && Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel >= 1
            && Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel >= 1 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    /// <summary>
    /// Returns at the first of the four use4DaoJu entries that is false. The flag is set only when
    /// all four are true.
    /// </summary>
    public void AwardForUsingFourItems()
    {
        for (int i = 0; i < 4; i++)
        {
            if (Game.gameDataManager.use4DaoJu[i] == false)
            {
                return;
            }
        }
        if (whichChengJiuItem != -1)
        {
            Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
        }
    }
    public void AwardForFloor300()
    {
        if (Game.gameDataManager.lastPlayFloorsNum >= 300 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForCoins500()
    {
        if (Game.gameDataManager.lastPlayCoinsNum >= 500 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForScore1000000()
    {
        if (Game.gameDataManager.lastPlayScore >= 1000000 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForCoins800()
    {
        if (Game.gameDataManager.lastPlayCoinsNum >= 800 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    /// <summary>
    /// Both persisted use flags must be above 0. OnPressedJieZuXianDengBtn and
    /// OnPressedPingBuQingYunBtn set them to 1 each time their item is used.
    /// </summary>
    public void AwardForBothFlyItems()
    {
        if (Game.gameDataManager.gameData.scatteredData.useJieZuXianDeng > 0 
            && Game.gameDataManager.gameData.scatteredData.usePingBuQingYun > 0
            && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForFloor400()
    {
        if (Game.gameDataManager.lastPlayFloorsNum >= 400 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
    public void AwardForScore5000000()
    {
        if (Game.gameDataManager.lastPlayScore >= 5000000 && whichChengJiuItem != -1)
        {
	        Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
        }
    }
}
