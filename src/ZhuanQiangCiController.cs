using UnityEngine;

public class ZhuanQiangCiController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Once the player is 7 units or more above this piece it is hidden and queued for reuse.
        if (Game.player.transform.position.y - this.transform.position.y >= 7.0f)
        {
            gameObject.active = false;
            Game.infiniteWallManager.qiangMianCiQueue.Enqueue(gameObject);
        }
	}
}
