/*
 * Wraps functions linked into the app binary through the "__Internal" library for ads, a
 * more-games screen, sharing, a new-version notice, a rate window and other native panels. Each
 * public method skips its native call on desktop devices, so nothing native runs in the desktop
 * player. Show, ShowChartboost and ShowFlurryAd also return early on the first four iPod touch
 * generations and the first iPad. Show asks SwitchHelper whether ads are enabled and which ad type
 * to use, and ShowChartboost also checks Game.gameState.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
public static class internalAMW
{
    /******************* Interface to native code *********************/

    [DllImport ("__Internal", EntryPoint="_ShowRateWindow")]
    static extern void _ShowRateWindow ();

    /// <summary>
    /// Takes a hide flag and an ad type, both as ints.
    /// </summary>
    [DllImport ("__Internal", EntryPoint="_SetAdVisible")]
    static extern void _SetAdVisible (int hide,int adType);


    [DllImport ("__Internal", EntryPoint="_MoreGame_Show")]
    static extern void _MoreGame_Show ();

    /// <summary>
    /// useAMW.Weibo passes the last played floor count as this number.
    /// </summary>
    [DllImport ("__Internal", EntryPoint="_Weibo")]
    static extern void _Weibo (int num);

    [DllImport ("__Internal", EntryPoint="_NewVersion")]
    static extern void _NewVersion (String title,String content);

    [DllImport ("__Internal", EntryPoint="_ShowLimei")]
    static extern void _ShowLimei ();

    [DllImport ("__Internal", EntryPoint="_CheckMoneyLimei")]
    static extern void _CheckMoneyLimei ();

    [DllImport ("__Internal", EntryPoint="_ShowChartboost")]
    static extern void _ShowChartboost ();

    [DllImport ("__Internal", EntryPoint="_ShowFlurryAd")]
    static extern void _ShowFlurryAd ();
   

    //Ad
    //1
    public static void Show(int hide)
    {
        // These devices get no ad call at all, not even a hide.
        if (iPhone.generation == iPhoneGeneration.iPodTouch1Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch2Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch3Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch4Gen ||
            iPhone.generation == iPhoneGeneration.iPad1Gen) 
        {
            return;
        }
        // The out parameter overwrites this 0, and whatever SwitchHelper sets is forwarded in both
        // branches.
        int startGameAdType = 0;
        // The caller's hide value is used only when ads are enabled.
        if (SwitchHelper.GetAdvertiseEnabled(out startGameAdType))
        {
            if (SystemInfo.deviceType != DeviceType.Desktop) _SetAdVisible(hide,startGameAdType);
        }
        else
        {
            // With ads disabled the ad is hidden whatever the caller asked for.
            if (SystemInfo.deviceType != DeviceType.Desktop) _SetAdVisible(1, startGameAdType);
        }
    }


    //2
    public static void MoreGame_Show()
    {
        if (SystemInfo.deviceType != DeviceType.Desktop) _MoreGame_Show();
    }

    //3
    public static void Weibo(int num)
    {
        if (SystemInfo.deviceType != DeviceType.Desktop) _Weibo(num);
    }

    //NewVersion
    //4
    public static void NewVersion(String title,String content)
    {
        if (SystemInfo.deviceType != DeviceType.Desktop) _NewVersion(title,content);
    }

    //5
    public static void ShowRateWindow()
    {
        if (SystemInfo.deviceType != DeviceType.Desktop) _ShowRateWindow();
    }


    //6
    public static void ShowLimei()
    {
        if (SystemInfo.deviceType != DeviceType.Desktop) _ShowLimei();
    }

    //7
    public static void CheckMoneyLimei()
    {
        if (SystemInfo.deviceType != DeviceType.Desktop) _CheckMoneyLimei();
    }

    //8
    public static void ShowChartboost()
    {
        if (iPhone.generation == iPhoneGeneration.iPodTouch1Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch2Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch3Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch4Gen ||
            iPhone.generation == iPhoneGeneration.iPad1Gen) 
        {
            return;
        }
        // The ad is not shown on the club, IAP and game-over pages, and any other state lets it
        // show; the desktop check is part of the same condition.
        if (Game.gameState!= eGameState.GameState_ShowClubPage&&
            Game.gameState!= eGameState.GameState_ShowIAPPage&&
            Game.gameState!= eGameState.GameState_ShowGameOverPage&& SystemInfo.deviceType != DeviceType.Desktop) _ShowChartboost();
    }

    //9
    public static void ShowFlurryAd()
    {
        // Same device list as Show and ShowChartboost, so all three ad calls are skipped on the
        // same hardware.
        if (iPhone.generation == iPhoneGeneration.iPodTouch1Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch2Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch3Gen ||
            iPhone.generation == iPhoneGeneration.iPodTouch4Gen ||
            iPhone.generation == iPhoneGeneration.iPad1Gen) 
        {
            return;
        }
        if (SystemInfo.deviceType != DeviceType.Desktop) _ShowFlurryAd();
    }

}
