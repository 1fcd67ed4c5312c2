using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The player's progress (gameData, kept as XML in PlayerPrefs under "GameData") and the figures of
/// the current run. A new GameDataManager reads the saved progress back, or starts a new player.
/// </summary>
public class GameDataManager
{
	public GameData gameData;
	public CurrentCharacter currentCharacter = new CurrentCharacter();
	public bool hasInternetConnection;

	// This run (Game.Restart clears them).
	public int lastPlayFloorsNum;
	public int lastPlayScore;
	public int lastPlayCoinsNum;
	public float lastPlayTime;
	public int lastPlayFactor = 1;
	public int lastPlaySectionID;
	public int rebornTimesInLastGame;
	public int useFlyCount;
	// Items picked up in this run: daJinBi, maoZi, huoJianBeiBao, ciTie.
	public bool[] use4DaoJu = new bool[4];

	// Since the game started.
	public int chongWanNum;
	public bool dingZhiMaoZi;

	static XmlSerializer serializer = new XmlSerializer(typeof(GameData));
	static int[] iapTiers = {1, 2, 5, 10, 20, 52};
	static int[] iapCoins = {3500, 8000, 35000, 100000, 300000, 1000000};

	public GameDataManager()
	{
		string xml = PlayerPrefs.GetString("GameData");
		if (string.IsNullOrEmpty(xml))
			gameData = new GameData();
		else
			gameData = (GameData)serializer.Deserialize(new StringReader(xml));
		foreach (CharacterNameAndState c in gameData.characterData.nameAndStateArray)
		{
			if (c.usingState == (int)eCharacterStateType.PlayingCharacter)
				currentCharacter.isMale = c.name == "FangNu";
		}
	}

	public void Save()
	{
		StringWriter writer = new StringWriter();
		serializer.Serialize(writer, gameData);
		PlayerPrefs.SetString("GameData", writer.ToString());
	}

	public void AddMoney(int num)
	{
		gameData.scatteredData.currentTotalCoins += num;
		Save();
		if (Game.uiController != null)
			Game.uiController.UpdateShopTotalCoinsNum();
	}

	// Coins of a pack (tier 1,2,5,10,20,52; -1 the test product, as Tier1). With the promotion on
	// (Game.IAPPormotion_lanSwitch) a pack whose bonus switch is 1 gives the config's bonus number instead.
	public int CalculateMoney_IAP(int tier)
	{
		int i = Math.Max(0, Array.IndexOf(iapTiers, tier));
		MSGSub r = gameData.wwwRecord;
		int[] bonusOn = {r.IAPBonus_Switch_1, r.IAPBonus_Switch_2, r.IAPBonus_Switch_3, r.IAPBonus_Switch_4, r.IAPBonus_Switch_5, r.IAPBonus_Switch_6};
		int[] bonusNum = {r.IAPBonus_Num_id1, r.IAPBonus_Num_id2, r.IAPBonus_Num_id3, r.IAPBonus_Num_id4, r.IAPBonus_Num_id5, r.IAPBonus_Num_id6};
		if (Game.IAPPormotion_lanSwitch == 1 && bonusOn[i] == 1)
			return bonusNum[i];
		return iapCoins[i];
	}

	public void AddMoney_IAP(int tier)
	{
		AddMoney(CalculateMoney_IAP(tier));
	}

	// A revive costs 500 coins, doubling with each revive of the same run.
	public int Get_RebornCost()
	{
		return 500 << rebornTimesInLastGame;
	}

	public bool Reborn_Use()
	{
		int cost = Get_RebornCost();
		if (gameData.scatteredData.currentTotalCoins < cost)
			return false;
		gameData.scatteredData.currentTotalCoins -= cost;
		Save();
		return true;
	}

	public bool BreakRecord()
	{
		return lastPlayScore > gameData.singleClimbData.highestScore;
	}

	public void UpdateLifeTimeData()
	{
		SingleClimbData best = gameData.singleClimbData;
		best.highestScore = Math.Max(best.highestScore, lastPlayScore);
		best.highestFloor = Math.Max(best.highestFloor, lastPlayFloorsNum);
		best.mostCoins = Math.Max(best.mostCoins, lastPlayCoinsNum);
		gameData.lifeTimeData.totalFloorCounts += lastPlayFloorsNum;
		gameData.lifeTimeData.totalGameCounts++;
		Save();
	}

