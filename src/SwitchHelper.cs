// Ad switches of the remote config (gameData.wwwRecord) for the current language. How often an ad
// shows is counted by the callers (UIControler.ChartBoostLogic, FlurryAd_logic) with the intervals.
public class SwitchHelper
{
	static MSGSub Config
	{
		get { return Game.gameDataManager.gameData.wwwRecord; }
	}

	// 1: only when the game starts, 2: also when the player comes back to the game.
	public static bool ChartBoostIsOn(bool back2Game)
	{
		int on = Config.chartboost_Switch[(int)Game.systemLanguage];
		return on == 2 || (on == 1 && !back2Game);
	}

	public static bool FlurryIsOn()
	{
		return Config.flurry_Switch[(int)Game.systemLanguage] != 0;
	}

	public static bool GetAdvertiseEnabled(out int adType)
	{
		adType = Config.ad_Type[(int)Game.systemLanguage];
		return Config.ad_Switch[(int)Game.systemLanguage] != 0;
	}
}
