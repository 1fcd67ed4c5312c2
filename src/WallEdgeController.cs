using UnityEngine;

public class WallEdgeController : MonoBehaviour {
	
	public eWallEdgeType edgeType;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Once the player is 8 units or more above this edge it is returned to the pool queue
        // matching its edge type and hidden for reuse.
        if (Game.player.transform.position.y - this.transform.position.y >= 8.0f)
        {
            Game.infiniteWallManager.wallEdgeQueueMap[this.edgeType].Enqueue(this);
            gameObject.active = false;
        }
	}
}