	// Floors of this run in steps of 50 ("0-50", "50-100", ...) for the analytics.
	public string GetFloorsRangeText()
	{
		int low = lastPlayFloorsNum / 50 * 50;
		return low + "-" + (low + 50);
	}

	// Message centre: a message is new until the main page has shown it; the badge stays until it is opened.
	public bool HaveEmptyMessage()
	{
		return string.IsNullOrEmpty(gameData.messageCenterData.title) && string.IsNullOrEmpty(gameData.messageCenterData.content);
	}

	public bool HaveNewMessage()
	{
		MessageCenterData m = gameData.messageCenterData;
		return !HaveEmptyMessage() && m.title + "\n" + m.content + "\n" + m.link != m.seenMessage;
	}

	public void SaveNewMessage()
	{
		MessageCenterData m = gameData.messageCenterData;
		m.seenMessage = m.title + "\n" + m.content + "\n" + m.link;
		m.pressed = false;
		Save();
	}

	public bool MessagePressed()
	{
		return gameData.messageCenterData.pressed;
	}

	public void SetMessagePressed()
	{
		gameData.messageCenterData.pressed = true;
		Save();
	}
}

public class GameData
{
	public MSGSub wwwRecord = new MSGSub();
	public WwwData wwwData = new WwwData();
	public ScatteredData scatteredData = new ScatteredData();
	public SettingsData settingsData = new SettingsData();
	public MessageCenterData messageCenterData = new MessageCenterData();
	public DaoJuItemLevel daoJuItemLevel = new DaoJuItemLevel();
	public ZhuangBeiCount zhuangBeiCount = new ZhuangBeiCount();
	public CharacterData characterData = new CharacterData();
	public TouKuiStatus touKuiStatus = new TouKuiStatus();
	public SingleClimbData singleClimbData = new SingleClimbData();
	public LifeTimeData lifeTimeData = new LifeTimeData();
	public ChengJiuStatusData chengJiuStatusData = new ChengJiuStatusData();
}

public class WwwData
{
	public bool hasGotMainPageMoney;
	public int mainPageMoney;
	public bool hasReviewAlready;
	public int playTimesForChartboost;
	public int playTimesForFlurryAd;
	public int playTimesForReview;
}

public class ScatteredData
{
	public int currentTotalCoins;
	public int useJieZuXianDeng;
	public int usePingBuQingYun;
}

public class SettingsData
{
	public bool showTutorial = true;
}

public class MessageCenterData
{
	public string title;
	public string content;
	public string link;
	public string seenMessage;
	public bool pressed;
}

public class DaoJuItemLevel
{
	public int daJinBiLevel;
	public int ciTieLevel;
	public int maoZiLevel;
	public int huoJianBeiBaoLevel;
}

public class ZhuangBeiCount
{
	public int jieZuXianDeng;
	public int pingBuQingYun;
}

// In eCharacterType order.
public class CharacterData
{
	public CharacterNameAndState[] nameAndStateArray = {
		new CharacterNameAndState { name = "FangNu", usingState = (int)eCharacterStateType.PlayingCharacter },
		new CharacterNameAndState { name = "YiZu", usingState = (int)eCharacterStateType.NoUnlockCharacter }
	};
}

public class CharacterNameAndState
{
	public string name;
	public int usingState;
}

// hatStatus per hat: 0 not owned, 1 owned, 2 worn. Hat 0 comes with the game.
public class TouKuiStatus
{
	public int[] hatStatus = {2, 0, 0, 0, 0, 0};

	public bool BuyHat(int index)
	{
		ScatteredData s = Game.gameDataManager.gameData.scatteredData;
		int cost = ConstantData.hatDingZhiNeedCoins[index - 1];
		if (s.currentTotalCoins < cost)
			return false;
		s.currentTotalCoins -= cost;
		hatStatus[index] = 1;
		Game.gameDataManager.dingZhiMaoZi = true;
		return true;
	}
}

public class SingleClimbData
{
	public int highestScore;
	public int highestFloor;
	public int mostCoins;
}

public class LifeTimeData
{
	public int totalFloorCounts;
	public int totalGameCounts;
}

// One entry per ConstantData.achieveNameAndCallbackFuncList item.
public class ChengJiuStatusData
{
	public bool[] chengJiuStatusList = new bool[38];
}

// The playing character, set from characterData when the progress is read.
public class CurrentCharacter
{
	public bool isMale;
}
