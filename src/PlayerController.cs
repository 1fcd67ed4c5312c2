using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on the player GameObject (Game.player: the root object tagged "Player", with the child "Bip01"
/// that newCitiePos follows). Looks nothing up; uses Game.gameState, Game.gameDataManager,
/// Game.infiniteWallManager, Game.daoJuManager, Game.audioManager and Game.uiController.
/// One floor is floorHeight units of height above startPos (the player's position when it wakes).
/// A move runs for its frontCancelTimeSeg, then the next queued command may start; with none queued the
/// player stops after backCancelTimeSeg more.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public Queue<ePlayerCommand> commandQueue = new Queue<ePlayerCommand>();
	public bool commandAdded;
	public ePlayerState currentPlayerState = ePlayerState.PlayerState_StopMoving;
	public bool isPausePretecting;
	public WallSection wallSectionBelong;
	public Vector3 startPos;
	public int floor;
	public float floorHeight = TaskData.floorHeight;
	public float maxX = 1f;				// the climbable columns span x = -maxX .. maxX
	public float fallSpeed = 5f;
	public float fallTime = 1.5f;
	public float invincibleTime = 3f;
	public float pausePretectTime = 1f;
	public float flySpeed = 12f;
	public float landTime = 0.5f;
	// ClimbLeft, ClimbRight, ClimbUp, JumpUp
	public AnimationBaseData[] animationData = {
		new AnimationBaseData(0, "ClimbLeft", 0.25f, 0.1f, -1f, 1f),
		new AnimationBaseData(1, "ClimbRight", 0.25f, 0.1f, 1f, 1f),
		new AnimationBaseData(2, "ClimbUp", 0.25f, 0.1f, 0f, 1f),
		new AnimationBaseData(3, "JumpUp", 0.4f, 0.1f, 0f, 2f)
	};
	private bool falling;
	private AnimationBaseData move;
	private Vector3 moveFrom, moveTo, hitPos;
	private float stateTime, invincibleLeft, pretectedTime, flyTargetY;

	public bool IsFalling { get { return falling; } }

	bool Climbing
	{
		get
		{
			return currentPlayerState == ePlayerState.PlayerState_ClimbLeft || currentPlayerState == ePlayerState.PlayerState_ClimbRight
				|| currentPlayerState == ePlayerState.PlayerState_ClimbUp || currentPlayerState == ePlayerState.PlayerState_JumpUp;
		}
	}

	void Awake ()
	{
		startPos = transform.position;
	}

	public void PushCommand (ePlayerCommand command)
	{
		if (!falling) commandQueue.Enqueue(command);
	}

	public void PushImmediateCommand (ePlayerCommand command)
	{
		if (!falling) RunCommand(command);
	}

	public void ClearCommandQueue ()
	{
		commandQueue.Clear();
	}

	/// <summary>Queues the fly command; the floors come from InfiniteWallManager.SetSafeLandFloorCount.</summary>
	public void InitializeFlyState ()
	{
		commandQueue.Clear();
		commandQueue.Enqueue(ePlayerCommand.PlayerCommand_Fly);
	}

	void RunCommand (ePlayerCommand command)
	{
		switch (command)
		{
		case ePlayerCommand.PlayerCommand_ClimbLeft: StartMove(animationData[0], ePlayerState.PlayerState_ClimbLeft); break;
		case ePlayerCommand.PlayerCommand_ClimbRight: StartMove(animationData[1], ePlayerState.PlayerState_ClimbRight); break;
		case ePlayerCommand.PlayerCommand_ClimbUp: StartMove(animationData[2], ePlayerState.PlayerState_ClimbUp); break;
		case ePlayerCommand.PlayerCommand_JumpUp: StartMove(animationData[3], ePlayerState.PlayerState_JumpUp); break;
		case ePlayerCommand.PlayerCommand_Fly:
			flyTargetY = startPos.y + (floor + Game.infiniteWallManager.safeLandFloorCount) * floorHeight;
			currentPlayerState = ePlayerState.PlayerState_Flying;
			stateTime = 0;
			Game.audioManager.PlayFlyMusic();
			break;
		default: Hit(); break;		// Hitted, BlowDown, HandNipped
		}
	}

	void StartMove (AnimationBaseData data, ePlayerState state)
	{
		move = data;
		moveFrom = transform.position;
		float x = Math.Max(-maxX, Math.Min(maxX, moveFrom.x + data.horizontalMoveDis));
		moveTo = new Vector3(x, moveFrom.y + data.verticalMoveDis, moveFrom.z);
		stateTime = 0;
		currentPlayerState = state;
	}

	/// <summary>A hit during play makes the player fall, unless protected, flying or wearing the hat.</summary>
	void Hit ()
	{
		if (Game.gameState != eGameState.GameState_Gaming || isPausePretecting
			|| currentPlayerState == ePlayerState.PlayerState_Flying || currentPlayerState == ePlayerState.PlayerState_Landing)
		{
			return;
		}
		if (Game.daoJuManager.GetHatController.getHat)
		{
			Game.daoJuManager.GetHatController.collideCount++;
			return;
		}
		falling = true;
		hitPos = transform.position;
		stateTime = 0;
		commandQueue.Clear();
		currentPlayerState = ePlayerState.PlayerState_Falling;
	}

	/// <summary>Revive: back to where the hit happened, invincible for invincibleTime.</summary>
	public void Rope_Reborn ()
	{
		falling = false;
		transform.position = hitPos;
		commandQueue.Clear();
		currentPlayerState = ePlayerState.PlayerState_RopeReborn;
		invincibleLeft = invincibleTime;
		Game.gameState = eGameState.GameState_Invincible;
	}

	/// <summary>New run: back to the start, this run's floors and play time at 0.</summary>
	public void Rope_Reset ()
	{
		falling = false;
		transform.position = startPos;
		commandQueue.Clear();
		commandAdded = false;
		isPausePretecting = false;
		currentPlayerState = ePlayerState.PlayerState_StopMoving;
		floor = 0;
		wallSectionBelong = null;
		Game.gameDataManager.lastPlayFloorsNum = 0;
		Game.gameDataManager.lastPlayTime = 0;
		Game.audioManager.StopFlyMusic();
	}

	/// <summary>A trigger tagged "Hat" that touches the player puts the hat on.</summary>
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Hat" && !falling)
		{
			Game.daoJuManager.PutOnHat();
			other.gameObject.active = false;
		}
	}

	void Update ()
	{
		if (Game.gameState != eGameState.GameState_Gaming && Game.gameState != eGameState.GameState_Invincible)
		{
			return;
		}
		float dt = Time.deltaTime;
		stateTime += dt;
		Vector3 p = transform.position;
		if (falling)
		{
			transform.position = new Vector3(p.x, p.y - fallSpeed * dt, p.z);
			if (stateTime >= fallTime)
			{
				Game.uiController.RebornOrGameOver();
			}
			return;
		}
		Game.gameDataManager.lastPlayTime += dt;
		if (Game.gameState == eGameState.GameState_Invincible && (invincibleLeft -= dt) <= 0)
		{
			Game.gameState = eGameState.GameState_Gaming;
		}
		if (isPausePretecting && (pretectedTime += dt) >= pausePretectTime)
		{
			isPausePretecting = false;
			pretectedTime = 0;
		}
		if (currentPlayerState == ePlayerState.PlayerState_Flying)
		{
			float y = p.y + flySpeed * dt;
			if (y >= flyTargetY)
			{
				y = flyTargetY;
				currentPlayerState = ePlayerState.PlayerState_Landing;
				stateTime = 0;
			}
			transform.position = new Vector3(p.x, y, p.z);
		}
		else if (currentPlayerState == ePlayerState.PlayerState_Landing && stateTime >= landTime)
		{
			currentPlayerState = ePlayerState.PlayerState_StopMoving;
			Game.audioManager.StopFlyMusic();
		}
		else if (Climbing)
		{
			float t = Math.Min(1f, stateTime / move.frontCancelTimeSeg);
			transform.position = new Vector3(moveFrom.x + (moveTo.x - moveFrom.x) * t, moveFrom.y + (moveTo.y - moveFrom.y) * t, moveFrom.z);
			if (commandQueue.Count == 0 && stateTime >= move.frontCancelTimeSeg + move.backCancelTimeSeg)
			{
				currentPlayerState = ePlayerState.PlayerState_StopMoving;
			}
		}
		if (commandQueue.Count > 0 && (currentPlayerState == ePlayerState.PlayerState_StopMoving
			|| currentPlayerState == ePlayerState.PlayerState_RopeReborn
			|| (Climbing && stateTime >= move.frontCancelTimeSeg)))
		{
			RunCommand(commandQueue.Dequeue());
		}
		// Floors count from the start height; the run keeps its highest floor.
		floor = (int)((transform.position.y - startPos.y) / floorHeight + 0.01f);
		if (floor > Game.gameDataManager.lastPlayFloorsNum)
		{
			Game.gameDataManager.lastPlayFloorsNum = floor;
		}
		wallSectionBelong = Game.infiniteWallManager.SectionOf(floor);
	}
}
