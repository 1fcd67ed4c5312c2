/*
 * Drives the loading screen. Awake loads settings through ConstantData.LoadSettings(this),
 * rescales the page for the screen aspect and zeroes the bar. Start begins loading the
 * CrazyClimber scene asynchronously. Each Update first saves the bar's value under
 * "LoadingbarProgress" in PlayerPrefs, then copies the load progress into the bar, so the saved
 * value always lags one frame. The private Load* methods each store one configuration text value
 * in a ConstantData static field.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class LoadGameLevel : MonoBehaviour {
		
	//和屏幕尺寸适应的变量
	private float ScaleRate;
	/// <summary>
	/// Position ratios set by ScreenAdjustment: X is actual width over the 2:3 reference width, and
	/// Y stays 1.
	/// </summary>
	private float screen_X_Ratio;
	private float screen_Y_Ratio;
	private float screen_X_Ratio_Pos;
	private float screen_Y_Ratio_Pos;
	private float posX;
	private float posY;
	/// <summary>
	/// Set to the inverse of the X ratio in the near-match band, so objects scaled by it cancel the
	/// page's horizontal stretch.
	/// </summary>
	private float SpecialScaleForAvartar=1;
	//End
	
	public UIProgressBar progressBar;
	private float bar_Speed=0.5f;
	void Awake()
	{
		ConstantData.LoadSettings(this);
		ScreenAdjustment();
		
		progressBar.Value = 0;
		
	}
	
	bool loaded;
	AsyncOperation async;
	IEnumerator Start() 
	{
		//Application.LoadLevelAsync简单通俗描绘过程：a. 开始加载CrazyClimber场景   b.场景加载完毕后调用Awake方法 c.场景加载完毕后调用Start方法
		async = Application.LoadLevelAsync("CrazyClimber");
		yield return async;
	}
	
	void Update()
	{
		PlayerPrefs.SetFloat("LoadingbarProgress",progressBar.Value);
		// The value saved above is the previous frame's progress, because it is written before
		// this assignment.
		progressBar.Value = async.progress;
	}
	
	void ScreenAdjustment()
	{
		
		float height = Screen.height;//800
		float width= Screen.width;
		
		// Reference width for a 640:960 portrait layout at the real height; for example, height
		// 800 gives about 533.3.
		float screenWidth=height * 640f / 960f;
				
		if(width==screenWidth)
		{//480 800
			screen_X_Ratio_Pos=1;
			screen_Y_Ratio_Pos=1;
			ScaleRate = 1;
		}
		else if(width/screenWidth>0.85f&&width/screenWidth<1.15f)
		{//480 854
			screen_X_Ratio_Pos=width/screenWidth;
			screen_Y_Ratio_Pos=1;
			ScaleRate = 1;
			SpecialScaleForAvartar = 1/screen_X_Ratio_Pos;
			//铺满canvase用的
			GameObject page = GameObject.Find("LoadingPage");
			page.transform.localScale = new Vector3(page.transform.localScale.x*(width/screenWidth),page.transform.localScale.y,page.transform.localScale.z);
			
			//原有按钮,收缩比列是X:Y/1.1875 
			foreach(GameObject tempbutton in GameObject.FindGameObjectsWithTag("FixedXYRate"))
			{
				UIButton button = tempbutton.GetComponent<UIButton>();
				if(button!=null)
				{
					button.width = button.width/((width/screenWidth));
				}
				else
				{
					tempbutton.transform.localScale = new Vector3(tempbutton.transform.localScale.x/(width/screenWidth),tempbutton.transform.localScale.y,tempbutton.transform.localScale.z);
				}
				
			}
			//文本
			foreach(SpriteText text in GameObject.FindObjectsOfType(typeof(SpriteText)))
			{
				if(text.gameObject.tag != "FixedXYRate"&&text.gameObject.tag != "Pos4NoMove")
				{
					text.transform.localScale = new Vector3(text.transform.localScale.x/(width/screenWidth),text.transform.localScale.y,text.transform.localScale.z);
				}
			}
			
			
		}
		else if(width/screenWidth>=1.15f)
		{
			screen_X_Ratio_Pos=width/screenWidth;
			screen_Y_Ratio_Pos=1;
			foreach(GameObject fullfillthescreen in GameObject.FindGameObjectsWithTag("FullfillObj"))
			{
				fullfillthescreen.transform.localScale = new Vector3(fullfillthescreen.transform.localScale.x*(width/screenWidth),fullfillthescreen.transform.localScale.y,fullfillthescreen.transform.localScale.z);
			}
			
			ScaleRate = 1;
		}
		else if(width/screenWidth<=0.85f)
		{
			ScaleRate = width/screenWidth;
			GameObject page = GameObject.Find("LoadingPage");
			page.transform.localScale = new Vector3(page.transform.localScale.x*ScaleRate,page.transform.localScale.y*ScaleRate,page.transform.localScale.z);
			foreach(GameObject tempPageEle in GameObject.FindGameObjectsWithTag("FullfillObj"))
			{
				tempPageEle.transform.localScale = new Vector3(tempPageEle.transform.localScale.x,tempPageEle.transform.localScale.y/ScaleRate,tempPageEle.transform.localScale.z);
			}
		}
		else
		{
			screen_X_Ratio_Pos=1;
			screen_Y_Ratio_Pos=1;
			ScaleRate = 1;
		}
	}
	
	//以下是读取配置数据，每次编译这些值都要设才置正确的数据
	private void LoadAppID(string txt)
	{
		ConstantData.AppID = txt;
	}
	
	private void LoadAppVersion(string txt)
	{
		// Invariant culture makes "." the decimal separator on every device locale. Malformed text
		// throws, and the value is narrowed to float.
		double vnumber = Convert.ToDouble(txt, CultureInfo.InvariantCulture);
		ConstantData.AppVersion = (float)vnumber;
	}
	
	private void LoadAppString(string txt)
	{
		ConstantData.AppString = txt;
	}
	
	private void LoadTapjoyID(string txt)
	{
		ConstantData.TapjoyID = txt;
	}
	
	private void LoadTapjoyKey(string txt)
	{
		ConstantData.TapjoyKey = txt;
	}
	
	private void LoadTier1_ID(string txt)
	{
		ConstantData.Tier1_ID = txt;
	}
	
	private void LoadFlurryAdKey(string txt)
	{
		ConstantData.FlurryAd_Key = txt;
	}
	
	private void LoadIsTest(string txt)
	{
		// Only the exact text "0" turns test mode off; any other text turns it on.
		if(txt=="0")
		{
			ConstantData.isTest = false;
		}
		else
		{
			ConstantData.isTest = true;
		}
	}
}
