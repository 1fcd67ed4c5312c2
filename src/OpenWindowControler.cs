/*
 * Opens and closes two window halves in a loop while either half is visible and the game is in
 * Gaming state. Each cycle drops one object from the window. The halves rotate opposite ways until
 * more than 90° has accumulated. The object is then spawned, or reused, in front of the window
 * moving down at 10. A wait of just over a second ends with the open-window sound, then the halves
 * rotate back to 0 and openWindowTimeSpan seconds pass. On the pause page the object's velocity is
 * saved and gravity turned off; isRestored makes Gaming restore both once.
 */
using UnityEngine;

public class OpenWindowControler : MonoBehaviour 
{
	private Transform leftWindow;
	private Transform rightWindow;
	private float angleAccumulated;
	private float waitTimeAccumulated;
	public GameObject droppingObjPrefab;
	private GameObject droppingObj;
	/// <summary>
	/// Degrees per frame, not per second; its sign flips to reverse. At 2° opening takes 46 frames
	/// (92 &gt; 90), about 0.77 s at 60 fps.
	/// </summary>
	private float angleStep = 2;
	private bool openState = true; //窗口开关状态
	private float openWindowTimeSpan = 4; //开窗间隔时间
	private bool canOpen = true;
	private float timeAccumulated;
	private Vector3 velocity;
	private bool isWaiting;
	private bool isRestored = true;

	void Start () 
	{
		droppingObj = null;
		leftWindow = transform.FindChild("LeftWindow");
		rightWindow = transform.FindChild("RightWindow");	
	}
	
	void Update () 
	{
		// When neither half is rendered, the whole cycle freezes, including its timers and the
		// pause handling.
		if(!leftWindow.renderer.isVisible && !rightWindow.renderer.isVisible)
		{
			return;
		}
		if(Game.gameState == eGameState.GameState_Gaming)
		{
			if(!isRestored && droppingObj != null)
			{
				isRestored = true;
				droppingObj.rigidbody.useGravity = true;
				droppingObj.rigidbody.velocity = velocity;
			}
			if(canOpen)
			{
				if(isWaiting)
				{
					waitTimeAccumulated += Time.deltaTime;
					// The halves stay fully open until the wait exceeds 1 second.
					if(waitTimeAccumulated > 1)
					{
						Game.audioManager.PlayOpenWindowMusic();
						isWaiting = false;
						waitTimeAccumulated = 0f;
					}
					return;
				}
				
				//窗户宽度90单位
				leftWindow.Rotate(new Vector3(0,angleStep,0));
				rightWindow.Rotate(new Vector3(0,-angleStep,0));
				angleAccumulated += angleStep;
				if(openState && (angleAccumulated > 90))
				{
					isWaiting = true;
					openState = false;
					angleStep = -angleStep;
					if(droppingObj == null)
					{
						droppingObj = Instantiate(droppingObjPrefab) as GameObject;
						droppingObj.active = true;
						droppingObj.renderer.enabled = true;
						// Offset toward negative z by half the window's and the object's z scales
						// plus 1; with both scales at 1 this is -2.
						droppingObj.transform.position = transform.position+new Vector3(0,0,-(transform.localScale.z+droppingObj.transform.localScale.z)/2-1);
						droppingObj.rigidbody.velocity = new Vector3(0f,-10f,0);
						droppingObj.transform.rotation = Random.rotation;	
					}
					else
					{
						droppingObj.transform.rotation = Random.rotation;
						droppingObj.rigidbody.velocity = new Vector3(0f,-10f,0);
						droppingObj.transform.position = transform.position+new Vector3(0,0,-(transform.localScale.z+droppingObj.transform.localScale.z)/2-1);
						
					}
				}
				else if(!openState && angleAccumulated <= 0)
				{
					openState = true;
					angleStep = -angleStep;
					// Clearing canOpen starts the interval timer in the branch below.
					canOpen = false;
				}
			}
			else
			{
				timeAccumulated += Time.deltaTime;
				if(timeAccumulated >= openWindowTimeSpan)
				{
					timeAccumulated = 0;
					canOpen = true;
				}
			}
		}
		else if(Game.gameState == eGameState.GameState_ShowPausePage && isRestored)
		{
			if(droppingObj != null)
			{
				isRestored = false;
				droppingObj.rigidbody.useGravity = false;
				velocity = droppingObj.rigidbody.velocity;
				droppingObj.rigidbody.velocity = Vector3.zero;
			}		
		}
	}
}
