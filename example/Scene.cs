// Stands for the game's two scenes ("Loading", loaded first, and "CrazyClimber"), which are not part of
// the project: code that makes the named objects the scripts look up (names and components, no art),
// attaches the game's components and sets the public fields a scene would have serialized.
using UnityEngine;

public static class Scene {
	public static void Register () {
		Engine.RegisterLevel ("Loading", BuildLoading);
		Engine.RegisterLevel ("CrazyClimber", BuildGame);
	}

	// The child at "a/b/c" under root (root itself for ""), made where missing.
	public static GameObject Path (GameObject root, string path) {
		Transform t = root.transform;
		// An empty path returns the root itself, as ":B" entries need; without this check,
		// splitting "" would give one empty name and a child named "" would be made under the
		// root.
		if (path.Length == 0) return root;
		foreach (string n in path.Split ('/')) {
			// Each step reuses a child that already exists, so paths that share a prefix share
			// objects: "Club:B;Club/txt:T" makes Club once and puts txt under it.
			Transform c = t.FindChild (n);
			if (c == null) {
				GameObject g = Obj (n);
				g.transform.parent = t;
				c = g.transform;
			}
			t = c;
		}
		return t.gameObject;
	}

	static GameObject Obj (string name) {
		return new GameObject (name);
	}

	/// <summary>
	/// Returns the component already on the object instead of adding a second one. This lets a
	/// later 'R' code, or an Add call after Make, land on the Renderer a 'B' code already added.
	/// </summary>
	public static T Add<T> (GameObject g) where T : Component {
		T c = g.GetComponent<T> ();
		return c != null ? c : g.AddComponent<T> ();
	}

	/// <summary>
	/// Letters not in the switch are skipped. Codes run left to right, so 'H' needs an earlier 'X'
	/// on the same object; otherwise GetComponent&lt;Collider&gt;() returns null before isTrigger
	/// is set.
	/// </summary>
	static void Comp (GameObject g, char c) {
		switch (c) {
		// 'B' also makes a "control_text" child with its own SpriteText and Renderer, next to the
		// button's components.
		case 'B': Add<SpriteText> (Path (g, "control_text")); Add<Renderer> (g.transform.FindChild ("control_text").gameObject);
			Add<UIButton> (g); Add<BoxCollider> (g); Add<Renderer> (g); break;
		case 'W': Add<UIBtnWWW> (g); Add<BoxCollider> (g); Add<Renderer> (g); break;
		case 'G': Add<UIStateToggleBtn> (g); Add<BoxCollider> (g); Add<Renderer> (g); break;
		case 'T': Add<SpriteText> (g); Add<Renderer> (g); break;
		case 'P': Add<UIProgressBar> (g); Add<Renderer> (g); break;
		// The "Mover" child made here is the one the Club prefix and "hats/Mover/..." paths go
		// through.
		case 'L': Add<UIScrollList> (g); Path (g, "Mover"); break;
		case 'C': Add<UIListItemContainer> (g); break;
		case 'X': Add<BoxCollider> (g); break;
		case 'R': Add<Renderer> (g); break;
		case 'F': Add<FlashController> (g); break;
		case 'S': Add<Language_StyleAttach> (g); break;
		case 'H': Add<FallingObjTrigger> (g); g.GetComponent<Collider> ().isTrigger = true; break;
		}
	}

