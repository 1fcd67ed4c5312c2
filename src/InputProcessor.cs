/*
 * Turns each frame's swipe or held key into a command on Game.playerController. Input is read only
 * while the game state is gaming or invincible, the player is not flying or landing, and the
 * command at the head of the queue is not BlowDown, HandNipped, Hitted or Fly. Swipes are
 * classified by the direction of the drag vector, and keys A, D and W map to left, right and up.
 * In StopMoving or RopeReborn state commands go through PushImmediateCommand, otherwise through
 * PushCommand. Upward input becomes ClimbUp when pushed immediately but JumpUp when queued. The
 * controller's shared commandAdded flag pairs touch begin with end, and stops a held key from
 * pushing repeatedly.
 */
using UnityEngine;

public class InputProcessor : MonoBehaviour 
{
	/// <summary>
	/// Where the tracked touch began; it is subtracted from the end position to get the swipe
	/// vector.
	/// </summary>
	private Vector2 touchBeginPoint = Vector2.zero;

	void Start ()
	{
		// Update polls input once per rendered frame, so this 60 fps cap also caps how often input
		// is sampled.
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//游戏暂停或者游戏结束不进行操作
		if(!((Game.gameState == eGameState.GameState_Gaming) || (Game.gameState == eGameState.GameState_Invincible)))
		{
			return;
		}
		
		//如果命令队列中第一个命令马上是会导致状态发生转换的命令,则不进行操作
		if(Game.playerController.commandQueue.Count > 0)
		{
			if((Game.playerController.commandQueue.Peek() == ePlayerCommand.PlayerCommand_BlowDown) || (Game.playerController.commandQueue.Peek() == ePlayerCommand.PlayerCommand_HandNipped) || (Game.playerController.commandQueue.Peek() == ePlayerCommand.PlayerCommand_Hitted) || (Game.playerController.commandQueue.Peek() == ePlayerCommand.PlayerCommand_Fly))
			{
				return;
			}
		}
		
		// These checks return before any input is read, so a swipe that ends during flight or
		// landing is lost, not delayed.
		if((Game.playerController.currentPlayerState == ePlayerState.PlayerState_Flying) || (Game.playerController.currentPlayerState == ePlayerState.PlayerState_Landing))
		{
			return;
		}

		if(!Game.useKeyBoard) //使用tap操作
		{
			if(Input.touchCount <= 0) //如果没有点击则不检查用户操作
			{
				return;
			}
			// Only the first touch is read, so extra fingers are ignored.
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began) //一次点击事件开始
			{
				// The flag records that a start was seen, so an Ended phase without a matching
				// Began is ignored.
				Game.playerController.commandAdded = true;
				touchBeginPoint = touch.position;                  	
			}
			else if(touch.phase == TouchPhase.Ended && Game.playerController.commandAdded) //一次点击事件结束
			{
				Game.playerController.commandAdded = false;
				// Drags shorter than 12 screen units are dropped; for example, (100,100) to
				// (105,108) has length about 9.4.
				if((touch.position - touchBeginPoint).magnitude < 12) //如果点击前后位置变化没有超过一定距离则判定无效点击
				{
					return;
				}
				Vector2 normalizeTouchVector = touch.position - touchBeginPoint;
				normalizeTouchVector.Normalize();
				// The vector is classed by its unit y: from about -0.866 (60° below horizontal) to
				// 0.707 (45° above) counts as horizontal. A drag of (10,-10) has y ≈ -0.707, so it
				// is a right move. A steeper downward drag matches no branch and gives no command.
				if(normalizeTouchVector.y >= - Mathf.Sqrt(3)/2 && normalizeTouchVector.y <= Mathf.Sqrt(2)/2) //水平附近的方向
				{
					if(normalizeTouchVector.x >= 0)  //向右的方向
					{
						if((Game.playerController.currentPlayerState == ePlayerState.PlayerState_StopMoving) || (Game.playerController.currentPlayerState == ePlayerState.PlayerState_RopeReborn))
						{
							Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbRight);
						}
						else
						{
							Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbRight);
						}
					}
					else //向左的方向
					{
						if((Game.playerController.currentPlayerState == ePlayerState.PlayerState_StopMoving) || (Game.playerController.currentPlayerState == ePlayerState.PlayerState_RopeReborn))
						{
							Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbLeft);
						}
						else
						{
							Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbLeft);
						}
					}
				}
				else if(normalizeTouchVector.y > Mathf.Sqrt(2)/2) //向上的方向
				{
					if((Game.playerController.currentPlayerState == ePlayerState.PlayerState_StopMoving) || (Game.playerController.currentPlayerState == ePlayerState.PlayerState_RopeReborn))
					{
						Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbUp);
					}
					else
					{
						Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_JumpUp);
					}
				}
			}
		}
		else //使用keyboard操作
		{
			// Releasing every key clears the flag, so each press sends exactly one command however
			// long it is held.
			if(!Input.anyKey)  //用户手指离开键盘
			{
				Game.playerController.commandAdded = false;
			}
			// Keys are checked in the order A, D, W, so when several are held only the first match
			// acts.
			if(Input.GetKey(KeyCode.A)) //向左
			{
				if(!Game.playerController.commandAdded)
				{
					// Unlike the touch path, which appends, a key press discards pending commands
					// so the new one replaces them.
					Game.playerController.commandQueue.Clear(); 
					if((Game.playerController.currentPlayerState == ePlayerState.PlayerState_StopMoving) || (Game.playerController.currentPlayerState == ePlayerState.PlayerState_RopeReborn))
					{
						Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbLeft); 
					}
					else
					{
						Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbLeft); 
					}
					Game.playerController.commandAdded = true;
				}
			}
			else if(Input.GetKey(KeyCode.D)) //向右
			{
				if(!Game.playerController.commandAdded)
				{
					Game.playerController.commandQueue.Clear(); 
					if((Game.playerController.currentPlayerState == ePlayerState.PlayerState_StopMoving) || (Game.playerController.currentPlayerState == ePlayerState.PlayerState_RopeReborn))
					{
						Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbRight);
					}
					else
					{
						Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbRight); 
					}
					Game.playerController.commandAdded = true;
				}
			}
			else if(Input.GetKey(KeyCode.W)) //向上
			{
				if(!Game.playerController.commandAdded)
				{
					Game.playerController.commandQueue.Clear(); 
					if((Game.playerController.currentPlayerState == ePlayerState.PlayerState_StopMoving) || (Game.playerController.currentPlayerState == ePlayerState.PlayerState_RopeReborn))
					{
						Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbUp); 
					}
					else
					{
						Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_JumpUp); 
					}
					Game.playerController.commandAdded = true;
				}
			}
		}

	}
}
