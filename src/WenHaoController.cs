/*
 * Spins a pickup about the world Y axis at 180 degrees per second. When the player touches it, the
 * pickup passes task data to the UI and then destroys itself.
 */
using UnityEngine;

public class WenHaoController : MonoBehaviour {
	
	public int taskType;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0,180.0f*Time.deltaTime,0), Space.World);
	}
	
	void OnTriggerEnter (Collider other) 
	{
        // Touches are ignored while the player is falling.
        if (Game.playerController.IsFalling) return;
        if(other.transform.root!=null&&other.transform.root.tag=="Player")
		{
            // A taskType of 0 passes true to SetTaskData, and any other value passes false.
            if (taskType == 0)
            {
                Game.uiController.SetTaskData(true);

            }
            else {
                Game.uiController.SetTaskData(false);

            }
			Destroy(gameObject);
		}
	}
}
