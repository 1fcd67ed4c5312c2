/*
 * Follows the player's Bip01 child each frame, with z truncated toward zero (3.7 becomes 3).
 */
using UnityEngine;

public class newCitiePos : MonoBehaviour {

	void Update () {
		if(Game.player != null){
			Vector3 playerPos = Game.player.transform.FindChild("Bip01").position;
			transform.position = new Vector3(playerPos.x,playerPos.y,(int)playerPos.z);
		}
	}
}
