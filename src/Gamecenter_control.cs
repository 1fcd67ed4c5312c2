/*
 * Sends score, coins and floor to three platform leaderboards and opens the leaderboard UI; both
 * are skipped on desktop devices.
 */
using UnityEngine;

public class Gamecenter_control : MonoBehaviour {
	static public void Report(int score,int coins,int floor)
    {
        if (SystemInfo.deviceType == DeviceType.Desktop) return;
       
        // Each leaderboard ID is ConstantData.AppString plus a numbered suffix, and each callback
        // is empty, so a failed report goes unnoticed.
        Social.ReportScore(score, ConstantData.AppString + ".leaderboard.1", delegate(bool success) {
        });

        Social.ReportScore(coins, ConstantData.AppString + ".leaderboard.2", delegate(bool success) {
        });

        Social.ReportScore(floor, ConstantData.AppString + ".leaderboard.3", delegate(bool success) {
        });
    }
    
    void LoadGameCenter()
    {
        if (SystemInfo.deviceType == DeviceType.Desktop) return;
        // The leaderboard UI only opens from the main page state.
        if (Game.gameState != eGameState.GameState_ShowMainPage) return;
        Social.ShowLeaderboardUI();
    }
}
