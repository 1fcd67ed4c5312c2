/*
 * Sets up the Tapjoy plugin on Start, after an internalAMW check, and then acts as the plugin's
 * callback receiver. The plugin is given this GameObject's name and reports results by calling the
 * public one-string methods below by name, so those names and signatures must stay as they are.
 * Most callbacks only log. The tap-point callbacks also rewrite tapPointsLabel, and the currency
 * handlers turn a string amount into game money.
 */
using UnityEngine;

public class TapjoyControl : MonoBehaviour {
	
	string tapPointsLabel = string.Empty;
	
	void Start () {
		internalAMW.CheckMoneyLimei();
		TapjoyInit();
	}
	
	void TapjoyInit(){
		TapjoyPlugin.SetCallbackHandler("TapjoyControl");
		TapjoyPlugin.RequestTapjoyConnect(ConstantData.TapjoyID, ConstantData.TapjoyKey);
		TapjoyPlugin.SetTransitionEffect(10);
		TapjoyPlugin.SetUserDefinedColorWithIntValue(0x808080);
		TapjoyPlugin.GetTapPoints();
		TapjoyPlugin.InitVirtualGoods();
		// The balance request above answers later through TapPointsLoaded or TapPointsLoadedError,
		// which replace this placeholder text.
		ResetTapPointsLabel();
	}
	
	public void ResetTapPointsLabel()
	{
		tapPointsLabel="Updating Tap Points...";
	}
	public void	TapjoyConnectSuccess(string message){
		print(message);
	}
	public void	TapjoyConnectFail(string message){
		print(message);
	}
	public void	TapPointsLoaded(string message){
		print(message);
		tapPointsLabel=string.Format("Tap Points:{0}",TapjoyPlugin.QueryTapPoints());
	}
	
	public void	TapPointsLoadedError(string message){
		print(message);
		tapPointsLabel="Tap Points Load Error";
	}
	
	public void	TapPointsSpent(string message){
		print(message);
		tapPointsLabel=string.Format("Tap Points:{0}",TapjoyPlugin.QueryTapPoints());
	}
	
	public void	TapPointsSpendError(string message){
		print(message);
		// Spend and award failures reuse the load-error text, so the label does not tell the three
		// apart.
		tapPointsLabel="Tap Points Load Error";
	}
	
	public void	TapPointsAwarded(string message){
		print(message);
		tapPointsLabel=string.Format("Tap Points:{0}",TapjoyPlugin.QueryTapPoints());
	}
	public void	TapPointsAwardError(string message){
		print(message);
		tapPointsLabel="Tap Points Load Error";
	}
	public void FeaturedAppLoaded(string message){
		print(message);
		TapjoyPlugin.ShowFeaturedAppFullScreenAd();
	}
	public void VideoAdBegan(string message){
		print(message);
	}
	public void VideoAdClosed(string message){
		print(message);
	}
	
	public void VirtualGoodsLoaded(string message){
		print(message);
		
 		System.Collections.ArrayList virtualGoods = TapjoyPlugin.GetPurchasedVirtualGoodsArray();
		
		foreach(TapjoyVirtualGood vgItem in virtualGoods){
			print(string.Format("vgItem name:{0}\n type:{1}\n price:{2}\n ID:{3}\n description:{4}\n currency:{5}\n thumbPath:{6}\n imagePath:{7}\n dataPath:{8}\n",vgItem.name,vgItem.type,vgItem.price,vgItem.storeItemID,vgItem.description,vgItem.currencyName,vgItem.thumbURL,vgItem.imageURL,vgItem.dataURL));
			foreach(TapjoyVirtualGoodAttribute vgAttributeitem in vgItem.attributes){
				print(string.Format("vgItem attribute type:{0} value:{1}",vgAttributeitem.type,vgAttributeitem.value));
			}
		}
		
	}
	public void VirtualGoodPurchaseComplete(string message){
		print(message);
	}
	public void CurrencyEarned(string message){
		print(message);
		TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
	}
	
	public void AddMoney(string amount){
		print("Tapjoy earn money");
		// Convert.ToInt32 throws on non-numeric text and yields 0 for null. With "250", 250 coins
		// are added and then 250 tap points are spent, which moves the balance into game money.
		int totalAdd =  System.Convert.ToInt32(amount);
		Game.gameDataManager.AddMoney(totalAdd);
		TapjoyPlugin.SpendTapPoints(totalAdd);
	}

	public void AddMoney_Limei(string amount){
			print("Limei earn money");
			int totalAdd =  System.Convert.ToInt32(amount);
			// Unlike AddMoney, no tap points are spent here.
			Game.gameDataManager.AddMoney(totalAdd);
	}
}
