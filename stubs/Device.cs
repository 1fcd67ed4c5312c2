// Managed side of the iOS device stand-in (device.c, built into libdevice.so): Map points "__Internal" of
// an assembly at the library; every native call is logged as "device: _Name(args)". StoreKit answers as
// the store did, a moment later on the main loop: unpaid (Buy_Cancel) unless a test set StoreKitPays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;

public static class Device {
	public static List<string> Log = new List<string> ();
	public static bool StoreKitPays;
	public static string StoreObject = "useStoreKit"; // name of the GameObject carrying the useStoreKit component
	public static string productIdPrefix;

	[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
	delegate void Callback ([MarshalAs (UnmanagedType.LPUTF8Str)] string call);
	delegate void SetCallback (IntPtr f);
	static Callback callback = OnCall;
	static IntPtr lib;
	static HashSet<Assembly> mapped = new HashSet<Assembly> ();

	public static void Clear () { Log.Clear (); }

	public static void Map (Assembly asm) {
		if (lib == IntPtr.Zero) {
			lib = NativeLibrary.Load (Path.Combine (Path.GetDirectoryName (typeof (Device).Assembly.Location), "libdevice.so"));
			Marshal.GetDelegateForFunctionPointer<SetCallback> (NativeLibrary.GetExport (lib, "_DeviceSetCallback")) (Marshal.GetFunctionPointerForDelegate (callback));
		}
		if (mapped.Add (asm))
			NativeLibrary.SetDllImportResolver (asm, (name, a, path) => name == "__Internal" ? lib : IntPtr.Zero);
	}

	static void OnCall (string call) {
		Log.Add ("device: " + call);
		Debug.Log ("device: " + call);
		int p = call.IndexOf ('(');
		string name = call.Substring (0, p), arg = call.Substring (p + 1, call.Length - p - 2);
		if (name == "_StoreKitInstall") productIdPrefix = arg;
		if (name != "_StoreKitBuy") return;
		GameObject store = GameObject.Find (StoreObject);
		if (store == null) return;
		DeviceStoreAnswer answer = store.AddComponent<DeviceStoreAnswer> ();
		if (!StoreKitPays) answer.method = "Buy_Cancel";
		else {
			answer.method = "BuyComplete_CallBack";
			answer.arg = System.Text.Json.JsonSerializer.Serialize (new Dictionary<string, string> {
				{ "productID", productIdPrefix + "." + arg }, { "BaseKey", arg }, { "OrderId", Guid.NewGuid ().ToString ("N") } });
		}
	}
}

// The store's answer: sent once a second of game time has passed and no WWW request is still in flight.
public class DeviceStoreAnswer : MonoBehaviour {
	public string method, arg;
	float wait = 1f;
	int quietFrames;

	void Update () {
		wait -= Time.deltaTime;
		quietFrames = WWW.inFlight > 0 ? 0 : quietFrames + 1;
		if (wait > 0f || quietFrames < 2) return;
		Destroy (this);
		if (arg == null) SendMessage (method);
		else SendMessage (method, arg);
	}
}
