/*
 * Builds and resets the on-screen UI of the game on one MonoBehaviour partial class. Awake runs
 * ScreenAdjustment first, which rescales or repositions tagged UI objects to the screen's aspect
 * ratio and stores the ratios; Start and the reset methods later read them to place elements.
 * Start then fills coin labels, hides every page but the play view, places the camera behind the
 * player and runs the ad-interval logic. Restart clears per-run counters and widgets before each
 * run. The avatar helpers swap a male or female texture, size and position on every page that
 * shows the player.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class UIControler : MonoBehaviour
{
	/// <summary>
	/// Holds six hat labels; the array is created here, so its slots stay null unless assigned in
	/// the inspector.
	/// </summary>
	public SpriteText[] txt_hats = new SpriteText[6];
	/// <summary>
	/// Seconds left on the countdown; Restart sets it back to 3.
	/// </summary>
	private float countDownTime = 3;
	private int freeCoinsButtonState;
    public GameObject[] bonus_Old;
	public GameObject[] bonus_New;
	public SpriteText[] bonusNows;
	public SpriteText[] bonusNows_club;
	/// <summary>
	/// Starts at 1; kept across calls as a running value for the class.
	/// </summary>
	private float currentRongYuDianShu = 1;
	public GameObject gameHatBarPage;
	public Language_Setter lang_setter;
	public GameObject[] warningWindow_restartTxt;
	public GameObject[] warningWindow_quitTxt;
	public SpriteText[] storeNumText = new SpriteText[2];
	public bool isPendingMainPageMoneyBtDestroy;
	private float flashTime = 0;
	private GameObject flashObj;
	public GameObject[] notActiveList;
	public Camera cam;
	public int IAPPage_ID=0;
	public bool ClubIsForGameover = false;
	public GameObject clubBtn;
	public GameObject backGround;
	public GameObject coinNumBtn;
	/// <summary>
	/// Width factor for every avatar; ScreenAdjustment sets it to 1 divided by the x ratio only in
	/// the near-reference band, e.g. 1/1.125 ≈ 0.889, so an avatar 499 wide becomes about 443.6.
	/// </summary>
	private float SpecialScaleForAvartar = 1;
	// The rebirth-page avatar's y as the scene placed it, read at the first UpdatePlayerAvartarViewSubDie.
	private float rebornAvartarY = float.NaN;
	private bool isPause = false;
	public WWW_Communication www_Communication;
    public GameObject gameClubPage;
    public GameObject gameOptionsPage;
	public GameObject gameChengJiuAndChengJiPage;
    public GameObject leaderboardPage;
    public GameObject IAPPage;
    public GameObject pausePage;
    public GameObject gameOverPage;
    public GameObject hatPage;
    public GameObject rebornPage;
    public GameObject warningWindow;
    public GameObject gameMainPage;
	public UIScrollList gameChengJiuPage;
	public UIButton tiShiRulerAndJianTou;
	public UIButton taskPage;
	public UIButton blackPage;
	public GameObject messageCenterWindow;
	public SpriteText scoreText;
	public UIButton jieZuXianDengBtn;
	public UIButton pingBuQingYunBtn;
	public GameObject pause;
	public SpriteText countDownTimer;
	public GameObject louCengTiShi;
	public SpriteText stopMovingReminder;
	public float pauseBaseTime;
	private bool isLouCengTiShiShowing = false;
	private float louCengTiShiTime = 0f;
	private bool isTaskPageShowing = false;
	private float taskPageShowTime = 0f;
	private bool isStopMovingReminderShowing = false;
	private float stopMovingTime = 0f;
	private float stopMovingAccumulatedTime = 0;
	private bool isWarningWindowRestart;
	private bool isGameStart = false;
	public UIListItemContainer chengJiuItemPrefab;
	private float UIReborn_Time = 0;
	public SpriteText txt_rebornTime;
	public SpriteText txt_rebornTime2;
	public GameObject pauseButton;
	private int taskScoreAward = 0;
	private TextList textList;
	public TaskData taskData;
	public useStoreKit storekit;
	public GameObject IAPConfirmWindow;
	public GameObject IAPConfirmWindowFail;
	public GameObject IAPProcessing_bg;
	public GameObject IAPProcessing_bar;
	public _tutorial tutor;
	float ScaleRate;
	float screen_X_Ratio;
	float screen_Y_Ratio;
	/// <summary>
	/// X factor applied to hard-coded UI positions; set in each branch of ScreenAdjustment, so it
	/// is only valid after Awake.
	/// </summary>
	float screen_X_Ratio_Pos;
	float screen_Y_Ratio_Pos;
	/// <summary>
	/// Scratch coordinates shared by LouCengTiShiReset and FamousTishiPageReset; each method
	/// overwrites both before use.
	/// </summary>
	float posX;
	float posY;
	int freeButtonState = 0;
	int freeButtonStateTapjoyLimeiTimes = 0;
	int freeButtonStateTapjoyLimeiTimes_Touch4 = 0;
	/// <summary>
	/// Running totals for the current run; Restart zeroes all three.
	/// </summary>
	float coinN = 0;
	float floorN = 0;
	float scoreN = 0;
	private float coinStep = 1;
	private float floorStep = 1;
	private float scoreStep = 1;
	/// <summary>
	/// -1 means no achievement item is chosen.
	/// </summary>
	private int whichChengJiuItem=-1;
	
	/// <summary>
	/// Compares the real width with the width a 640:960 layout would need at the real height, and
	/// picks one of four adjustments. Example: 960 high needs 640 wide; a 720-wide screen gives
	/// ratio 1.125, inside the 0.85 to 1.15 band, so the near-reference branch runs. A 2.0 ratio
	/// (768 high, 1024 wide) takes the wider branch, and 640 wide at 1136 high (ratio ≈ 0.845)
	/// takes the narrower branch.
	/// </summary>
	void ScreenAdjustment(){
		float height = Screen.height;
		float width = height * 640f / 960f;
		float quanPingX = Screen.width;
		
		// Tags group objects by how they react: Pos4NoMove keeps its place, FullfillObj fills the
		// width, Strech stretches, FixedXYRate keeps its proportions.
		GameObject[] noMoveObj = GameObject.FindGameObjectsWithTag("Pos4NoMove");
		GameObject[] fullScreenObj = GameObject.FindGameObjectsWithTag("FullfillObj");
		GameObject[] stretchObj = GameObject.FindGameObjectsWithTag("Strech");
		GameObject[] fixedXYRateObj = GameObject.FindGameObjectsWithTag("FixedXYRate");

		// Exact match to the reference width needs no change; all factors stay 1.
		if(quanPingX == width)
		{
			screen_X_Ratio_Pos = 1;//width 不是相当与480标准时，坐标系转换比例
			screen_Y_Ratio_Pos = 1;//Height 不是相当与320标准时，坐标系转换比例
			ScaleRate = 1;
		}
		else if(quanPingX / width>0.85f && quanPingX / width<1.15f)
		{
			screen_X_Ratio_Pos = quanPingX/width;//width 不是相当与480标准时，坐标系转换比例
			screen_Y_Ratio_Pos = 1;//Height 不是相当与320标准时，坐标系转换比例
			ScaleRate = 1;
			// The avatar width factor cancels the x stretch applied to the GUI root just below.
			SpecialScaleForAvartar = 1/screen_X_Ratio_Pos ;
			GameObject rootObj = GameObject.Find("GUI");
			// Stretches the whole GUI and LoadingPage roots along x only; the loops after this
			// undo that stretch for objects that must keep their shape.
			rootObj.transform.localScale = new Vector3(rootObj.transform.localScale.x*(quanPingX/width),rootObj.transform.localScale.y,rootObj.transform.localScale.z);
			rootObj = GameObject.Find("LoadingPage");
			rootObj.transform.localScale = new Vector3(rootObj.transform.localScale.x*(quanPingX/width),rootObj.transform.localScale.y,rootObj.transform.localScale.z);
			
			// A UIButton is narrowed through its width, any other object through its x scale, so
			// either way the root stretch is cancelled.
			foreach(GameObject obj in fixedXYRateObj)
			{
				UIButton uibt_obj = obj.GetComponent<UIButton>();
				if(uibt_obj!=null)
				{
					uibt_obj.width = uibt_obj.width/(quanPingX/width);
				}
				else
				{
					obj.transform.localScale = new Vector3(obj.transform.localScale.x/(quanPingX/width),obj.transform.localScale.y,obj.transform.localScale.z);
				}
			}
			foreach(GameObject obj in noMoveObj)
			{
				UIButton uibt_obj = obj.GetComponent<UIButton>();
				if(uibt_obj != null)
				{
					uibt_obj.width = uibt_obj.width/(quanPingX/width);
				}
				else
				{
					obj.transform.localScale = new Vector3(obj.transform.localScale.x/(quanPingX/width),obj.transform.localScale.y,obj.transform.localScale.z);
				}
			}
			// Every SpriteText not already handled by the two tag loops is narrowed too, so text
			// keeps its proportions inside the stretched root.
			foreach (SpriteText spriteText in GameObject.FindObjectsOfType(typeof(SpriteText)))
			{
				if(spriteText.gameObject.tag !="FixedXYRate" && spriteText.gameObject.tag !="Pos4NoMove")
				{
					spriteText.transform.localScale = new Vector3(spriteText.transform.localScale.x/(quanPingX/width),spriteText.transform.localScale.y,spriteText.transform.localScale.z);
				}
			}
			
			// These two windows are narrowed as a whole instead of stretched.
			rootObj = GameObject.Find("AboutUsPage");
			rootObj.transform.localScale = new Vector3(rootObj.transform.localScale.x/(quanPingX/width),rootObj.transform.localScale.y,rootObj.transform.localScale.z);
		
			rootObj = GameObject.Find("GameWarningWindow");
			rootObj.transform.localScale = new Vector3(rootObj.transform.localScale.x/(quanPingX/width),rootObj.transform.localScale.y,rootObj.transform.localScale.z);
		}
		else if(quanPingX > width)
		{
			screen_X_Ratio_Pos = quanPingX/width;//width 不是相当与480标准时，坐标系转换比例
			screen_Y_Ratio_Pos = 1;//Height 不是相当与320标准时，坐标系转换比例
			ScaleRate = 1;
			
			foreach(GameObject obj in noMoveObj)
			{
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x*(quanPingX/width),obj.transform.localPosition.y,obj.transform.localPosition.z);
			}
			foreach(GameObject obj in fullScreenObj)
			{
				obj.transform.localScale = new Vector3(obj.transform.localScale.x*(quanPingX/width),obj.transform.localScale.y,obj.transform.localScale.z);
			}
			foreach(GameObject obj in stretchObj)
			{
				obj.transform.localScale = new Vector3(obj.transform.localScale.x*(quanPingX/width),obj.transform.localScale.y,obj.transform.localScale.z);

				// Text inside a stretched object is divided back by the ratio so the letters are
				// not widened with their parent.
				SpriteText[] spriteTextSt = obj.GetComponentsInChildren<SpriteText>();
				
				foreach(SpriteText spriteText in spriteTextSt)
				{
					spriteText.transform.localScale = new Vector3(spriteText.transform.localScale.x/(quanPingX/width),spriteText.transform.localScale.y,spriteText.transform.localScale.z);
				}
			}
		}
		else if(quanPingX < width)
		{
			// Narrower screen: both GUI roots shrink uniformly by ScaleRate, e.g. 0.845, in x and
			// y.
			ScaleRate = quanPingX/width;
			GameObject rootObj = GameObject.Find("GUI");
			rootObj.transform.localScale = new Vector3(rootObj.transform.localScale.x*ScaleRate,rootObj.transform.localScale.y*ScaleRate,rootObj.transform.localScale.z);
			rootObj = GameObject.Find("LoadingPage");
			rootObj.transform.localScale = new Vector3(rootObj.transform.localScale.x*ScaleRate,rootObj.transform.localScale.y*ScaleRate,rootObj.transform.localScale.z);
		
			screen_X_Ratio_Pos = quanPingX/width;//width 不是相当与480标准时，坐标系转换比例
			screen_Y_Ratio_Pos = 1;//Height 不是相当与320标准时，坐标系转换比例
			
			foreach(GameObject obj in noMoveObj)
			{
				// Together with the next line this leaves x as it was and divides y by ScaleRate,
				// so fixed objects keep their vertical place despite the shrunken root.
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x/ScaleRate,obj.transform.localPosition.y/ScaleRate,obj.transform.localPosition.z);
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x*ScaleRate,obj.transform.localPosition.y,obj.transform.localPosition.z);
			}
			foreach(GameObject obj in fullScreenObj)
			{
				// Full-screen objects are stretched back in y so they still cover the screen
				// height after the uniform shrink.
				obj.transform.localScale = new Vector3(obj.transform.localScale.x,obj.transform.localScale.y/ScaleRate,obj.transform.localScale.z);
			}
		}
		else
		{
			screen_X_Ratio_Pos = 1;//width 不是相当与480标准时，坐标系转换比例
			screen_Y_Ratio_Pos = 1;//Height 不是相当与320标准时，坐标系转换比例
			ScaleRate = 1;
		}
		
	}
	
	/// <summary>
	/// Deactivates each listed object with its children; null slots are skipped.
	/// </summary>
	void UpdateNotActiveList(){
		for(int i=0;i<notActiveList.Length;i++)
		{
			if(notActiveList[i]!=null)
			{
				notActiveList[i].SetActiveRecursively(false);
			}
		}
	}
	
    /// <summary>
    /// Runs before Start, so the screen factors exist before Start and the reset methods use them.
    /// </summary>
    void Awake()
    {
        ScreenAdjustment();
    }

	
	void Start () {
		
		// Coin labels are filled before the pages holding them are deactivated further down.
		UpdateShopTotalCoinsNum();
		UpdateNotActiveList();
		// Places the camera 3.4 below and 6 behind the player, then the follow script is told to
		// reset its target position from there.
		Camera.mainCamera.transform.position = Game.player.transform.position - new Vector3 (0, 3.4f, 6);
		
        ((CameraSmoothFollow)Camera.mainCamera.GetComponent("CameraSmoothFollow")).ResetWantedPos();
		textList = GetComponent<TextList>();
		IAPPage_ID=0;
		GameCenterBinding.authenticateLocalPlayer();//认证

        // Initialize loads avatar views, item views and the achievement list.
        Initialize();
        
        // taskData must exist before FamousTishiPageReset, which calls taskData.Reset().
        taskData = new TaskData();
        FamousTishiPageReset();
        
		CalculateStoreNum();
		
		// The UI camera is switched off after a 0.2 s delay.
		StartCoroutine(MainCamHide(0.2f));
		// Every page starts hidden; only the pause button is left active.
		gameChengJiuAndChengJiPage.SetActiveRecursively(false);
        pausePage.SetActiveRecursively(false);
        gameOverPage.SetActiveRecursively(false);
        warningWindow.SetActiveRecursively(false);
        gameOptionsPage.SetActiveRecursively(false);
        IAPPage.SetActiveRecursively(false);
		hatPage.SetActiveRecursively(false);
		rebornPage.SetActiveRecursively(false);
		pauseButton.SetActiveRecursively(true);
		
		// On the listed older iPhone and iPod generations, the three share buttons are destroyed
		// on the game-over page; each is removed only if found.
		if (iPhone.generation == iPhoneGeneration.iPhone 
			|| iPhone.generation == iPhoneGeneration.iPhone3G
			|| iPhone.generation == iPhoneGeneration.iPhone3GS
			|| iPhone.generation == iPhoneGeneration.iPodTouch1Gen
			|| iPhone.generation == iPhoneGeneration.iPodTouch2Gen
			|| iPhone.generation == iPhoneGeneration.iPodTouch3Gen
			|| iPhone.generation == iPhoneGeneration.iPodTouch4Gen
			){
				if (gameOverPage.transform.FindChild("ShareToSina") != null)
					DestroyImmediate (gameOverPage.transform.FindChild("ShareToSina").gameObject);
				if (gameOverPage.transform.FindChild("ShareToFB") != null)
					DestroyImmediate (gameOverPage.transform.FindChild("ShareToFB").gameObject);
				if (gameOverPage.transform.FindChild("ShareToTwitter") != null)
					DestroyImmediate (gameOverPage.transform.FindChild("ShareToTwitter").gameObject);
		}
		ChartBoostLogic(false);
	}

	/// <summary>
	/// Shows the ad when the switch allows it. An interval of 0 shows every call. Otherwise a
	/// stored counter grows each call and the ad is shown, counter reset to 0, once it reaches the
	/// interval. With interval 3 the counter goes 1, 2, 3 over three calls and the fourth call
	/// shows, so one call in four.
	/// </summary>
	public void ChartBoostLogic(bool back2Game)
	{
		if (SwitchHelper.ChartBoostIsOn(back2Game))
		{
			if(Game.gameDataManager.gameData.wwwRecord.chartboost_Interval == 0)
			{
				internalAMW.ShowChartboost();
			}
			else if(Game.gameDataManager.gameData.wwwData.playTimesForChartboost >= Game.gameDataManager.gameData.wwwRecord.chartboost_Interval)
			{
				Game.gameDataManager.gameData.wwwData.playTimesForChartboost = 0;
				internalAMW.ShowChartboost();
			}
			else
			{
				Game.gameDataManager.gameData.wwwData.playTimesForChartboost++;
			}
		}
	}
    
	/// <summary>
	/// Refreshes each item and avatar view from saved data; Start calls it once, and other code can
	/// call it again after purchases change the data.
	/// </summary>
	public void Initialize()
	{
		UpdatePlayerAvartarView();
		UpdateJueSeView();
		UpdateDaJinBiItemView();
		UpdateMaoZiItemView();
		UpdateHuoJianBeiBaoItemView();
		UpdateJieZuXianDengView();
		UpdatePingBuQingYunView();
		UpdateCiTieItemView();
		UpdateJueSeCoins();
		
		InitialGameChengJiuPage();
	}

	/// <summary>
	/// Moves the window far to the side as well as deactivating it, and hides the dark backdrop.
	/// </summary>
	public void CloseMessageCenterWindow()
	{
		blackPage.gameObject.active = false;
		messageCenterWindow.transform.position = new Vector3(10000,0,-9500);
        messageCenterWindow.SetActiveRecursively(false);
	}
	/// <summary>
	/// Fills the window from stored message data, hides the new-message marker and records that the
	/// message was read.
	/// </summary>
	public void ShowMessageCenterWindow()
	{

        blackPage.gameObject.active = true;
		InitializeMessageCenterWindow(Game.gameDataManager.gameData.messageCenterData.title,Game.gameDataManager.gameData.messageCenterData.content,Game.gameDataManager.gameData.messageCenterData.link);
		gameMainPage.transform.FindChild("MessageCenter/NewTip").renderer.enabled=false;
		Game.gameDataManager.SetMessagePressed();
		
	}
	
	/// <summary>
	/// Activates the window and brings it to x 0, keeping z at -9500; null title, text or link
	/// become empty strings, and the link also goes to the button's URL.
	/// </summary>
	public void InitializeMessageCenterWindow(string title,string text,string link)
	{
		messageCenterWindow.SetActiveRecursively(true);
		messageCenterWindow.transform.position = new Vector3(0,0,-9500);//移到中心
		UIBtnWWW uibtnWWW = messageCenterWindow.transform.FindChild("HttpBtn").GetComponent<UIBtnWWW>();
		uibtnWWW.URL = link;
		SpriteText txt = messageCenterWindow.transform.FindChild("Text").GetComponent<SpriteText>();
		txt.Text = (text!=null)?text:String.Empty;
		SpriteText targetTitle = messageCenterWindow.transform.FindChild("Title").GetComponent<SpriteText>();
		targetTitle.Text = (title!=null)?title:String.Empty;
		SpriteText httpText = messageCenterWindow.transform.FindChild("HttpText").GetComponent<SpriteText>();
		httpText.Text = (link!=null)?link:String.Empty;
		
		
	}
	/// <summary>
	/// Toggle state 1 shows the tutorial setting as on, state 0 as off.
	/// </summary>
	private void Tutorial_Init()
	{
		UIStateToggleBtn Tutorial_bt = gameOptionsPage.transform.FindChild("OptionsPage/tutor_bt").GetComponent<UIStateToggleBtn>();
		
		if(!Game.gameDataManager.gameData.settingsData.showTutorial)
		{
			Tutorial_bt.SetToggleState(0);
		}
		else
		{
			Tutorial_bt.SetToggleState(1);
		}
	}
	/// <summary>
	/// Flips the toggle and the stored setting together, then saves, so the choice lasts across
	/// sessions.
	/// </summary>
	private void Tutorial_Pressed()
	{
		
		UIStateToggleBtn Tutorial_bt = gameOptionsPage.transform.FindChild("OptionsPage/tutor_bt").GetComponent<UIStateToggleBtn>();
		if(Tutorial_bt.ToggleState() == 1)
		{
			Tutorial_bt.SetToggleState(0);
			Game.gameDataManager.gameData.settingsData.showTutorial = false;
		}
		else
		{
			Tutorial_bt.SetToggleState(1);
			Game.gameDataManager.gameData.settingsData.showTutorial = true;
		}
		Game.gameDataManager.Save();
		
	}

    /// <summary>
    /// Waits t seconds, then turns off the camera in cam; MainCamShow turns it back on the same
    /// way.
    /// </summary>
    IEnumerator MainCamHide(float t)
    {
      yield return new WaitForSeconds(t);
		  cam.enabled = false;
    }
    IEnumerator MainCamShow(float t)
    {
      yield return new WaitForSeconds(t);
      cam.enabled = true;
    }
	
	/// <summary>
	/// Resets per-run state before a new run; the main page is hidden only if it is the current
	/// state.
	/// </summary>
	public void Restart()
	{
		Game.gameDataManager.rebornTimesInLastGame = 0;
        if (Game.gameState == eGameState.GameState_ShowMainPage)
        {
            HideMainPageNow();
        }
		
		tutor.Restart();


		// Counters, countdown and timers go back to their start values so the next run's display
		// begins from zero.
		coinN = 0;
		floorN = 0;
		scoreN = 0;
		countDownTime = 3;
		louCengTiShiTime = 0;
		taskScoreAward = 0;
		Game.daoJuManager.Reset();
		Game.daoJuManager.GetHat = false;
		Game.daoJuManager.CollideCount = 0;
		Game.playerController.Rope_Reset();
		pingBuQingYunBtn.gameObject.SetActiveRecursively(false);
		jieZuXianDengBtn.gameObject.SetActiveRecursively(false);
		IAPPage_ID = 0;
        FamousTishiPageReset();
        LouCengTiShiReset();
		// Calls the ad helper with argument 0.
		internalAMW.Show(0);
		
		
        ((SpriteText)coinNumBtn.transform.FindChild("Text").GetComponent("SpriteText")).Text = "0";
        // The score label shows the last run's score, while the coin label is set to 0.
        scoreText.Text = Game.gameDataManager.lastPlayScore.ToString();
		isGameStart = true;
		pauseButton.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Any running tween component is destroyed first so it cannot keep moving the floor hint after
	/// it is reset.
	/// </summary>
	public void LouCengTiShiReset()
	{
        iTween loucengTiShi_iTween = (iTween)louCengTiShi.GetComponent("iTween");
        if (loucengTiShi_iTween != null)
        {
            GameObject.Destroy(loucengTiShi_iTween);
        }

        // Scaled by the x factor, so with ratio 1.125 the hint sits at x = -787.5, y = -260.
        posX = -700 * screen_X_Ratio_Pos;
        posY = -260 * screen_Y_Ratio_Pos;
        louCengTiShi.transform.localPosition = new Vector3(posX, posY, 2);
        SpriteText txt = (SpriteText)louCengTiShi.transform.FindChild("LouCengNum").GetComponent("SpriteText");
	}

    /// <summary>
    /// Clears task progress, puts the arrow at (27, -161) scaled by the screen factors and hides
    /// the whole ruler.
    /// </summary>
    public void FamousTishiPageReset()
    {
        taskData.Reset();
        posX = 27 * screen_X_Ratio_Pos;
        posY = -161 * screen_Y_Ratio_Pos;
		tiShiRulerAndJianTou.transform.FindChild("JianTou").localPosition = new Vector3(posX, posY,0);
        tiShiRulerAndJianTou.gameObject.SetActiveRecursively(false);
    }
	
	/// <summary>
	/// Each page's avatar is updated by one variant. The main page keeps its y; other pages get a
	/// fixed y from the move variant; the reborn page uses the lose image at a stored height;
	/// tutorial pages 0 and 3 get fixed positions. Base sizes are 499×650 for male and 356×629 for
	/// female.
	/// </summary>
	public void UpdatePlayerAvartarView()
	{
		UpdatePlayerAvartarViewSub((UIButton)gameMainPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,650,356,629);
		UpdatePlayerAvartarViewSub((UIButton)IAPPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,650,356,629,true);
		UpdatePlayerAvartarViewSub((UIButton)hatPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,650,356,629,true);
		UpdatePlayerAvartarViewSub((UIButton)gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage/PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,650,356,629,true);
		UpdatePlayerAvartarViewSub((UIButton)pausePage.transform.FindChild("PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,650,356,629,true);
		UpdatePlayerAvartarViewSub((UIButton)gameOverPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,650,356,629,true);

		UpdatePlayerAvartarViewSubDie((UIButton)rebornPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,552.5f,356,503.2f);

		// tutorial page for the view
		UpdatePlayerAvartarViewSubTutor((UIButton)Game.uiController.tutor.pages[0].transform.FindChild("PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,650,356,629);
		UpdatePlayerAvartarViewSubTutor((UIButton)Game.uiController.tutor.pages[3].transform.FindChild("PlayerAvartar").GetComponent("UIButton"),new Rect(0,0,1,1),499,650,356,629);

		UpdateLouCengTiShiPlayerHeadIcon();
	}
	/// <summary>
	/// Puts the avatar on the rebirth page. Male shows a 0.8-tall part of the image starting at v
	/// 0.2, sized 499×552.5 at the stored y; female shows the full lose image sized 356×503.2. The
	/// UVRect argument is not read here.
	/// </summary>
	public void UpdatePlayerAvartarViewSubDie(UIButton playerAvartar,Rect UVRect,float x1,float y1,float x2,float y2)
	{
		playerAvartar.controlIsEnabled = false;
		Texture2D temp = null;
		// NaN marks that the scene's y has not been read yet; after the first call it stays fixed,
		// so later calls place the avatar from the same base.
		if(float.IsNaN(rebornAvartarY))
			rebornAvartarY = playerAvartar.transform.localPosition.y;
		if(Game.gameDataManager.currentCharacter.isMale)
		{
			playerAvartar.SetUVs(new Rect(0,0.2f,1,0.8f));
			playerAvartar.SetSize(x1*SpecialScaleForAvartar,y1);
			playerAvartar.transform.localPosition = new Vector3 (playerAvartar.transform.localPosition.x,rebornAvartarY,playerAvartar.transform.localPosition.z);
			temp = Resources.Load("GUITextures/man") as Texture2D;
		}
		else
		{
			playerAvartar.SetUVs(new Rect(0,0,1,1));
			playerAvartar.SetSize(x2*SpecialScaleForAvartar,y2);
			// The female avatar sits 8.5 units below the scene's place, however often this runs.
			playerAvartar.transform.localPosition = new Vector3 (playerAvartar.transform.localPosition.x,rebornAvartarY - 8.5f,playerAvartar.transform.localPosition.z);
			temp = Resources.Load("GUITextures/girl-lose") as Texture2D;
		}
		playerAvartar.renderer.material.mainTexture = temp;
	}
	/// <summary>
	/// Male keeps its place with full UVs; female is lowered by 3.3 from wherever it sits now, so
	/// the move is relative, not to a stored base.
	/// </summary>
	public void UpdatePlayerAvartarViewSubReview(UIButton playerAvartar,Rect UVRect,float x1,float y1,float x2,float y2)
	{
		playerAvartar.controlIsEnabled = false;
		Texture2D temp = null;
		if(Game.gameDataManager.currentCharacter.isMale)
		{
			playerAvartar.SetUVs(new Rect(0,0,1,1));
			playerAvartar.SetSize(x1*SpecialScaleForAvartar,y1);
			temp = Resources.Load("GUITextures/man") as Texture2D;
		}
		else
		{
			playerAvartar.SetUVs(new Rect(0,0,1,1));
			playerAvartar.SetSize(x2*SpecialScaleForAvartar,y2);
			playerAvartar.transform.localPosition = new Vector3 (playerAvartar.transform.localPosition.x,playerAvartar.transform.localPosition.y - 3.3f,playerAvartar.transform.localPosition.z);
			temp = Resources.Load("GUITextures/girl") as Texture2D;
		}
		playerAvartar.renderer.material.mainTexture = temp;
	}
	/// <summary>
	/// Puts the small male or female head image on the floor hint with full UVs.
	/// </summary>
	private void UpdateLouCengTiShiPlayerHeadIcon()
	{
		Texture2D temp = null;
		UIButton  playerAvartar = (UIButton)louCengTiShi.transform.FindChild("HeadIcon").GetComponent("UIButton") ;
		if(Game.gameDataManager.currentCharacter.isMale)
		{
			temp = Resources.Load("GUITextures/manlittle") as Texture2D;
		}
		else
		{
			temp = Resources.Load("GUITextures/girllittle") as Texture2D;
		}
			playerAvartar.SetUVs(new Rect(0,0,1,1));
			playerAvartar.renderer.material.mainTexture = temp;
	}
	/// <summary>
	/// Sets UVs, disables input on the avatar and picks size and texture by gender; the position is
	/// not changed.
	/// </summary>
	public void UpdatePlayerAvartarViewSub(UIButton playerAvartar,Rect UVRect,float x1,float y1,float x2,float y2)
	{
		playerAvartar.SetUVs(UVRect);
		playerAvartar.controlIsEnabled = false;
		Texture2D temp = null;
		if(Game.gameDataManager.currentCharacter.isMale)
		{
			playerAvartar.SetSize(x1*SpecialScaleForAvartar,y1);
			temp = Resources.Load("GUITextures/man") as Texture2D;
		}
		else
		{
			playerAvartar.SetSize(x2*SpecialScaleForAvartar,y2);
			temp = Resources.Load("GUITextures/girl") as Texture2D;
		}
		playerAvartar.renderer.material.mainTexture = temp;
	}
	
	/// <summary>
	/// Same as the six-argument overload, but it also sets y to -17 for male or -23.5 for female,
	/// whatever the scene had; the move flag itself is not read.
	/// </summary>
	public void UpdatePlayerAvartarViewSub(UIButton playerAvartar,Rect UVRect,float x1,float y1,float x2,float y2,bool move)
	{
		playerAvartar.SetUVs(UVRect);
		playerAvartar.controlIsEnabled = false;
		Texture2D temp = null;
		if(Game.gameDataManager.currentCharacter.isMale)
		{
			playerAvartar.SetSize(x1*SpecialScaleForAvartar,y1);
			playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x,-17,playerAvartar.transform.localPosition.z);
			temp = Resources.Load("GUITextures/man") as Texture2D;
		}
		else
		{
			playerAvartar.SetSize(x2*SpecialScaleForAvartar,y2);
			playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x,-23.5f,playerAvartar.transform.localPosition.z);
			temp = Resources.Load("GUITextures/girl") as Texture2D;
		}
		playerAvartar.renderer.material.mainTexture = temp;
	}
	/// <summary>
	/// Puts the tutorial avatar at fixed local spots, (-163, 70, -30) for male or (-163, 63, -30)
	/// for female.
	/// </summary>
	public void UpdatePlayerAvartarViewSubTutor(UIButton playerAvartar,Rect UVRect,float x1,float y1,float x2,float y2)
	{
		playerAvartar.SetUVs(UVRect);
		playerAvartar.controlIsEnabled = false;
		Texture2D temp = null;
		if(Game.gameDataManager.currentCharacter.isMale)
		{
			playerAvartar.SetSize(x1*SpecialScaleForAvartar,y1);
			playerAvartar.transform.localPosition = new Vector3(-163,70,-30);
			temp = Resources.Load("GUITextures/man") as Texture2D;
		}
		else
		{
			playerAvartar.SetSize(x2*SpecialScaleForAvartar,y2);
			playerAvartar.transform.localPosition = new Vector3(-163,63,-30);
			temp = Resources.Load("GUITextures/girl") as Texture2D;
		}
		playerAvartar.renderer.material.mainTexture = temp;
	}
	
	/// <summary>
	/// Writes the same saved coin total into eight labels across the club, hat, game-over,
	/// purchase, rebirth, main and two achievement pages.
	/// </summary>
	public void UpdateShopTotalCoinsNum()
	{
		UIButton btn_totalCoins = (UIButton)gameClubPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
		btn_totalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		btn_totalCoins = (UIButton)hatPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
		btn_totalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		btn_totalCoins = (UIButton)gameOverPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
		btn_totalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		btn_totalCoins = (UIButton)IAPPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
		btn_totalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		btn_totalCoins = (UIButton)rebornPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
		btn_totalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		btn_totalCoins = (UIButton)gameMainPage.transform.FindChild("Achievements/TotalCoins").GetComponent("UIButton");
		btn_totalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		btn_totalCoins = (UIButton)gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage/CoinNum").GetComponent("UIButton");
		btn_totalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		btn_totalCoins = (UIButton)gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage/CoinNum").GetComponent("UIButton");
		btn_totalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();

	}
}
