/*
 * Forwards Facebook and Twitter share requests and a language setting to native code, skipping
 * each call on desktop devices.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class internalFT : MonoBehaviour {
	
	[DllImport ("__Internal", EntryPoint="_Facebook_Show")]
	static extern void _Facebook_Show (int num);
	
	[DllImport ("__Internal", EntryPoint="_Twitter_Show")]
	static extern void _Twitter_Show (int num);
	
	[DllImport ("__Internal", EntryPoint="_SetLanguage")]
	static extern void _SetLanguage ();
	

	
	public static void Facebook_Show()
	{
        // Both share calls send Game.gameDataManager.lastPlayFloorsNum, so the shared number is
        // whatever that field holds at the moment of the call.
        if (SystemInfo.deviceType != DeviceType.Desktop) _Facebook_Show(Game.gameDataManager.lastPlayFloorsNum);
    }
	
	public static void Twitter_Show()
	{
        if (SystemInfo.deviceType != DeviceType.Desktop) _Twitter_Show(Game.gameDataManager.lastPlayFloorsNum);
    }
	
	/// <summary>
	/// Static, so callers such as useFT reach it without an instance of this component.
	/// </summary>
	public static void SetLanguage()
	{
        if (SystemInfo.deviceType != DeviceType.Desktop) _SetLanguage();
    }
}
