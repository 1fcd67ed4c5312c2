/*
 * Forwards analytics events to native code: app launch, game over, reborn, and in-app purchase
 * try, success, success without server and failure. Each wrapper returns before its native call on
 * desktop devices. Every wrapper except Flurry_Launch_App passes its arguments through unchanged,
 * while Flurry_Launch_App computes its own value. useFlurry calls Flurry_Launch_App from Awake.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
public static class internalFlurry {
	
	[DllImport ("__Internal", EntryPoint="_Flurry_Launch_App")]
	static extern void _Flurry_Launch_App(int x);
	
	[DllImport ("__Internal", EntryPoint="_Flurry_GameOver")]
	static extern void _Flurry_GameOver (int coin,float timeLength,int id,int rebornTimes,String floorNumRangeText,int floorTableID);

	[DllImport ("__Internal", EntryPoint="_Flurry_Reborn")]
	static extern void _Flurry_Reborn (int id,String floorNumRangeText,int floorTableID);

	[DllImport ("__Internal", EntryPoint="_Flurry_IAP_SucceedeNoServer")]
	static extern void _Flurry_IAP_SucceedeNoServer (String title,String content);

	[DllImport ("__Internal", EntryPoint="_Flurry_IAP_Try")]
	static extern void _Flurry_IAP_Try (String title,String content);

	[DllImport ("__Internal", EntryPoint="_Flurry_IAP_Succeeded")]
	static extern void _Flurry_IAP_Succeeded (String title,String content);

	[DllImport ("__Internal", EntryPoint="_Flurry_IAP_Fail")]
	static extern void _Flurry_IAP_Fail (String title,String content);


	
	public static void Flurry_Launch_App()
	{
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			return;
		}
		// Local time as minutes since midnight, from 0 to 1439; at 14:35 this is 14*60+35 = 875.
		Int32 minuteOfDay = System.DateTime.Now.Hour*60+System.DateTime.Now.Minute;
		_Flurry_Launch_App(minuteOfDay);
	}

	/// <summary>
	/// No checks are done on the counts or strings here; they reach native code exactly as given.
	/// </summary>
	public static void Flurry_GameOver(int coin,float timeLength,int id,int rebornTimes,String floorNumRangeText,int floorTableID)
	{
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			return;
		}
		_Flurry_GameOver (coin,timeLength,id,rebornTimes,floorNumRangeText,floorTableID);
	}

	public static void Flurry_Reborn(int id,String floorNumRangeText,int floorTableID)
	{
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			return;
		}
		_Flurry_Reborn (id,floorNumRangeText,floorTableID);
	}

	/// <summary>
	/// Every purchase event takes the same title and content pair, so the four purchase wrappers
	/// differ only in which native function they call.
	/// </summary>
	public static void Flurry_IAP_SucceedeNoServer(String par_title,String par_content)
	{
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			return;
		}
		_Flurry_IAP_SucceedeNoServer (par_title,par_content);
	}

	public static void Flurry_IAP_Try(String par_title,String par_content)
	{
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			return;
		}
		_Flurry_IAP_Try (par_title,par_content);
	}

	public static void Flurry_IAP_Succeeded(String par_title,String par_content)
	{
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			return;
		}
		_Flurry_IAP_Succeeded (par_title,par_content);
	}
	public static void Flurry_IAP_Fail(String par_title,String par_content)
	{
		if(SystemInfo.deviceType == DeviceType.Desktop)
		{
			return;
		}
		_Flurry_IAP_Fail (par_title,par_content);
	}



	
}
