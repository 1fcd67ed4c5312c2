using UnityEngine;

public class VirtualRenderController : MonoBehaviour 
{
	private bool hasAppear; 
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!hasAppear)
		{
			// Plays the root animation once, when the object is less than 14 units above the
			// player; hasAppear stops it from replaying.
			if(transform.position.y - Game.player.transform.position.y < 14)
			{
				hasAppear			= true;
				transform.root.animation.Play();
			}
		}	
	}
}