	// Entries "path:codes" separated by ';'; "{a,b}" in a path repeats the entry for a and for b.
	// Codes: B UIButton, W UIBtnWWW, G UIStateToggleBtn, T SpriteText, P UIProgressBar, L UIScrollList,
	// C UIListItemContainer, X BoxCollider, R Renderer, F FlashController, S Language_StyleAttach,
	// H FallingObjTrigger on a trigger collider (after X).
	static GameObject Make (GameObject root, string table) {
		// The table is split on ';' only, so a path or code may not contain one.
		foreach (string e in table.Split (';')) {
			string entry = e.Trim ();
			// A trailing ';' or blank space between entries gives an empty entry, which is
			// skipped.
			if (entry.Length == 0) continue;
			// Only the first brace group is expanded here; each copy goes back through Make, which
			// expands the next group. For example,
			// "{JieZuXianDeng,PingBuQingYun}Item/{NumBtn,CoinsNum}:B" becomes four entries, and
			// the ":B" after '}' stays on each.
			int a = entry.IndexOf ('{');
			if (a >= 0) {
				int b = entry.IndexOf ('}');
				foreach (string v in entry.Substring (a + 1, b - a - 1).Split (','))
					Make (root, entry.Substring (0, a) + v + entry.Substring (b + 1));
				continue;
			}
			// An entry without ':' (like "OptionsPage" or "MoTian/DroppingObj") only makes the
			// object and adds no components.
			string[] p = entry.Split (':');
			GameObject g = Path (root, p [0]);
			if (p.Length > 1) foreach (char c in p [1]) Comp (g, c);
		}
		return root;
	}

	/// <summary>
	/// Makes a new top-level object every time, even when one with the same name exists.
	/// </summary>
	static GameObject Root (string name, string table) {
		return Make (Obj (name), table);
	}

	/// <summary>
	/// Path makes any missing object on the way, so a path with a wrong name gives a fresh empty
	/// object and this returns null instead of failing at the lookup.
	/// </summary>
	static T Get<T> (GameObject root, string path) where T : Component {
		return Path (root, path).GetComponent<T> ();
	}

	// --- "Loading": the loading page with its bar. ---
	public static void BuildLoading () {
		// Main's boot loop finds this object by the name "LoadingPage" and reads the UIProgressBar
		// under it.
		GameObject page = Root ("LoadingPage", "ProgressBar:P;BackGround:R;Text:T");
		Path (page, "BackGround").tag = "FullfillObj";
		Add<LoadGameLevel> (page).progressBar = Get<UIProgressBar> (page, "ProgressBar");
	}

	// --- "CrazyClimber": the loading page that carries on, the GUI and the game world. ---
	public static void BuildGame () {
		// The same page is built again in the second level, now driven by Load2. Main's loop keeps
		// watching it until no object named "LoadingPage" is left.
		GameObject loading = Root ("LoadingPage", "ProgressBar:P;BackGround:R;Text:T");
		Path (loading, "BackGround").tag = "FullfillObj";
		Add<Load2> (loading).bar = Get<UIProgressBar> (loading, "ProgressBar");

		// This order is needed: BuildGUI sets guiRoot, and BuildWorld reads it to give UIControler
		// its camera.
		BuildGUI ();
		BuildWorld ();
	}

	/// <summary>
	/// Ends in '/', so item paths can be added straight onto it.
	/// </summary>
	const string Club = "GameClubScrollList/Mover/";

