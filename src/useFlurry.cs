/*
 * Reports the app launch to analytics when this component awakes.
 */
using UnityEngine;

public class useFlurry : MonoBehaviour 
{
	
	void Awake () 
	{
	    internalFlurry.Flurry_Launch_App();
	}
}
