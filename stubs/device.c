/* Stand-in for the iOS device side of the game's native bridges (internalAMW, internalFlurry, internalFT,
   internalStoreKit): every imported _Name formats its arguments as "_Name(args)" and hands that string to
   the one managed callback registered with _DeviceSetCallback (Device.cs). */
#include <stdio.h>

typedef void (*device_cb)(const char *);
static device_cb cb;
static char buf[8192];

void _DeviceSetCallback(device_cb f) { cb = f; }

#define S(x) ((x) ? (x) : "")
#define SEND(...) do { snprintf(buf, sizeof buf, __VA_ARGS__); if (cb) cb(buf); } while (0)

/* internalAMW */
void _ShowRateWindow(void) { SEND("_ShowRateWindow()"); }
void _SetAdVisible(int hide, int adType) { SEND("_SetAdVisible(%d,%d)", hide, adType); }
void _MoreGame_Show(void) { SEND("_MoreGame_Show()"); }
void _Weibo(int num) { SEND("_Weibo(%d)", num); }
void _NewVersion(const char *title, const char *content) { SEND("_NewVersion(%s,%s)", S(title), S(content)); }
void _ShowLimei(void) { SEND("_ShowLimei()"); }
void _CheckMoneyLimei(void) { SEND("_CheckMoneyLimei()"); }
void _ShowChartboost(void) { SEND("_ShowChartboost()"); }
void _ShowFlurryAd(void) { SEND("_ShowFlurryAd()"); }

/* internalFlurry */
void _Flurry_Launch_App(int x) { SEND("_Flurry_Launch_App(%d)", x); }
void _Flurry_GameOver(int coin, float timeLength, int id, int rebornTimes, const char *floorNumRangeText, int floorTableID)
{ SEND("_Flurry_GameOver(%d,%g,%d,%d,%s,%d)", coin, timeLength, id, rebornTimes, S(floorNumRangeText), floorTableID); }
void _Flurry_Reborn(int id, const char *floorNumRangeText, int floorTableID)
{ SEND("_Flurry_Reborn(%d,%s,%d)", id, S(floorNumRangeText), floorTableID); }
void _Flurry_IAP_SucceedeNoServer(const char *t, const char *c) { SEND("_Flurry_IAP_SucceedeNoServer(%s,%s)", S(t), S(c)); }
void _Flurry_IAP_Try(const char *t, const char *c) { SEND("_Flurry_IAP_Try(%s,%s)", S(t), S(c)); }
void _Flurry_IAP_Succeeded(const char *t, const char *c) { SEND("_Flurry_IAP_Succeeded(%s,%s)", S(t), S(c)); }
void _Flurry_IAP_Fail(const char *t, const char *c) { SEND("_Flurry_IAP_Fail(%s,%s)", S(t), S(c)); }

/* internalFT */
void _Facebook_Show(int num) { SEND("_Facebook_Show(%d)", num); }
void _Twitter_Show(int num) { SEND("_Twitter_Show(%d)", num); }
void _SetLanguage(void) { SEND("_SetLanguage()"); }

/* internalStoreKit */
void _StoreKitInstall(const char *productIdPrefix) { SEND("_StoreKitInstall(%s)", S(productIdPrefix)); }
void _StoreKitBuy(const char *productName) { SEND("_StoreKitBuy(%s)", S(productName)); }