	static void BuildGUI () {
		GameObject gui = Obj ("GUI");
		GameObject uiCam = Path (gui, "UICamera");
		Add<Camera> (uiCam);
		Add<example> (uiCam);
		Add<cheat> (uiCam);

		GameObject main = Make (Path (gui, "GameMainPage"),
			"Achievements:B;Achievements/TotalCoins:B;Club:B;Club/txt:T;Club/StoreNum:T;Club/StoreNum/bg:R;GameCenter:B;" +
			"GetCoin:XR;GetCoin/txt:T;GetCoin/TotalCoins:B;GetCoin/TotalCoins/txt:T;MessageCenter:B;MessageCenter/NewTip:R;" +
			"MoreGames:B;Options:B;PlayerAvartar:B;Start:B;Start/txt:T;VirtualHider:X;mainPageLogo:R;mainPageLogoEng:R");
		// With brace expansion, the level toggles come to 4 items × 5 levels = 20 UIStateToggleBtn
		// objects. "Text:TS" adds the Language_StyleAttach that SetIds fills in below.
		GameObject club = Make (Path (gui, "GameClubPage"),
			"FreeButton:B;MainPageButton:B;MainPageButton2:B;TotalCoins:B;GameClubScrollList:L;" +
			Club + "{DaJinBi,CiTie,MaoZi,HuoJianBeiBao}Item/CoinsNum:B;" +
			Club + "{DaJinBi,CiTie,MaoZi,HuoJianBeiBao}Item/DaoJuUpgrade/Level{1,2,3,4,5}:G;" +
			Club + "{DaJinBi,CiTie,MaoZi,HuoJianBeiBao}Item/UpgradeText:T;" +
			Club + "{DaJinBi,CiTie,MaoZi,HuoJianBeiBao}Item/Text:TS;" +
			Club + "TouKuiDingZhiItem/CoinsNum:B;" + Club + "TouKuiDingZhiItem/UpgradeText:T;" +
			Club + "{JieZuXianDeng,PingBuQingYun}Item/{NumBtn,CoinsNum}:B;" +
			Club + "JueSe{FangNu,YiZu}Item/{BuyBtn,CoinsNum}:B;" + Club + "JueSe{FangNu,YiZu}Item/UpgradeText:T;" +
			"IAPBonus/Buy{1,2,5,10,20,52}/Old:T;IAPBonus/Buy{1,2,5,10,20,52}/New/Now:T");
		GameObject hat = Make (Path (gui, "HatPage"),
			"PlayerAvartar:B;TotalCoins:B;BackButton:B;hats:L;hats/Mover/c{0,1,2,3,4,5}/TotalCoins:B;hats/Mover/c{0,1,2,3,4,5}/txt:T");
		GameObject iap = Make (Path (gui, "IAPPage"),
			"FreeButton:B;PlayerAvartar:B;TotalCoins:B;BackButton:B;Buy{1,2,5,10,20,52}:B;" +
			"Buy{1,2,5,10,20,52}/Old:T;Buy{1,2,5,10,20,52}/New/Now:T");
		GameObject pause = Make (Path (gui, "PausePage"),
			"Coins2:T;ContinueButton:B;Floors2:T;MainPageButton:B;MoreGames:B;PlayerAvartar:B;RestartButton:B;Score:T;TotalCoins:B");
		GameObject over = Make (Path (gui, "GameOverPage"),
			"Coins2:T;Floors2:T;MoreGames:B;MultiplierBackText:T;PlayerAvartar:B;RestartButton:B;RestartButton/txt:T;Score:T;" +
			"ShangDianButton:B;ShangDianButton/txt:T;ShangDianButton/StoreNum:T;ShangDianButton/StoreNum/bg:R;" +
			"ShareToFB:B;ShareToSina:B;ShareToTwitter:B;TotalCoins:B;TotalCoins/txt:T;YouBeat1:T;newrecord_{0,2,3}:R;MainPageButton:B");
		GameObject reborn = Make (Path (gui, "RebornPage"),
			"LouCengTiShi_Reborn/LouCengNum:T;PlayerAvartar:B;TotalCoins:B;TotalCoins_Reborn:B;TotalCoins_current:B;" +
			"help{1,2}_{0,2,3}:T;RebornTime:T;RebornTime2:T;RebornButton:B;CloseButton:B");
		GameObject options = Make (Path (gui, "GameOptionsPage"),
			"AboutUsPage:R;JianTou:R;OptionsPage;OptionsPage/tutor_bt:G;UiSkyBlueBackGround:R;UiSkyBlueBackGround/MiddleFront:R;" +
			"SettingsTab:B;AboutUsTab:B;BackButton:B");
		GameObject awards = Make (Path (gui, "GameChengJiuAndChengJiPage"),
			"GameChengJiPage/{CoinNum,PlayerAvartar}:B;GameChengJiPage/{HighestFloor,MostCoins,ToppestScore,TotalFloors,TotalGames}:T;" +
			"GameChengJiuPage/CoinNum:B;GameChengJiuPage/ChengJiuList:L;GameChengJiuPage/ChengJiuJiaChengRight:T;JianTou:R;" +
			"ChengJiTab:B;ChengJiuTab:B;BackButton:B");
		GameObject warning = Make (Path (gui, "GameWarningWindow"), "no:B;yes:B;restartTxt:T;quitTxt:T");
		GameObject message = Make (Path (gui, "MessageCenterWindow"), "HttpBtn:W;HttpText:T;Text:T;Title:T;CloseButton:B");
		// ":B" puts the UIButton on the page root itself, which is read back below as
		// tiShiRulerAndJianTou; the task page is built the same way.
		GameObject ruler = Make (Path (gui, "TiShiRulerAndJianTou"), ":B;BackGround:R;Building:T;ChaoYue:T;JianTou:R");
		GameObject task = Make (Path (gui, "TaskPage"), ":B;FenShuText:T;JinBiShu:B;TaskName:T;Title:B");
		GameObject louCeng = Make (Path (gui, "LouCengTiShi"), "HeadIcon:B;LouCengNum:T");
		GameObject confirm = Make (Path (gui, "IAPConfirmWindow"), "money:T;OK:B");
		GameObject fail = Make (Path (gui, "IAPConfirmWindowFail"), "title:T;OK:B");
		GameObject tutorial = Make (Path (gui, "Tutorial"), "Page{0,1,2,3,4}:R;Page{0,3}/PlayerAvartar:B");
		// The two power-up buttons get both a UIButton and a FlashController.
		Make (gui, "CoinNumBtn:R;CoinNumBtn/Text:T;GameHatBarPage/HatIcon:R;GameHatBarPage/ProgressBar:P;GameHatBarPage/ProgressBar/Fill:R;" +
			"BackGround:R;BlackPage:B;ScoreText:T;CountDownTimer:T;StopMovingReminder:T;JieZuXianDengBtn:BF;PingBuQingYunBtn:BF;" +
			"PauseButton:B;LeaderboardPage;IAPProcessing_bg:XR;IAPProcessing_bar:P;IAPProcessing_bar/Text:T");
		// Tags are set after Make; Path finds the objects Make already built, so nothing new is
		// created here.
		Path (gui, "BackGround").tag = "FullfillObj";
		Path (gui, "PauseButton").tag = "Pos4NoMove";
		Path (gui, "CoinNumBtn").tag = "Pos4NoMove";
		Path (gui, "GameHatBarPage").tag = "Strech";
		Path (main, "Start").tag = "FixedXYRate";
		Path (main, "Club").tag = "FixedXYRate";

		// The achievement list item the list makes copies of (a prefab: not part of the scene's objects).
		GameObject item = Root ("ChengJiuItem", ":C;Icon:B;Name:T;Text:T;DianShu:T");
		item.SetActiveRecursively (false);

		// Price labels the scene holds as text (the scripts only read them back).
		Get<UIButton> (club, Club + "JueSeYiZuItem/CoinsNum").Text = ConstantData.yiZuUnlockNeedCoins.ToString ();
		Get<UIButton> (club, Club + "TouKuiDingZhiItem/CoinsNum").Text = ConstantData.hatDingZhiNeedCoins [0].ToString ();
		// The level texts' word ids (the label reads "<word> <value> <unit>").
		SetIds (club, "DaJinBi", LanguageIndex.ChaoJiJinBiShuoMing);
		SetIds (club, "CiTie", LanguageIndex.CiTieShuoMing, 103);
		SetIds (club, "MaoZi", LanguageIndex.TouKuiShuoMing, 103);
		SetIds (club, "HuoJianBeiBao", LanguageIndex.HuoJianBeiBaoShuoMing, 104);

		// Objects with their own job, found by name.
		Add<TapjoyControl> (Obj ("TapjoyControl"));
		// Created outside GUI as plain named objects; the store's object takes its name from
		// Device.StoreObject.
		WWW_Communication www = Add<WWW_Communication> (Obj ("WWW_Communication"));
		useStoreKit store = Add<useStoreKit> (Obj (Device.StoreObject));
		// The three MoreGames buttons, from the main, pause and game-over pages.
		Add<useAMW> (Obj ("AMW")).moreGameBts = new GameObject[] { Path (main, "MoreGames"), Path (pause, "MoreGames"), Path (over, "MoreGames") };
		Add<useFT> (Obj ("FT"));
		Add<useFlurry> (Obj ("Flurry"));
		Add<_newVersion> (Obj ("NewVersion"));
		Add<Gamecenter_control> (Obj ("Gamecenter"));

		// The order of tiers matches the Buy objects, so store.bts[i] is the button for tiers[i].
		string[] tiers = { "1", "2", "5", "10", "20", "52" };
		store.bts = new UIButton[tiers.Length];
		for (int i = 0; i < tiers.Length; i++) store.bts [i] = Get<UIButton> (iap, "Buy" + tiers [i]);
		store.bar = Get<UIProgressBar> (gui, "IAPProcessing_bar");
		store.moneyText = Get<SpriteText> (confirm, "money");

		_tutorial tutor = Add<_tutorial> (tutorial);

		// UIControler and the fields the scene wired.
		UIControler ui = Add<UIControler> (gui);
		ui.lang_setter = Add<Language_Setter> (gui);
		// Five slots each, as many as the per-language columns ConstantData reads for achievements
		// and tasks.
		ui.lang_setter.fonts = new TextAsset[5];
		ui.lang_setter.fontMaterials = new Material[5];
		ui.lang_setter.fontSizes = new float[] { 1, 1, 1, 1, 1 };
		Add<TextList> (gui);
		ui.www_Communication = www;
		ui.storekit = store;
		ui.tutor = tutor;
		ui.gameMainPage = main;
		ui.gameClubPage = club;
		ui.hatPage = hat;
		ui.IAPPage = iap;
		ui.pausePage = pause;
		ui.gameOverPage = over;
		ui.rebornPage = reborn;
		ui.gameOptionsPage = options;
		ui.gameChengJiuAndChengJiPage = awards;
		ui.warningWindow = warning;
		ui.messageCenterWindow = message;
		ui.leaderboardPage = Path (gui, "LeaderboardPage");
		ui.gameChengJiuPage = Get<UIScrollList> (awards, "GameChengJiuPage/ChengJiuList");
		ui.chengJiuItemPrefab = item.GetComponent<UIListItemContainer> ();
		ui.tiShiRulerAndJianTou = ruler.GetComponent<UIButton> ();
		ui.taskPage = task.GetComponent<UIButton> ();
		ui.louCengTiShi = louCeng;
		ui.blackPage = Get<UIButton> (gui, "BlackPage");
		ui.backGround = Path (gui, "BackGround");
		ui.coinNumBtn = Path (gui, "CoinNumBtn");
		ui.gameHatBarPage = Path (gui, "GameHatBarPage");
		ui.scoreText = Get<SpriteText> (gui, "ScoreText");
		ui.countDownTimer = Get<SpriteText> (gui, "CountDownTimer");
		ui.stopMovingReminder = Get<SpriteText> (gui, "StopMovingReminder");
		ui.jieZuXianDengBtn = Get<UIButton> (gui, "JieZuXianDengBtn");
		ui.pingBuQingYunBtn = Get<UIButton> (gui, "PingBuQingYunBtn");
		// Both fields point to the same object.
		ui.pause = ui.pauseButton = Path (gui, "PauseButton");
		ui.clubBtn = Path (main, "Club");
		ui.txt_rebornTime = Get<SpriteText> (reborn, "RebornTime");
		ui.txt_rebornTime2 = Get<SpriteText> (reborn, "RebornTime2");
		ui.IAPConfirmWindow = confirm;
		ui.IAPConfirmWindowFail = fail;
		ui.IAPProcessing_bg = Path (gui, "IAPProcessing_bg");
		ui.IAPProcessing_bar = Path (gui, "IAPProcessing_bar");
		ui.warningWindow_restartTxt = new GameObject[] { Path (warning, "restartTxt") };
		ui.warningWindow_quitTxt = new GameObject[] { Path (warning, "quitTxt") };
		ui.storeNumText = new SpriteText[] { Get<SpriteText> (main, "Club/StoreNum"), Get<SpriteText> (over, "ShangDianButton/StoreNum") };
		// The two IAP confirmation windows.
		ui.notActiveList = new GameObject[] { confirm, fail };
		ui.txt_hats = new SpriteText[6];
		for (int i = 0; i < 6; i++) ui.txt_hats [i] = Get<SpriteText> (hat, "hats/Mover/c" + i + "/txt");
		// The promotion labels: ids 1..6 on the IAP page at 0..4 and 10, on the club page at 5..9 and 11.
		ui.bonus_Old = new GameObject[12];
		ui.bonus_New = new GameObject[12];
		ui.bonusNows = new SpriteText[6];
		ui.bonusNows_club = new SpriteText[6];
		for (int k = 0; k < 6; k++) {
			// For example, k = 2 (tier "5") fills IAP slot 2 and club slot 7, and k = 5 (tier
			// "52") fills slots 10 and 11. Over the six tiers, all twelve slots get filled.
			int a = k < 5 ? k : 10, b = k < 5 ? k + 5 : 11;
			ui.bonus_Old [a] = Path (iap, "Buy" + tiers [k] + "/Old");
			ui.bonus_New [a] = Path (iap, "Buy" + tiers [k] + "/New");
			ui.bonus_Old [b] = Path (club, "IAPBonus/Buy" + tiers [k] + "/Old");
			ui.bonus_New [b] = Path (club, "IAPBonus/Buy" + tiers [k] + "/New");
			ui.bonusNows [k] = Get<SpriteText> (iap, "Buy" + tiers [k] + "/New/Now");
			ui.bonusNows_club [k] = Get<SpriteText> (club, "IAPBonus/Buy" + tiers [k] + "/New/Now");
		}
		// Set last, once UIControler is on gui; BuildWorld reads it.
		guiRoot = gui;
	}

