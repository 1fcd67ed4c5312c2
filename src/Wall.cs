/*
 * Returns a wall to its manager's per-type queue once the player is 8 or more units above it.
 * DaXingXing walls are moved far away, and other walls get ResetAnimationState and are deactivated
 * recursively. Deactivation stops Update, so the wall is enqueued only once.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Wall : MonoBehaviour 
{
	public eWallType wallType;
	public WallSection parentSection;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Game.player != null)
		{
			if(Game.player.transform.position.y - transform.position.y >= 8)
			{
				SetDefaultState();
			}
		}
	}
	
	public void SetDefaultState()
	{
		Game.infiniteWallManager.wallQueueMap[wallType].Enqueue(this);
		if(wallType == eWallType.WallType_DaXingXing)
		{
            transform.position   = new Vector3(0, 1000000, -100);
		}
		else
		{
			SendMessage("ResetAnimationState", SendMessageOptions.DontRequireReceiver);
			gameObject.SetActiveRecursively(false);
		}
		gameObject.active					= false;
	
	}
}
