// The remote config (JSON, see WWW_Communication). A _0.._4 suffix, or the index of an array, is the
// language in SystemLanguage order. The initial values are the offline default config.
public class MSG
{
	public MSGSub data;
}

public class MSGSub
{
	// new-version dialog: switch 1 shows it when the app is older than newVer_latestVer; _0 title, _1 text
	public int newVer_Switch_0, newVer_Switch_1, newVer_Switch_2, newVer_Switch_3, newVer_Switch_4;
	public float newVer_latestVer;
	public string newVer_Lan0_0 = "", newVer_Lan0_1 = "", newVer_Lan1_0 = "", newVer_Lan1_1 = "", newVer_Lan2_0 = "", newVer_Lan2_1 = "";
	public string newVer_Lan3_0 = "", newVer_Lan3_1 = "", newVer_Lan4_0 = "", newVer_Lan4_1 = "";
	public int reviewCoins_Switch_0, reviewCoins_Switch_1, reviewCoins_Switch_2, reviewCoins_Switch_3, reviewCoins_Switch_4;
	// one-time coins on the main page
	public int bonusCoins_Switch_0, bonusCoins_Switch_1, bonusCoins_Switch_2, bonusCoins_Switch_3, bonusCoins_Switch_4;
	public int bonusCoins_Num;
	// coin promotion: on per language; per pack (1..6 = Tier1,2,5,10,20,52) a switch and the coins it then gives
	public int IAPBonus_Switch_Lan0_Switch, IAPBonus_Switch_Lan1_Switch, IAPBonus_Switch_Lan2_Switch, IAPBonus_Switch_Lan3_Switch, IAPBonus_Switch_Lan4_Switch;
	public int IAPBonus_Switch_1, IAPBonus_Switch_2, IAPBonus_Switch_3, IAPBonus_Switch_4, IAPBonus_Switch_5, IAPBonus_Switch_6;
	public int IAPBonus_Num_id1, IAPBonus_Num_id2, IAPBonus_Num_id3, IAPBonus_Num_id4, IAPBonus_Num_id5, IAPBonus_Num_id6;
	// purchase check by the game server (Game.IAP_Check_On) and the seconds it may take
	public int[] IAP_Check_Switch = {1, 1, 1, 1, 1};
	public float IAP_Check_TimeLimit = 30f;
	public int moreGame_Switch_0, moreGame_Switch_1, moreGame_Switch_2, moreGame_Switch_3, moreGame_Switch_4;
	// free-coins button state (UIControler.SetFreeButtonState); Touch4 for old devices, _0 Chinese, _1 others
	public int TapjoyLimei_0, TapjoyLimei_1, TapjoyLimei_2, TapjoyLimei_3, TapjoyLimei_4;
	public int FreeButtonTouch4_Switch_0, FreeButtonTouch4_Switch_1;
	// ads (SwitchHelper): banner on/off and its type; Chartboost 0 off, 1 at launch, 2 also back in the game;
	// Flurry ad at game over on/off; the intervals count games between two ads
	public int[] ad_Switch = {1, 1, 1, 1, 1};
	public int[] ad_Type = {0, 0, 0, 0, 0};
	public int[] chartboost_Switch = {1, 1, 1, 1, 1};
	public int chartboost_Interval = 3;
	public int[] flurry_Switch = {1, 1, 1, 1, 1};
	public int flurry_Interval = 3;
	// message centre (UIControler.ShowMessageCenterWindow): title, text and link; empty shows no badge
	public string[] messageCenter_Title = {"", "", "", "", ""};
	public string[] messageCenter_Content = {"", "", "", "", ""};
	public string[] messageCenter_Link = {"", "", "", "", ""};
}
