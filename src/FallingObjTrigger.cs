using UnityEngine;

/// <summary>
/// Lives on child 0 of a thrown object (the object holding NoBodyDroppingObj; NoBodyDroppingObj finds it
/// with GetChild(0)), or on any falling object; needs a trigger collider. The first touch by the player
/// (a collider whose root is tagged "Player") hits it: the player falls (PlayerController).
/// </summary>
public class FallingObjTrigger : MonoBehaviour
{
	public ePlayerCommand hitCommand = ePlayerCommand.PlayerCommand_Hitted;
	private bool hasHit;

	void OnTriggerEnter (Collider other)
	{
		if (hasHit || other.transform.root.tag != "Player")
		{
			return;
		}
		hasHit = true;
		Game.playerController.PushImmediateCommand(hitCommand);
	}

	/// <summary>The reused object may hit again.</summary>
	public void ResetAnimation ()
	{
		hasHit = false;
	}
}
