/*
 * Fetches a remote configuration and turns it into per-language feature switches for the game's
 * UI. Start first applies the record already saved (DoDefault), then requests a fresh one in Init
 * and probes a few sites to set the connection flag. A successful reply is decrypted, parsed as
 * JSON into MSG, stored as gameData.wwwRecord, saved and applied again, so DoWWWFunction normally
 * runs twice per launch. DoWWWFunction reads the fields for Simplified Chinese, English, Korean,
 * Japanese or German and drives the update prompt, bonus coins, IAP promotion, more-games entry,
 * share buttons, free button and message center.
 */
using UnityEngine;
using System.Collections;

public class WWW_Communication : MonoBehaviour {
    /// <summary>
    /// Read from PlayerPrefs in Start and sent as the area parameter; PlayerPrefs.GetString gives
    /// an empty string when the key is absent.
    /// </summary>
    public string regionCode;
    int type;
	
	/// <summary>
	/// Probe targets: the first three are for Simplified Chinese, the next three for every other
	/// language.
	/// </summary>
	string cnNetTestAddress01 = "http://www.baidu.com/";
    string cnNetTestAddress02 = "http://www.163.com/";
    string cnNetTestAddress03 = "http://stat.pelnevio.org/";
	
	string enNetTestAddress01 = "http://www.google.com/";
    string enNetTestAddress02 = "http://www.yahoo.com/";
    string enNetTestAddress03 = "http://stat.pelnevio.org/";
	
	void Start () {
		regionCode = PlayerPrefs.GetString("RegionCode");
		DoDefault();
		WWW_INIT();
		NetConnectionTest();
    }

    private void NetConnectionTest()
    {
        // Cleared first so that only a probe reply can set it. No probe ever clears it, so the
        // flag ends true if any of the three succeeds and stays false only if all three fail.
        Game.gameDataManager.hasInternetConnection = false;

        if (Game.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            StartCoroutine(NetConnectionTest(cnNetTestAddress01));
            StartCoroutine(NetConnectionTest(cnNetTestAddress02));
            StartCoroutine(NetConnectionTest(cnNetTestAddress03));
        }
        else
        {
            StartCoroutine(NetConnectionTest(enNetTestAddress01));
            StartCoroutine(NetConnectionTest(enNetTestAddress02));
            StartCoroutine(NetConnectionTest(enNetTestAddress03));
        }
    }

    IEnumerator NetConnectionTest(string tmpAddress)
    {
        WWW www = new WWW(tmpAddress);
        yield return www;
        try
        {
            if (www.error == null)
            {
                Game.gameDataManager.hasInternetConnection = true;
                print("yes inet for " + tmpAddress);
            }else{
				print("no inet for " + tmpAddress);
			}
        }
        catch
        {
        }
    }
	
	/// <summary>
	/// Applies the saved record and then hides the main-page coins, overriding any show that
	/// DoWWWFunction just made. Among the calls here, only the successful path in Init leaves them
	/// visible.
	/// </summary>
	public void DoDefault(){
		DoWWWFunction();
		Game.uiController.SetMainPageMoneyVisible (false);
	}
	
	public void WWW_INIT(){
		StartCoroutine(Init());
    }
	
	IEnumerator Init(){
		Debug.Log("poi1:http://stat.pelnevio.org/?palou/v1/"+ "appid="+ConstantData.AppID+ "&appver="+ ConstantData.AppVersion+ "&area="+regionCode);
		// The query is built from the app id, app version and regionCode; the body that comes back
		// goes through XmlSaver.Decrypt before parsing.
		WWW returnMsg = new WWW("http://stat.pelnevio.org/?palou/v1/"+ "appid="+ConstantData.AppID+ "&appver="+ ConstantData.AppVersion+ "&area="+regionCode);
		yield return returnMsg;
		if(returnMsg.error == null){
			Debug.Log("Orgin Text: " + returnMsg.text);
			string output = XmlSaver.Decrypt(returnMsg.text);
			Debug.Log("Out Text: " + output);
			MSG www_msg = JsonFx.Json.JsonReader.Deserialize<MSG>(output);
			Game.gameDataManager.gameData.wwwRecord = www_msg.data;
			Game.gameDataManager.Save();
			DoWWWFunction();
		}else{
			//default
			DoWWWFunction();
			// On a failed request the result matches DoDefault: the saved record is applied and
			// the coins are hidden.
			Game.uiController.SetMainPageMoneyVisible (false);
		}
	}
	
