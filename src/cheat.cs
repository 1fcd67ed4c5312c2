using UnityEngine;

public class cheat : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		// Each press adds 10000 coins and turns the tutorial off. The save makes the grant
		// persist.
		if(GUI.Button(new Rect(50,Screen.height-300,100,60),"Cheat")){
			Game.gameDataManager.gameData.scatteredData.currentTotalCoins += 10000;
			Game.gameDataManager.gameData.settingsData.showTutorial = false;
			Game.uiController.UpdateShopTotalCoinsNum();
			Game.gameDataManager.Save();
		}
	}
}
