/*
 * Bridges in-app purchase setup and buy requests to native code.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public static class internalStoreKit
{
    /// <summary>
    /// Install stores the prefix here before passing it on.
    /// </summary>
    private static string productIdPrefix_;
    [DllImport ("__Internal")]
    private static extern void _StoreKitInstall(string productIdPrefix);
    [DllImport ("__Internal")]
    private static extern void _StoreKitBuy(string productName);
 
 
    /// <summary>
    /// Neither method here checks the device type, so both always call the native function.
    /// </summary>
    public static void Install(string productIdPrefix)
    {
        productIdPrefix_ = productIdPrefix;
        _StoreKitInstall(productIdPrefix);
    }
    
    public static void Buy(string productName)
    {
        _StoreKitBuy(productName);
	}

   
}
