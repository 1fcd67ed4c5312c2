/*
 * Resumes the loading bar from the value LoadGameLevel saved in PlayerPrefs and adds 0.5 per
 * second. At full it destroys itself and shows the main page.
 */
using UnityEngine;

public class Load2 : MonoBehaviour 
{
	public UIProgressBar bar;
	void Awake()
	{
		bar.Value = PlayerPrefs.GetFloat("LoadingbarProgress");
	}
	// Update is called once per frame
	void Update () 
	{
		bar.Value += Time.deltaTime*0.5f;
		if(bar.Value >= 1.0f)
		{
			Destroy(this.gameObject);
			Game.uiController.ShowMainPage();
		}
	}
}
