using UnityEngine;

public class newCitiePos : MonoBehaviour {

	void Update () {
		if(Game.player != null){
			Vector3 playerPos = Game.player.transform.FindChild("Bip01").position;
			float tmp_z = (int)playerPos.z;
			transform.position = new Vector3(playerPos.x,playerPos.y,tmp_z);
		}
	}
}
