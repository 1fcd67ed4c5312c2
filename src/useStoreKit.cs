/*
 * Runs in-app purchases. A Buy_ method starts the store purchase and, when server checking is on,
 * requests an auth number at the same time. The store's completion callback works out the coin
 * amount, then either grants it at once or sends a verification request. Update calls Processing
 * each frame, which animates the progress bar, counts down the verification deadline and times out
 * stuck purchases. payStatus is the shared state that most steps check, so only one purchase runs
 * at a time. Analytics events are reported at each outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class useStoreKit : MonoBehaviour {

	/// <summary>
	/// Filled by SetAuthNumber. If it is still empty when the store callback arrives, the purchase
	/// is granted without server verification.
	/// </summary>
	private string authNumber = string.Empty;


	
	/// <summary>
	/// Tier, shown coin count and promotion flag of the current purchase. The Buy_ methods set
	/// them, and the analytics strings read them.
	/// </summary>
	private string IAPTier;
	private int IAPNum;
	private bool isIAPItemOnPromotion;
	/// <summary>
	/// Seconds left for server verification. -100 is the idle value, and Processing only counts
	/// down while it is above -50.
	/// </summary>
	private float IAP_CheckTime;	


	/// <summary>
	/// Number of full progress-bar cycles; three cycles without a result count as an error.
	/// </summary>
	private int lapNum;
	/// <summary>
	/// Purchase state: 0 idle, 1 waiting for the store, 2 waiting for server verification, 10
	/// success animation, 11 success window shown, 12 fail window shown.
	/// </summary>
	private int payStatus;
	/// <summary>
	/// Coins for the current product from Calculate_IAPMoney, granted directly if the verification
	/// countdown runs out.
	/// </summary>
	private int payNum;

	/// <summary>
	/// Shop buttons toggled by SetButtonCollider; null entries are skipped.
	/// </summary>
	public UIButton[] bts = new UIButton[4];

	/// <summary>
	/// Called when a result window is dismissed. It returns to idle so another Buy_ call is
	/// accepted.
	/// </summary>
	public void WindowOK()
	{
		payStatus = 0;
		IAP_CheckTime = -100f;
		Game.uiController.IAPWindow_Confirm();
	}
	// Use this for initialization
	void Start () {
		Invoke("Init",0.3f);
	}
	
	/// <summary>
	/// authUrl gets its query parameters once in Init. buyUrl stays bare and is copied for each
	/// purchase in BuyComplete_CallBack, so parameters never pile up across purchases.
	/// </summary>
	string authUrl;
	string buyUrl;
	/// <summary>
	/// Store product prefix, AppString plus ".iap". It is static so Authentication can reuse it,
	/// which needs Init to have run first.
	/// </summary>
	static string productInfo;
	
	private int goldNum;
	public void Init()
	{
		deviceUDID = SystemInfo.deviceUniqueIdentifier;
		string usurl;
		// The test flag picks the test server; otherwise the system language picks between two
		// verification servers.
		if(ConstantData.isTest) // test buy
		{
			usurl = "http://203.0.113.10/iap_pro/bydr/?NewIAP/";
		}
		else
		{
			if(Game.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				usurl = "http://iap-check.example/?NewIAP/";
			}
			else
				usurl = "http://en-iap-check.example/?NewIAP/";
		}
		authUrl = usurl+"makeAuthCode/";
		buyUrl = usurl+"verify/";
		
		WWW_Communication.WWW_AddParam(ref authUrl,true,"udid",deviceUDID);
		WWW_Communication.WWW_AddParam(ref authUrl,false,"appID",ConstantData.AppID);
		// Start idle with no countdown running.
		payStatus = 0;
		IAP_CheckTime = -100f;
		
		Debug.Log("deviceUDID: "+deviceUDID);
		
		// Registers the product prefix with the store plugin; BuyComplete_CallBack later strips
		// this prefix from returned product IDs.
		productInfo = ConstantData.AppString +".iap";
		internalStoreKit.Install(productInfo);
		print("dev104 auth url: " + authUrl);
	}
	
	void Update()
	{
		Processing();
	}
	
	public static void Authentication()
	{
		internalStoreKit.Install(productInfo);
	}
	
	/// <summary>
	/// Store completion callback. It is ignored unless a purchase is waiting for the store, so a
	/// second callback for the same purchase does nothing.
	/// </summary>
	public void BuyComplete_CallBack(string result)
	{
		if(payStatus == 1)
		{
			string url = buyUrl;		
			Product resultP = JsonReader.Deserialize<Product>(result);

			print(resultP.productID);


			// Strips the prefix and the dot after it. With productInfo "game.iap" (8 chars),
			// "game.iap.Tier5" gives Substring(9) = "Tier5".
			string productId = resultP.productID.ToString().Substring(productInfo.Length+1);
			payNum = Calculate_IAPMoney(productId);
			
			// With server checking on, the status moves to 2 and the deadline comes from the
			// downloaded record. Processing grants the coins if the deadline runs out before the
			// server answers.
			if(Game.IAP_Check_On())
			{
				payStatus = 2;
				
				print("time check: "+Game.gameDataManager.gameData.wwwRecord.IAP_Check_TimeLimit);
				IAP_CheckTime =Game.gameDataManager.gameData.wwwRecord.IAP_Check_TimeLimit;
				// authNumber may still be empty if the auth request started alongside the purchase
				// has not returned or has failed.
				if(authNumber != string.Empty)
				{
					WWW_Communication.WWW_AddParam(ref url,true,"udid",deviceUDID);
					WWW_Communication.WWW_AddParam(ref url,false,"mac",string.Empty); // do not need to send mac address
					WWW_Communication.WWW_AddParam(ref url,false,"appID",ConstantData.AppID);
					WWW_Communication.WWW_AddParam(ref url,false,"appVersion",ConstantData.AppVersion.ToString());
					WWW_Communication.WWW_AddParam(ref url,false,"authNumber",authNumber);
					WWW_Communication.WWW_AddParam(ref url,false,"coins",payNum.ToString());
					WWW_Communication.WWW_AddParam(ref url,false,"country",Language_Getter.LanguageCode);
					WWW_Communication.WWW_AddParam(ref url,false,"BaseKey",resultP.BaseKey);
					WWW_Communication.WWW_AddParam(ref url,false,"gameType","fkpl");

					print("dev104 buy url: " + buyUrl);
				}
				else
				{
					Debug.Log("dev: Pay with server error");
					// Without an auth number the coins are granted now. The request below still
					// goes out, but BuyComplete ignores its reply because the status is no longer
					// 2.
					payStatus = 10;
					Flurry_IAP_Succeeded();
					Add_IAPMoney(productId);
				}
				
				// BaseKey is also sent as a form field, so the request is a POST even when the
				// query string has no parameters.
				WWWForm form = new WWWForm();
				form.AddField("BaseKey",resultP.BaseKey);
				StartCoroutine(BuyComplete(url,productId,form));
			}
			else
			{
				Debug.Log("dev: Pay with server switch off");
				// With server checking off, the store result alone grants the coins.
				payStatus = 10;
				Flurry_IAP_Succeeded();
				Add_IAPMoney(productId);
			}
		}
	}
	
	/// <summary>
	/// Sends the verification request. If the status is still 2, an "ok" reply grants the coins and
	/// any other status shows the fail window.
	/// </summary>
	IEnumerator BuyComplete(string url, string productId,WWWForm buyInfo)
	{	
		WWW productInfo = new WWW(url,buyInfo);
		yield return productInfo;
		if(payStatus == 2)
		{
			print("IAP interface return:" +productInfo.text);

			// A network error leaves the status at 2, so the countdown in Processing decides the
			// outcome.
			if (productInfo.error == null) 
			{
				BuySuccess result = JsonReader.Deserialize<BuySuccess>(productInfo.text);
				if(result.status == "ok")
				{
					Debug.Log("dev: Pay within server check");
					payStatus = 10;
					Flurry_IAP_Succeeded();
					Add_IAPMoney(productId);
				}
				else{
					Buy_Error();
				}
			}
		}
	}	
	/// <summary>
	/// Fetches the auth number. A reply with status false clears it, while a network error leaves
	/// the previous value.
	/// </summary>
	IEnumerator SetAuthNumber(string url)
	{		
		WWW authRequest = new WWW(url);
		yield return authRequest;
		if (authRequest.error == null) 
		{					
			print("auth response received");
			AuthNumber authNumberJson = JsonReader.Deserialize<AuthNumber>(authRequest.text);
			
			if(authNumberJson.status)
			{
				authNumber = authNumberJson.authNumber;
				print("authNumber received");
			}
			else
			{
				print("dev: error authNumber staus 0  ");
				authNumber = string.Empty;
			}
		}
		else
		{			
			print("error auth");
		}		
	}
	/// <summary>
	/// Store cancellation: back to idle with buttons re-enabled.
	/// </summary>
	public void Buy_Cancel()
	{
		Debug.Log("dev: buy cancel");
		ProcessingEnd();
		SetButtonCollider(true);
	}
	
	/// <summary>
	/// Status 12 lies outside both ranges Processing handles, so the bar stops and the timeout
	/// cannot fire again. The fail window stays until WindowOK.
	/// </summary>
	public void Buy_Error()
	{
		Debug.Log("dev: buy error");
		payStatus = 12;
		Flurry_IAP_Fail();
		ProcessingBeforeWindow();
		Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
		// The title is set only if the window has a child named title; its text is picked by the
		// system language.
		if(Game.uiController.IAPConfirmWindowFail.transform.FindChild("title") != null)
			Game.uiController.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text = ConstantData.languageList[65].text[(int)Game.systemLanguage];
	}
	
	/// <summary>
	/// Progress bar animated by Processing, with values from 0 to 1.
	/// </summary>
	public UIProgressBar bar;
	
	/// <summary>
	/// Shows the coin amount of the purchase in progress.
	/// </summary>
	public SpriteText moneyText; 

	/// <summary>
	/// Every Buy_ method follows one pattern. Only when online and idle does it start the overlay,
	/// request an auth number if checking is on, start the store purchase and pick the shown coin
	/// count. Offline, the fail window opens and payStatus stays 0.
	/// </summary>
	public void Buy_1()
	{
		if(Game.gameDataManager.hasInternetConnection)
		{
			if(payStatus == 0)
			{
				ProcessingStart();
				if(Game.IAP_Check_On())
				{
					StartCoroutine(SetAuthNumber(authUrl));
				}
				
				IAPTier = ConstantData.Tier1_ID;
				internalStoreKit.Buy(IAPTier);
				print("buy 0.99");
				
				// The server bonus amount is used only when both the language switch and this
				// tier's bonus switch are 1; otherwise the fixed default applies.
				if(Game.IAPPormotion_lanSwitch == 1 && Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_1 == 1)
				{
					IAPNum = Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id1;
					isIAPItemOnPromotion = true;
				}
				else
				{
					// IAPNum only feeds the display and analytics; the granted amount comes from
					// Calculate_IAPMoney and Add_IAPMoney.
					IAPNum = 3500;
					isIAPItemOnPromotion = false;
				}
				moneyText.Text = IAPNum.ToString();
				
				Flurry_Report_Try();
			}
		}
		else
		{
			Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
			if(Game.uiController.IAPConfirmWindowFail.transform.FindChild("title") != null)
				Game.uiController.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text = ConstantData.languageList[65].text[(int)Game.systemLanguage];
			// The offline path puts the background overlay on layer 8 and enables its collider,
			// but leaves the status at 0.
			Game.uiController.IAPProcessing_bg.layer = 8;
			Game.uiController.IAPProcessing_bg.collider.enabled = true;
		}
	}
	public void Buy_2()
	{
		if(Game.gameDataManager.hasInternetConnection)
		{
			if(payStatus == 0)
			{
				ProcessingStart();
				if(Game.IAP_Check_On())
				{
					StartCoroutine(SetAuthNumber(authUrl));
				}
				// IAPTier must match a case in GetIAPFlurryTitleString, and the store product ID
				// suffix must match a case in Calculate_IAPMoney and Add_IAPMoney. Otherwise the
				// amount falls back to 0 or nothing is granted.
				IAPTier = "Tier2";
				internalStoreKit.Buy(IAPTier);
				
				print("buy 1.99");
				
				if(Game.IAPPormotion_lanSwitch == 1 && Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_2 == 1)
				{
					IAPNum = Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id2;
					isIAPItemOnPromotion = true;
				}
				else
				{
					IAPNum = 8000;
					isIAPItemOnPromotion = false;
				}
				moneyText.Text = IAPNum.ToString();
				
				Flurry_Report_Try();
			}
		}
		else
		{
			Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
			if(Game.uiController.IAPConfirmWindowFail.transform.FindChild("title") != null)
				Game.uiController.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text = ConstantData.languageList[65].text[(int)Game.systemLanguage];
			Game.uiController.IAPProcessing_bg.layer = 8;
			Game.uiController.IAPProcessing_bg.collider.enabled = true;
		}
	}
	/// <summary>
	/// Same flow for Tier5, with default 35000 coins and bonus switch 3.
	/// </summary>
	public void Buy_5()
	{
		if(Game.gameDataManager.hasInternetConnection)
		{
			if(payStatus == 0)
			{
				ProcessingStart();
				if(Game.IAP_Check_On())
				{
					StartCoroutine(SetAuthNumber(authUrl));
				}
				IAPTier = "Tier5";
				internalStoreKit.Buy(IAPTier);
				
				print("buy 4.99");
				if(Game.IAPPormotion_lanSwitch == 1 && Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_3 == 1)
				{
					IAPNum = Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id3;
					isIAPItemOnPromotion = true;
				}
				else
				{
					IAPNum = 35000;
					isIAPItemOnPromotion = false;
				}
				moneyText.Text = IAPNum.ToString();
				
				Flurry_Report_Try();
			}
		}
		else
		{
			Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
			if(Game.uiController.IAPConfirmWindowFail.transform.FindChild("title") != null)
				Game.uiController.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text = ConstantData.languageList[65].text[(int)Game.systemLanguage];
			Game.uiController.IAPProcessing_bg.layer = 8;
			Game.uiController.IAPProcessing_bg.collider.enabled = true;
		}
	}
	/// <summary>
	/// Same flow for Tier10, with default 100000 coins and bonus switch 4.
	/// </summary>
	public void Buy_10()
	{
		if(Game.gameDataManager.hasInternetConnection)
		{
			if(payStatus == 0)
			{
				ProcessingStart();
				if(Game.IAP_Check_On())
				{
					StartCoroutine(SetAuthNumber(authUrl));
				}			
				
				IAPTier = "Tier10";
				internalStoreKit.Buy(IAPTier);
				
				print("buy 9.99");
				
				if(Game.IAPPormotion_lanSwitch == 1 && Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_4 == 1)
				{
					IAPNum = Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id4;
					isIAPItemOnPromotion = true;
				}
				else
				{
					IAPNum = 100000;
					isIAPItemOnPromotion = false;
				}
				moneyText.Text = IAPNum.ToString();
				Flurry_Report_Try();
			}
		}
		else
		{
			Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
			if(Game.uiController.IAPConfirmWindowFail.transform.FindChild("title") != null)
				Game.uiController.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text = ConstantData.languageList[65].text[(int)Game.systemLanguage];
			Game.uiController.IAPProcessing_bg.layer = 8;
			Game.uiController.IAPProcessing_bg.collider.enabled = true;
		}
	}
	/// <summary>
	/// Same flow for Tier20, with default 300000 coins and bonus switch 5.
	/// </summary>
	public void Buy_20()
	{
		if(Game.gameDataManager.hasInternetConnection)
		{
			if(payStatus == 0)
			{		
				ProcessingStart();
				if(Game.IAP_Check_On())
				{
					StartCoroutine(SetAuthNumber(authUrl));
				}				
				IAPTier = "Tier20";
				internalStoreKit.Buy(IAPTier);
				
				print("buy 19.99");
				
				if(Game.IAPPormotion_lanSwitch == 1 && Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_5 == 1)
				{
					IAPNum = Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id5;
					isIAPItemOnPromotion = true;
				}
				else
				{
					IAPNum = 300000;
					isIAPItemOnPromotion = false;
				}
				
				moneyText.Text = IAPNum.ToString();
				
				
				
				Flurry_Report_Try();
			}
		}
		else
		{
			Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
			if(Game.uiController.IAPConfirmWindowFail.transform.FindChild("title") != null)
				Game.uiController.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text = ConstantData.languageList[65].text[(int)Game.systemLanguage];
			Game.uiController.IAPProcessing_bg.layer = 8;
			Game.uiController.IAPProcessing_bg.collider.enabled = true;
		}
	}
	/// <summary>
	/// Same flow for Tier52, with default 1000000 coins and bonus switch 6.
	/// </summary>
	public void Buy_52()
	{
		if(Game.gameDataManager.hasInternetConnection)
		{
			if(payStatus == 0)
			{
				ProcessingStart();
				if(Game.IAP_Check_On())
				{
					StartCoroutine(SetAuthNumber(authUrl));
				}				
				IAPTier = "Tier52";
				internalStoreKit.Buy(IAPTier);
				
				print("buy 59.99");
				
				if(Game.IAPPormotion_lanSwitch == 1 && Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_6 == 1)
				{
					IAPNum = Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id6;
					isIAPItemOnPromotion = true;
				}
				else
				{
					IAPNum = 1000000;
					isIAPItemOnPromotion = false;
				}
				moneyText.Text = IAPNum.ToString();
				
				Flurry_Report_Try();
			}
		}
		else
		{
			Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
			if(Game.uiController.IAPConfirmWindowFail.transform.FindChild("title") != null)
				Game.uiController.IAPConfirmWindowFail.transform.FindChild("title").GetComponent<SpriteText>().Text = ConstantData.languageList[65].text[(int)Game.systemLanguage];
			Game.uiController.IAPProcessing_bg.layer = 8;
			Game.uiController.IAPProcessing_bg.collider.enabled = true;
		}
	}
	
	//loading
	public void ProcessingStart()
	{
		// Resets the bar and lap count so the timeout in Processing starts from zero.
		bar.Value = 0;
		lapNum = 0;
		// Time.deltaTime is 0 while timeScale is 0, so this keeps the bar and countdown moving
		// even if the game was paused.
		Time.timeScale = 1;
		// Status 1 blocks further Buy_ calls until the purchase ends.
		payStatus = 1;
		Game.uiController.IAPProcessing_bg.layer = 8;
		Game.uiController.IAPProcessing_bg.collider.enabled = true;
		Game.uiController.IAPProcessing_bar.layer = 8;
		Game.uiController.IAPProcessing_bar.transform.GetChild(0).gameObject.layer = 8;
		// Shop buttons stay disabled until success, cancellation or WindowOK flow re-enables them.
		SetButtonCollider(false);
	}
	
	/// <summary>
	/// Called every frame from Update. Statuses 1 to 9 advance the timeout bar and, at 2, the
	/// verification countdown; status 10 plays the short success fill.
	/// </summary>
	public void Processing()
	{
		if(payStatus > 0 && payStatus < 10)
		{
			if(payStatus == 2)
			{
				// -100 marks no active countdown, so this branch is skipped after a grant resets
				// it.
				if(IAP_CheckTime > -50f)
				{
					if(IAP_CheckTime > 0)
					{
						IAP_CheckTime -= Time.deltaTime;
					}
					else
					{
						Debug.Log("dev: Pay out of server check");
						payStatus = 10;
						Flurry_IAP_Succeeded();
						Flurry_IAP_SucceedeNoServer();
						IAP_CheckTime = -100f;
						// Grants payNum directly through AddMoney, not through Add_IAPMoney as the
						// other success paths do.
						Game.gameDataManager.AddMoney(payNum);
					}
				}
			}
			
			// At 1/30 per second a lap takes 30 seconds, so lapNum reaches 3 after about 90
			// seconds and Buy_Error fires.
			bar.Value += (1/30f)*Time.deltaTime;
			
			if(bar.Value >=1)
			{
				bar.Value = 0;
				lapNum ++;
			}
			
			if(lapNum >= 3)
			{
				Buy_Error();
			}
		}
		else if (payStatus == 10)
		{
			// Status 10 fills the bar at 1 per second from wherever it was, so the success window
			// appears within a second.
			bar.Value += (1/1f)*Time.deltaTime;
			if(bar.Value >=1)
			{
				// Status 11 stops further updates until WindowOK resets it to 0.
				payStatus = 11;
				SetButtonCollider(true);
				ProcessingBeforeWindow();
				Game.uiController.IAPConfirmWindow.SetActiveRecursively(true);
			}
		}
	}
	
	/// <summary>
	/// Shows the bar full and moves it to layer 10 before a result window opens. The background
	/// overlay and its collider stay as they were.
	/// </summary>
	public void ProcessingBeforeWindow()
	{
		if(payStatus > 0)
		{
			bar.Value = 1;
			Game.uiController.IAPProcessing_bar.layer = 10;
			Game.uiController.IAPProcessing_bar.transform.GetChild(0).gameObject.layer = 10;
		}
	}
	
	/// <summary>
	/// Unlike ProcessingBeforeWindow, this also resets the status to 0 and turns off the background
	/// overlay and its collider. It does nothing when already idle.
	/// </summary>
	public void ProcessingEnd()
	{
		if(payStatus > 0)
		{
			payStatus = 0;
			bar.Value = 1;
			Game.uiController.IAPProcessing_bg.layer = 10;
			Game.uiController.IAPProcessing_bg.collider.enabled = false;
			Game.uiController.IAPProcessing_bar.layer = 10;
			Game.uiController.IAPProcessing_bar.transform.GetChild(0).gameObject.layer = 10;
		}
	}
	
	
	public void SetButtonCollider(bool on)
	{
		// On the club page the scroll list and its named buttons are toggled too. These paths must
		// exist under the page, since FindChild returns null otherwise and GetComponent would then
		// throw.
		if(Game.gameState == eGameState.GameState_ShowClubPage)
		{
			UIScrollList scrollList = Game.uiController.gameClubPage.transform.FindChild("GameClubScrollList").GetComponent<UIScrollList>();
			scrollList.touchScroll = on;
			UIButton btn = Game.uiController.gameClubPage.transform.FindChild("MainPageButton").GetComponent<UIButton>();
			btn.collider.enabled = on;
			
			btn = Game.uiController.gameClubPage.transform.FindChild("MainPageButton2").GetComponent<UIButton>();
			btn.collider.enabled = on;
			
			
			btn = scrollList.transform.FindChild("Mover/JueSeFangNuItem/BuyBtn").GetComponent<UIButton>();
			btn.collider.enabled = on;
			
			btn = scrollList.transform.FindChild("Mover/JueSeYiZuItem/BuyBtn").GetComponent<UIButton>();
			btn.collider.enabled = on;
		}
		
		//shop button
		for(int i = 0;i< bts.Length;i++)
		{
			if(bts[i] != null)
				bts[i].collider.enabled = on;
		}
	}
	
	public void Rate_GiveCoins()
	{
	}
	
	/// <summary>
	/// Unknown IDs add nothing; the "test" ID passes -1.
	/// </summary>
	void Add_IAPMoney(string productId)
	{
		switch(productId)
		{
		case "test":Game.gameDataManager.AddMoney_IAP(-1);	break;
		
		case "Tier1":Game.gameDataManager.AddMoney_IAP(1);	break;
		case "tier1":Game.gameDataManager.AddMoney_IAP(1);	break;
		
		case "Tier2" :Game.gameDataManager.AddMoney_IAP(2); break;
		case "Tier5" :Game.gameDataManager.AddMoney_IAP(5); break;
		case "Tier10" :Game.gameDataManager.AddMoney_IAP(10); break;
		case "Tier20" :Game.gameDataManager.AddMoney_IAP(20); break;
		case "Tier52" :Game.gameDataManager.AddMoney_IAP(52); break;
		}
	}
	
	
	/// <summary>
	/// Returns 0 for an unknown ID, so the countdown path would then grant nothing.
	/// </summary>
	int Calculate_IAPMoney(string productId)
	{
		int ret = 0;
		switch(productId)
		{
		case "test": ret = Game.gameDataManager.CalculateMoney_IAP(-1); break;			
		
		case "Tier1": ret = Game.gameDataManager.CalculateMoney_IAP(1); break;
		case "tier1": ret = Game.gameDataManager.CalculateMoney_IAP(1); break;
		
		case "Tier2" : ret = Game.gameDataManager.CalculateMoney_IAP(2); break;
		case "Tier5" : ret = Game.gameDataManager.CalculateMoney_IAP(5); break;
		case "Tier10" :ret = Game.gameDataManager.CalculateMoney_IAP(10); break;
		case "Tier20" :ret = Game.gameDataManager.CalculateMoney_IAP(20); break;
		case "Tier52" :ret = Game.gameDataManager.CalculateMoney_IAP(52); break;
		}
		return ret;
	}
	
	/// <summary>
	/// The analytics title comes from GetIAPFlurryTitleString. The content joins the situation and
	/// system language, such as "Insufficient_Club_English".
	/// </summary>
	void Flurry_Report_Try()
	{
		string title = GetIAPFlurryTitleString();
		string content = GetIAPFlurryTypeString() +"_"+Game.systemLanguage.ToString();
		
		internalFlurry.Flurry_IAP_Try(title,content);
		print("try title: "+title +" content: "+content);
	}
	
	void Flurry_IAP_Succeeded()
	{
		string title = GetIAPFlurryTitleString();
		string content = GetIAPFlurryTypeString()+"_"+Game.systemLanguage.ToString();
		
		internalFlurry.Flurry_IAP_Succeeded(title,content);
		
		print("stitle: "+title +" content: "+content);
	}
	
	void Flurry_IAP_SucceedeNoServer()
	{
		string title = GetIAPFlurryTitleString();
		string content = GetIAPFlurryTypeString()+"_"+Game.systemLanguage.ToString();
		
		internalFlurry.Flurry_IAP_SucceedeNoServer(title,content);
		
		print("no server title: "+title +" content: "+content);
	}
	
	void Flurry_IAP_Fail()
	{
		string title = GetIAPFlurryTitleString();
		string content = GetIAPFlurryTypeString()+"_"+Game.systemLanguage.ToString();
		
		internalFlurry.Flurry_IAP_Fail(title,content);
		
		print("fail title: "+title +" content: "+content);
	}
	
	/// <summary>
	/// For example, Tier5 without a promotion gives "Tier5_RMB30_35000", and an unlisted tier gives
	/// RMB0.
	/// </summary>
	string GetIAPFlurryTitleString()
	{
		string str;
		int rmb = 0;
		switch(IAPTier)
		{
		case "Tier1":rmb = 6;break;
		case "tier1":rmb = 6;break;
		case "Tier2":rmb = 12;break;
		case "Tier5":rmb = 30;break;
		case "Tier10":rmb = 68;break;
		case "Tier20":rmb = 128;break;
		case "Tier52":rmb = 388;break;
		}
		
		str = IAPTier + "_RMB" + rmb + "_" + IAPNum;
		if(isIAPItemOnPromotion)
		{
			str += " P";
		}
		return str;
	}
	
	/// <summary>
	/// Stays Normal unless the IAP page is showing with page ID 1, 2 or 3; the club page check also
	/// leaves Normal.
	/// </summary>
	string GetIAPFlurryTypeString()
	{
		string str;
		IAP_SITUATION situation = IAP_SITUATION.Normal;
		
		if(Game.gameState == eGameState.GameState_ShowClubPage)
		{
			situation = IAP_SITUATION.Normal;
		}
		if(Game.gameState == eGameState.GameState_ShowIAPPage)
		{
			if(Game.uiController.IAPPage_ID == 1)
			{
				situation = IAP_SITUATION.Insufficient_Club;
			}
			else if(Game.uiController.IAPPage_ID == 2)
			{
				situation = IAP_SITUATION.Insufficient_Hat;
			}
			else if(Game.uiController.IAPPage_ID == 3)
			{
				situation = IAP_SITUATION.Insufficient_Reborn;
			}
		}
		
		str = situation.ToString();
		return str;
	}
	
	/// <summary>
	/// Device identifier set in Init and sent as udid in both the auth and verify requests.
	/// </summary>
	string deviceUDID;

	private static Dictionary<string, int> bl = new Dictionary<string, int>()
	{
		{"a468806"	,1},
		{"a48ae1e"	,2},
		{"4196f07"	,4},
		{"4196f06"	,4},
		{"4196f08"	,4},
		{"4196f09"	,4},
		{"70fef03"	,7},
		{"70fef04"	,7},
		{"622e30a"	,10},
		{"64aa10d"	,10},
		{"29e300d"	,13},
		{"29e300f"	,13},
		{"29e3010"	,13},
		{"29e3011"	,13},
		{"13c5319"	,20},
		{"13ef613"	,20}
	};
	
	private static Dictionary<string, int> bm = new Dictionary<string, int>()
	{
		{"2a30a14"		,3	},
		{"2a30a18"		,3	},
		{"2a30a1a"		,3	},
		{"2a30a1c"		,3	},
		{"2a30a1d"		,3	},
		{"2a30a1f"		,3	},
		{"2a30a20"		,3	},
		{"2a30a22"		,3	},
		{"2a30a24"		,3	},
		{"2a30a3e"		,3	},
		{"2a30a40"		,3	},
		{"2a30a41"		,3	},
		{"2a30a43"		,3	},
		{"2a30a45"		,3	},
		{"2a30a47"		,3	},
		{"2a30a63"		,5	},
		{"2a30a64"		,5	},
		{"2a30a66"		,5	},
		{"2a30a67"		,5	},
		{"2a30a68"		,5	},
		{"2a30a6a"		,5	},
		{"2a30581"		,6	},
		{"2a30a94"		,8	},
		{"2a30a96"		,8	},
		{"2a30aaf"		,9	},
		{"2a30aa6"		,9	},
		{"2a30aa9"		,9	},
		{"2a30aab"		,9	},
		{"2a30aad"		,9	},
		{"2a30ad0"		,12	},
		{"2a30ad2"		,12	},
		{"2a30ae2"		,15	},
		{"2a30ae1"		,15	},
		{"2a30b0a"		,16	},
		{"2a30afe"		,16	},
		{"2a30b00"		,16	},
		{"2a30b09"		,16	},
		{"2a30aef"		,17	},
		{"2a30b49"		,18	},
		{"2a30b4B"		,18	},
		{"2a30b4C"		,18	},
		{"2a30b4e"		,18	},
		{"2a30b4f"		,18	},
		{"2a30b50"		,18	},
		{"2a30b79"		,20	},
		{"2a30b77"		,20	},
		{"2a30b74"		,20	},
		{"2a30b76"		,20	},
		{"2a30b6F"		,20	},
		{"2a30b71"		,20	},
		{"2a30ba3"		,22	},
		{"2a30b9d"		,22	},
		{"2a30b9e"		,22	},
		{"2a30bb6"		,24	},
		{"2a30bf7"		,27	},
		{"2a30bf9"		,27	},
		{"2a30bfa"		,27	},
		{"2a30bfb"		,27	},
		{"2a30c23"		,30	},
		{"2a30c17"		,25	},
		{"2a30c19"		,25	},
		{"2a30c37"		,31	},
		{"2a30c0f"		,31	},
		{"2a30c11"		,31	},
		{"2a30c2d"		,41	},
		{"2a30c2e"		,41	},
		{"2a30c30"		,41	},
		{"2a30c2f"		,41	},
		
	};

	private static Dictionary<string, int> bn = new Dictionary<string, int>()
	{
		{"a468803",1},
		{"a48ae17",2},
		{"a48adff",2},
		{"4196f0f",4 },
		{"422740d"	,5	},
		{"64aa10e",10},
		{"64aa110",10},
		{"29e3015"	, 14 },
		{"13c5516"	, 20 },   
		{"13c5518"	, 20 },
		{"13c5519"	, 20 },
		{"13c551B"	, 20 },
		{"13c551d"	, 20 },
		{"13c5520"	, 20 },
		{"13c581"	, 20 },
		{"2a30a9f"  ,8  },
		{"2a30a2a"	, 3 },
		{"2a30a2B"  ,3  },
		{"2a30a2C"	, 3 },
		{"2a30aba"	, 9 },
		{"2a30abB"	, 9 },
		{"2a30abC"  ,9  },
		{"2a30abd"	, 9 },
		{"2a30ad3"  ,11  },
		{"2a30ae4"	,15	},
		{"2a30d68"	,17	},
		{"2a30b5d"	,19	},
		{"2a30b61"  ,19 },
		{"2a30b6B"  ,18  },
		{"2a30b6C"  ,19  },
		{"2a30b6E"  ,20 },
		{"2a30b8c"	,22	},
		{"2a30ba5"  ,22 },
		{"2a30bba"  ,24},
		{"2a30bcd"	, 26},
		{"2a30bbf"  ,26 },
		{"2a30be8"  ,27 },
		{"2a30c1e"  ,30 },
		{"2a30c1f"  ,34 },
		{"2a30c20"	, 31 },
		{"2a30c38"	, 31 },
		{"2a30c41"  ,37 },
		{"2a30c42"  ,37 },
		
		
		
	};
}
