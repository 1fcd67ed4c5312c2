/*
 * Plain holder for hat fields and timer values, which the constructor clears through Reset.
 */
using UnityEngine;

public class HatController {

	public bool getHat;
	public GameObject hat;
	public float keepTime;
	public float flashTime;
	public float accumulatedTime;
	public float flashStepTime;
	public Transform renderEntity;
	public int collideCount;
	
	public HatController () {
		this.Reset ();
	}
	
	/// <summary>
	/// Clears only the running values; hat, keepTime, flashTime and renderEntity keep whatever was
	/// assigned.
	/// </summary>
	public void Reset () {
		this.getHat = false;
		this.accumulatedTime = 0f;
		this.flashStepTime = 0f;
		this.collideCount = 0;
	}
}
