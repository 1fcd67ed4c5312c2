/*
 * Swings the object on a quarter arc, lowering it 1.4 and moving it 2 toward negative z over half
 * a second, then drops it 5 units per second. ResetAnimation restores the angle, so the next frame
 * snaps back to the arc start.
 */
using UnityEngine;

public class NoBodyDroppingObj : MonoBehaviour 
{
	
	private Vector3 originPos;
	private Animation childAnimation;
	private float angle = Mathf.PI/2;
	
	
	void Start () 
	{
		childAnimation = transform.GetChild(0).animation;
		originPos = transform.localPosition;
		originPos.y -= 1.4f;
	}
	
	void Update () 
	{
		if(angle > 0)
		{
			transform.localPosition = originPos+new Vector3(0,1.4f*Mathf.Sin(angle),-2*Mathf.Cos(angle));
			if(angle > 0)
			{
				angle -= Mathf.PI*Time.deltaTime;
			}
		}
		else
		{
			transform.Translate(0,-5*Time.deltaTime,0);
		}
	}
	
	public void ResetAnimation()
	{
		FallingObjTrigger trigger = transform.GetChild(0).GetComponent<FallingObjTrigger>();
		if(trigger != null)
		{
			trigger.ResetAnimation();
		}
		angle = Mathf.PI/2;
	}
}