	static GameObject guiRoot;

	static void SetIds (GameObject club, string item, params int[] ids) {
		Get<Language_StyleAttach> (club, Club + item + "Item/Text").text_IDs = ids;
	}

	// --- The game world: camera, player, the building's and the pickups' templates, and Game on its root. ---
	static void BuildWorld () {
		GameObject cam = Obj ("Main Camera");
		// The tag is what marks this as the main camera.
		cam.tag = "MainCamera";
		Add<Camera> (cam);
		Add<CameraSmoothFollow> (cam);
		guiRoot.GetComponent<UIControler> ().cam = cam.GetComponent<Camera> ();

		// Main's Frame takes the collider of "Bip01" as the body it passes with OnTriggerEnter to
		// pickups and dropped objects.
		GameObject player = Root ("Player", "Bip01:X;FangNu:R;YiZu:R");
		player.tag = "Player";
		// Main measures floors from pc.startPos.y.
		player.transform.position = new Vector3 (0, 3.9f, 0);
		Add<PlayerController> (player);
		Add<newCitiePos> (Obj ("CiTiePos"));

		// Templates (InfiniteWallManager keeps the first child per wall type, every edge, the wall spike).
		GameObject walls = Root ("WallPrefabs",
			"Normal:R;DaXingXing:R;DaXingXing/VirtualRender;DaXingXing/Hand:XRH;MoTian:R;MoTian/DroppingObj;" +
			"MiGong:R;MiGong/DroppingObj;MiGong/OpenWindow/{LeftWindow,RightWindow}:R;EdgeLeft:R;EdgeRight:R;QiangMianCi:XRH;FlowerPot:XRH");
		// Each wall template sits at z = 1; WallOf also gives the non-normal ones their clips.
		WallOf (walls, "Normal", eWallType.WallType_Normal);
		WallOf (walls, "DaXingXing", eWallType.WallType_DaXingXing);
		WallOf (walls, "MoTian", eWallType.WallType_MoTianNobodyKaiChuang);
		WallOf (walls, "MiGong", eWallType.WallType_MiGongNobodyKaiChuang);
		Add<VirtualRenderController> (Path (walls, "DaXingXing/VirtualRender"));
		// A hit from the hand and a hit from the wall spike send the player different commands.
		Get<FallingObjTrigger> (walls, "DaXingXing/Hand").hitCommand = ePlayerCommand.PlayerCommand_BlowDown;
		Get<FallingObjTrigger> (walls, "QiangMianCi").hitCommand = ePlayerCommand.PlayerCommand_HandNipped;
		// The returned component's transform is the QiangMianCi object, so this also places the
		// spike template at z = 0.5.
		Add<ZhuanQiangCiController> (Path (walls, "QiangMianCi")).transform.position = new Vector3 (0, 0, 0.5f);
		Add<WallEdgeController> (Path (walls, "EdgeLeft")).edgeType = eWallEdgeType.WallEdgeType_Left;
		Add<WallEdgeController> (Path (walls, "EdgeRight")).edgeType = eWallEdgeType.WallEdgeType_Right;
		// The two edge templates sit at x = -2 and x = 2, at the same depth as the walls.
		Path (walls, "EdgeLeft").transform.position = new Vector3 (-2, 0, 1);
		Path (walls, "EdgeRight").transform.position = new Vector3 (2, 0, 1);
		// The Rigidbody is what Main's Falling uses to tell a dropped flower pot apart from a
		// thrown object.
		Add<Rigidbody> (Path (walls, "FlowerPot"));
		Add<OpenWindowControler> (Path (walls, "MiGong/OpenWindow")).droppingObjPrefab = Path (walls, "FlowerPot");

		// The things the no-body windows throw: 0-3 from MoTian, 4-6 from MiGong.
		GameObject throws = Root ("NobodyThrowObjs", "Obj{0,1,2,3,4,5,6}/Thing:XRH");
		// Each Obj has one child, Thing, so GetChild(0) is that child. NoBodyDroppingObj goes on
		// the parent, the form Main's Falling checks for, and the "Drop" clip goes on the child.
		foreach (Transform t in throws.transform) {
			Add<NoBodyDroppingObj> (t.gameObject);
			Add<Animation> (t.GetChild (0).gameObject).clip = Clip ("Drop");
		}

		// The pickups' templates, switched off: the two task pickups and the hat (InfiniteWallManager places copies).
		GameObject pickups = Root ("Pickups", "WenHao0:XR;WenHao1:XR;HatPickup:XR");
		// The task type is what Main uses to find the first task pickup (type 0) among the placed
		// copies.
		Add<WenHaoController> (Path (pickups, "WenHao0")).taskType = 0;
		Add<WenHaoController> (Path (pickups, "WenHao1")).taskType = 1;
		Path (pickups, "HatPickup").tag = "Hat";
		foreach (Transform t in pickups.transform) {
			// The collider here comes from the 'X' code, and becomes a trigger before the template
			// is switched off.
			t.collider.isTrigger = true;
			t.gameObject.SetActiveRecursively (false);
		}

		// Game goes on last, once the GUI and the world objects above exist.
		GameObject game = Obj ("Game");
		Add<InputProcessor> (game);
		Add<Game> (game);
	}

	static void WallOf (GameObject walls, string name, eWallType type) {
		GameObject g = Path (walls, name);
		g.transform.position = new Vector3 (0, 0, 1);
		Add<Wall> (g).wallType = type;
		// Normal walls get no clip. DaXingXing gets a clip but no window controller. MoTian and
		// MiGong get both, and Main's Windows polls the controller's Animation to send ThrowObj
		// and PostAnimation.
		if (type == eWallType.WallType_Normal) return;
		Add<Animation> (g).clip = Clip (name);
		if (type != eWallType.WallType_DaXingXing) Add<NoBodyKaiChuangAnimationController> (g);
	}

	/// <summary>
	/// A clip with only a name; Main's Windows watches whether the Animation holding it is playing.
	/// </summary>
	static AnimationClip Clip (string name) {
		AnimationClip c = new AnimationClip ();
		c.name = name;
		return c;
	}
}
