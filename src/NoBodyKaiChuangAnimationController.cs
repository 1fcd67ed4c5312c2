/*
 * Plays this object's animation once it is less than 8 units above the player. On the ThrowObj
 * animation event it hangs a thrown object under the DroppingObj child. That object comes from the
 * wall manager's queue for this wall type, or is instantiated from nobodyThrowObjs when the queue
 * is empty. PostAnimation waits animationInterval seconds, returns the object to its queue and
 * replays. ResetAnimationState rewinds, recycles and deactivates the whole object so it can appear
 * again.
 */
using UnityEngine;
using System.Collections;

public class NoBodyKaiChuangAnimationController : MonoBehaviour 
{
	public float animationSpeed = 1;
	public float animationInterval = 2;
	private bool hasAppear = false;
	private GameObject droppingObj = null;
	
	void Start()
	{
		// Applies animationSpeed to every clip state of this object's Animation.
		foreach(AnimationState animationState in animation)
		{
			animationState.speed = animationSpeed;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!hasAppear)
		{
			// hasAppear makes this trigger fire only once until ResetAnimationState clears it.
			if(transform.position.y-Game.player.transform.position.y < 8)
			{
				hasAppear = true;
				animation.Play();
			}
		}
	}
	
	IEnumerator PostAnimation()
	{
		yield return new WaitForSeconds(animationInterval);
		RecycleDroppingObj();
		animation.Play();
	}
	
	void ThrowObj()//animation event method
	{
		Wall wall = gameObject.GetComponent("Wall") as Wall;
		if(wall.wallType == eWallType.WallType_MoTianNobodyKaiChuang)
		{
			if(Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MoTianNobodyKaiChuang].Count > 0)
			{
				droppingObj = Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MoTianNobodyKaiChuang].Dequeue();
			}
			else 
			{
				// The integer Range excludes its max, so MoTian walls draw prefabs 0 to 3.
				int index = Random.Range(0,4);
				droppingObj = Instantiate(Game.infiniteWallManager.nobodyThrowObjs[index]) as GameObject;	
			}
		}
		else if(wall.wallType == eWallType.WallType_MiGongNobodyKaiChuang)
		{
			if(Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MiGongNobodyKaiChuang].Count > 0)
			{
				droppingObj = Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MiGongNobodyKaiChuang].Dequeue();
			}
			else 
			{
				// MiGong walls draw prefabs 4 to 6.
				int index = Random.Range(4,7);
				droppingObj = Instantiate(Game.infiniteWallManager.nobodyThrowObjs[index]) as GameObject;		
			}
		}
		droppingObj.SetActiveRecursively(true);
		droppingObj.transform.parent = transform.FindChild("DroppingObj");
		// Zero local position puts the object at the container's origin before it starts moving.
		droppingObj.transform.localPosition = Vector3.zero;
	}
	
	public void ResetAnimationState()
	{
		// Rewinding to time 0 and sampling applies the first pose before stopping, so a reused
		// object does not show the pose where it stopped.
		animation[animation.clip.name].time = 0f; 
		animation.Sample();
		animation.Stop();
		hasAppear = false;
		RecycleDroppingObj();
		gameObject.SetActiveRecursively(false);
	}
	
	private void RecycleDroppingObj()
	{
		if(droppingObj != null)
		{
			Transform droppingObjContainer = transform.FindChild("DroppingObj");
			// The thrown object is unparented before it goes back into its wall type's queue. Its
			// arc is reset, it is deactivated, and the field is cleared so a second call does
			// nothing.
			droppingObjContainer.DetachChildren();
			Wall wall = gameObject.GetComponent("Wall") as Wall;
			if(wall.wallType == eWallType.WallType_MoTianNobodyKaiChuang)
			{
				Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MoTianNobodyKaiChuang].Enqueue(droppingObj);
			}
			else if(wall.wallType == eWallType.WallType_MiGongNobodyKaiChuang)
			{
				Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MiGongNobodyKaiChuang].Enqueue(droppingObj);
			}	
			NoBodyDroppingObj noBodyDroppingObj = droppingObj.GetComponentInChildren<NoBodyDroppingObj>();
			if(noBodyDroppingObj != null)
			{
				noBodyDroppingObj.ResetAnimation();
			}
			droppingObj.SetActiveRecursively(false);
			droppingObj = null;
		}
	}
}
