/*
 * Opens the store listing for ConstantData.AppID when YES is called; other methods are empty.
 */
using UnityEngine;

public class _newVersion : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void YES()
	{
		Application.OpenURL("http://itunes.apple.com/app/id"+ConstantData.AppID);
	}
	void NO()
	{
	}
}
