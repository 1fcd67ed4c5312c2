using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's fixed numbers and tables. The tables are read once from data/ next to the game
/// (numbers.txt, texts.txt, achievements.txt, tasks.txt); the app settings are written by
/// LoadGameLevel's Load* methods from data/settings.txt.
/// </summary>
public class ConstantData
{
	// Set through LoadGameLevel (LoadSettings).
	public static string AppID;
	public static float AppVersion;
	public static string AppString;
	public static string TapjoyID;
	public static string TapjoyKey;
	public static string Tier1_ID;
	public static string FlurryAd_Key;
	public static bool isTest;

	// numbers.txt: prices per level 0..4, values per level 0..5.
	public static int[] daJinBiNeedCoins, ciTieNeedCoins, hatNeedCoins, huoJianBeiBaoNeedCoins, hatDingZhiNeedCoins;
	public static int[] daJinBiValue, ciTieValue, hatLastTime, huoJianBeiBaoFlyFloorNum;
	public static int jieZuXianDengNeedCoins, jieZuXianDengFlyFloorNum, pingBuQingYunNeedCoins, pingBuQingYunFlyFloorNum;
	public static int yiZuUnlockNeedCoins, reviewFloor, reviewTriggerNum;
	public static float RebornOrNotWindowTime, reviewDelay;

	// languageList[text id].text[(int)Game.systemLanguage]
	public static Language[] languageList;
	public static List<AchieveItem> achieveNameAndCallbackFuncList = new List<AchieveItem>();
	// taskData[(int)Game.systemLanguage].taskList
	public static Task[] taskData = new Task[5];

	static ConstantData ()
	{
		foreach (string[] f in Read("numbers.txt")) {
			FieldInfo field = typeof(ConstantData).GetField(f[0]);
			if (field.FieldType == typeof(int[]))
				field.SetValue(null, Array.ConvertAll(f[1..], int.Parse));
			else
				field.SetValue(null, Convert.ChangeType(f[1], field.FieldType, CultureInfo.InvariantCulture));
		}

		List<string[]> texts = Read("texts.txt");
		languageList = new Language[int.Parse(texts[texts.Count - 1][0]) + 1];
		foreach (string[] f in texts) {
			Language l = new Language();
			l.text = f[1..];
			languageList[int.Parse(f[0])] = l;
		}

		// callBackFuncName, point, 5 names, 5 texts
		foreach (string[] f in Read("achievements.txt")) {
			AchieveItem a = new AchieveItem();
			a.callBackFuncName = f[0];
			a.point = int.Parse(f[1]);
			a.achieveName = f[2..7];
			a.achieveText = f[7..12];
			achieveNameAndCallbackFuncList.Add(a);
		}

		// floor, jinBiShu, fenShu, name per language
		for (int lang = 0; lang < taskData.Length; lang++) {
			taskData[lang] = new Task();
			foreach (string[] f in Read("tasks.txt")) {
				FamousBuildingData b = new FamousBuildingData();
				b.floor = int.Parse(f[0]);
				b.jinBiShu = int.Parse(f[1]);
				b.fenShu = int.Parse(f[2]);
				b.name = f[3 + lang];
				taskData[lang].taskList.Add(b);
			}
		}
	}

	static List<string[]> Read (string file)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "data", file)))
			rows.Add(line.Split('\t'));
		return rows;
	}

	/// <summary>
	/// Hands each "Name=value" line of data/settings.txt to the loader's private Load&lt;Name&gt;(value).
	/// </summary>
	public static void LoadSettings (MonoBehaviour loader)
	{
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "data", "settings.txt"))) {
			int eq = line.IndexOf('=');
			loader.GetType().GetMethod("Load" + line.Substring(0, eq), BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(loader, new object[] { line.Substring(eq + 1) });
		}
	}
}

/// <summary>
/// One achievement: the UIControler method that checks it, its bonus points, and its name and
/// description per language.
/// </summary>
public class AchieveItem
{
	public string callBackFuncName;
	public int point;
	public string[] achieveName;
	public string[] achieveText;
}

/// <summary>
/// Text ids of ConstantData.languageList named in code.
/// </summary>
public enum eTextName
{
	Text_in = LanguageIndex.ZhengZaiShiYong,
	Text_finish = LanguageIndex.RenWuWanCheng,
	Text_score = 99,
	Text_record = 102
}