	void DoWWWFunction(){
		// The language is compared as an int against the enum cases. For a language outside the
		// five, no case matches in any switch: tmp_type stays 0, so the update prompt, bonus coins
		// and IAP promotion stay off, and SetMoreGame is not called.
		int currentLanguage = (int)Game.systemLanguage;
		MSGSub tmp_wwwRecord = Game.gameDataManager.gameData.wwwRecord;
		int tmp_type=0;
		#region newVer
		switch (currentLanguage) {
		case (int)SystemLanguage.ChineseSimplified:{
			tmp_type = tmp_wwwRecord.newVer_Switch_0;
		}break;
		case (int)SystemLanguage.English:{
			tmp_type = tmp_wwwRecord.newVer_Switch_1;
		}break;
		case (int)SystemLanguage.Korean:{
			tmp_type = tmp_wwwRecord.newVer_Switch_2;
		}break;
		case (int)SystemLanguage.Japanese:{
			tmp_type = tmp_wwwRecord.newVer_Switch_3;
		}break;
		case (int)SystemLanguage.German:{
			tmp_type = tmp_wwwRecord.newVer_Switch_4;
		}break;	
		}
		
		//1代表需要弹窗，0代表不弹窗
		if(tmp_type != 0 && ConstantData.AppVersion < tmp_wwwRecord.newVer_latestVer){
			string title="";
			string desc="";
			switch (currentLanguage) {
			case (int)SystemLanguage.ChineseSimplified:{
				title = tmp_wwwRecord.newVer_Lan0_0;
				desc = tmp_wwwRecord.newVer_Lan0_1;
			}break;
			case (int)SystemLanguage.English:{
				title = tmp_wwwRecord.newVer_Lan1_0;
				desc = tmp_wwwRecord.newVer_Lan1_1;
			}break;
			case (int)SystemLanguage.Korean:{
				title = tmp_wwwRecord.newVer_Lan2_0;
				desc = tmp_wwwRecord.newVer_Lan2_1;
			}break;
			case (int)SystemLanguage.Japanese:{
				title = tmp_wwwRecord.newVer_Lan3_0;
				desc = tmp_wwwRecord.newVer_Lan3_1;
			}break;
			case (int)SystemLanguage.German:{
				title = tmp_wwwRecord.newVer_Lan4_0;
				desc = tmp_wwwRecord.newVer_Lan4_1;
			}break;	
			}
			internalAMW.NewVersion(title,desc);
		}
		
		#endregion
		
		#region review
		switch (currentLanguage) {
		case (int)SystemLanguage.ChineseSimplified:{
			tmp_type = tmp_wwwRecord.reviewCoins_Switch_0;
		}break;
		case (int)SystemLanguage.English:{
			tmp_type = tmp_wwwRecord.reviewCoins_Switch_1;
		}break;
		case (int)SystemLanguage.Korean:{
			tmp_type = tmp_wwwRecord.reviewCoins_Switch_2;
		}break;
		case (int)SystemLanguage.Japanese:{
			tmp_type = tmp_wwwRecord.reviewCoins_Switch_3;
		}break;
		case (int)SystemLanguage.German:{
			tmp_type = tmp_wwwRecord.reviewCoins_Switch_4;
		}break;	
		}
		#endregion
		
		#region bonus
		switch (currentLanguage) {
		case (int)SystemLanguage.ChineseSimplified:{
			tmp_type = tmp_wwwRecord.bonusCoins_Switch_0;
		}break;
		case (int)SystemLanguage.English:{
			tmp_type = tmp_wwwRecord.bonusCoins_Switch_1;
		}break;
		case (int)SystemLanguage.Korean:{
			tmp_type = tmp_wwwRecord.bonusCoins_Switch_2;
		}break;
		case (int)SystemLanguage.Japanese:{
			tmp_type = tmp_wwwRecord.bonusCoins_Switch_3;
		}break;
		case (int)SystemLanguage.German:{
			tmp_type = tmp_wwwRecord.bonusCoins_Switch_4;
		}break;	
		}
		
		
		// Unlike the other switches, this one must equal exactly 1, and the offer is skipped once
		// hasGotMainPageMoney is set. The amount is stored in wwwData.mainPageMoney and also
		// written as the label of the GetCoin/TotalCoins button.
		if(!Game.gameDataManager.gameData.wwwData.hasGotMainPageMoney && tmp_type == 1){
			Game.uiController.SetMainPageMoneyVisible (true);
			Game.gameDataManager.gameData.wwwData.mainPageMoney = tmp_wwwRecord.bonusCoins_Num;
			UIButton coinsBtn = Game.uiController.gameMainPage.transform.FindChild("GetCoin/TotalCoins").GetComponent<UIButton>();
        	coinsBtn.Text = tmp_wwwRecord.bonusCoins_Num.ToString();
		}else{
			Game.uiController.SetMainPageMoneyVisible (false);
		}
		
		#endregion
		
		#region IAP
		switch (currentLanguage) {
		case (int)SystemLanguage.ChineseSimplified:{
			tmp_type = tmp_wwwRecord.IAPBonus_Switch_Lan0_Switch;
		}break;
		case (int)SystemLanguage.English:{
			tmp_type = tmp_wwwRecord.IAPBonus_Switch_Lan1_Switch;
		}break;
		case (int)SystemLanguage.Korean:{
			tmp_type = tmp_wwwRecord.IAPBonus_Switch_Lan2_Switch;
		}break;
		case (int)SystemLanguage.Japanese:{
			tmp_type = tmp_wwwRecord.IAPBonus_Switch_Lan3_Switch;
		}break;
		case (int)SystemLanguage.German:{
			tmp_type = tmp_wwwRecord.IAPBonus_Switch_Lan4_Switch;
		}break;	
		}
		
		// Any nonzero value turns the promotion on; Game.IAPPormotion_lanSwitch keeps it as 1 or
		// 0.
		if(tmp_type != 0){
			Game.IAPPormotion_lanSwitch = 1;
			Game.uiController.IAP_Text_PromotionOn();
		}else{
			Game.IAPPormotion_lanSwitch = 0;
			Game.uiController.IAP_Text_PromotionOff();
		}
		#endregion
		
		#region MoreGames
		if(Game.uiController!=null){
			switch (currentLanguage) {
			case (int)SystemLanguage.ChineseSimplified:{
				Game.uiController.SetMoreGame(System.Convert.ToBoolean(tmp_wwwRecord.moreGame_Switch_0));
			}break;
			case (int)SystemLanguage.English:{
				Game.uiController.SetMoreGame(System.Convert.ToBoolean(tmp_wwwRecord.moreGame_Switch_1));
			}break;
			case (int)SystemLanguage.Korean:{
				Game.uiController.SetMoreGame(System.Convert.ToBoolean(tmp_wwwRecord.moreGame_Switch_2));
			}break;
			case (int)SystemLanguage.Japanese:{
				Game.uiController.SetMoreGame(System.Convert.ToBoolean(tmp_wwwRecord.moreGame_Switch_3));
			}break;
			case (int)SystemLanguage.German:{
				Game.uiController.SetMoreGame(System.Convert.ToBoolean(tmp_wwwRecord.moreGame_Switch_4));
			}break;	
			}
		}
		#endregion
		
		#region Sharing
		// On non-desktop devices reporting a version below 4.3, both share buttons are removed at
		// once. The null checks matter because DoWWWFunction runs again after Init and finds the
		// buttons already gone.
		if (SystemInfo.deviceType != DeviceType.Desktop) {
			float ver = Game.GetIOSVersion();
			if(ver < 4.3f){
				if(Game.uiController.gameOverPage.transform.FindChild("ShareToSina") != null){
					Object.DestroyImmediate(Game.uiController.gameOverPage.transform.FindChild("ShareToSina").gameObject);
				}
				if(Game.uiController.gameOverPage.transform.FindChild("ShareToTwitter") != null){
					Object.DestroyImmediate(Game.uiController.gameOverPage.transform.FindChild("ShareToTwitter").gameObject);
				}
			}			
		}
		#endregion
		
		#region tapjoy
		int tmp_tapjoylimei = 0;
		switch (currentLanguage) {
		case (int)SystemLanguage.ChineseSimplified:{
			tmp_tapjoylimei = tmp_wwwRecord.TapjoyLimei_0;
		}break;
		case (int)SystemLanguage.English:{
			tmp_tapjoylimei = tmp_wwwRecord.TapjoyLimei_1;
		}break;
		case (int)SystemLanguage.Korean:{
			tmp_tapjoylimei = tmp_wwwRecord.TapjoyLimei_2;
		}break;
		case (int)SystemLanguage.Japanese:{
			tmp_tapjoylimei = tmp_wwwRecord.TapjoyLimei_3;
		}break;
		case (int)SystemLanguage.German:{
			tmp_tapjoylimei = tmp_wwwRecord.TapjoyLimei_4;
		}break;	
		}
		
		// The listed older iPod touch and first iPad models use the FreeButtonTouch4 switches
		// instead: slot 0 for Simplified Chinese and slot 1 for every other language. Other
		// devices get the per-language TapjoyLimei value.
		if(iPhone.generation == iPhoneGeneration.iPodTouch1Gen ||  iPhone.generation == iPhoneGeneration.iPodTouch2Gen ||  iPhone.generation == iPhoneGeneration.iPodTouch3Gen || iPhone.generation == iPhoneGeneration.iPodTouch4Gen || iPhone.generation == iPhoneGeneration.iPad1Gen){
			int tmp_free4 = 0;
			if(Game.systemLanguage == SystemLanguage.ChineseSimplified){
				tmp_free4 = tmp_wwwRecord.FreeButtonTouch4_Switch_0;
			}else{
				tmp_free4 = tmp_wwwRecord.FreeButtonTouch4_Switch_1;
			}
			
			Game.uiController.SetFreeButtonState(tmp_free4);
		}else{
			Game.uiController.SetFreeButtonState(tmp_tapjoylimei);
		}
		#endregion
		
		#region MessageCenter
		MessageCenterData tmp_message = Game.gameDataManager.gameData.messageCenterData;
		// These arrays are indexed by the SystemLanguage integer value itself, not by the 0 to 4
		// slots the other fields use. Each array must be long enough to cover the current
		// language's enum value.
		tmp_message.title = tmp_wwwRecord.messageCenter_Title[currentLanguage];
		tmp_message.content = tmp_wwwRecord.messageCenter_Content[currentLanguage];
		tmp_message.link = tmp_wwwRecord.messageCenter_Link[currentLanguage];
		#endregion
	}
	
	/// <summary>
	/// Appends param=value, preceded by an ampersand unless isFirstOne is set. For example, "a?x=1"
	/// with false, "y" and "2" becomes "a?x=1&amp;y=2".
	/// </summary>
	public static void WWW_AddParam(ref string link,bool isFirstOne,string param, string paramValue){
		if(!isFirstOne)
		link += "&";
		link += param + "=" + paramValue;
	}
}
