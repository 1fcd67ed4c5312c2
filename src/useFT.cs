using UnityEngine;

/// <summary>
/// Forwards private messages to the static share bridge.
/// </summary>
public class useFT : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Facebook_Show()
	{
		internalFT.Facebook_Show();
	}
	
	void Twitter_Show()
	{
		internalFT.Twitter_Show();
	}
}
