using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The game's start and the objects every script reaches through it (all static). Sits on the root
/// object of the game scene; when it wakes, these must already be in the scene:
///   "Player"           - the climber, with PlayerController; beside its bone "Bip01" one child model per
///                        character, named as the character ("FangNu", "YiZu")
///   "GUI"              - the EZ GUI root, with UIControler
///   "WallPrefabs", "NobodyThrowObjs", "Pickups" - the building's templates (read by InfiniteWallManager)
/// Game adds InfiniteWallManager and DaoJuManager to its own object and reads the saved progress.
/// </summary>
public class Game : MonoBehaviour
{
	public static GameObject player;
	public static PlayerController playerController;
	public static InfiniteWallManager infiniteWallManager;
	public static AudioManager audioManager;
	public static GameDataManager gameDataManager;
	public static DaoJuManager daoJuManager;
	public static FlurryAd flurryAd;
	public static UIControler uiController;
	public static eGameState gameState = eGameState.GameState_ShowMainPage;
	public static bool useKeyBoard;
	public static SystemLanguage systemLanguage;
	// 1 while the remote config runs the coin promotion for this language (WWW_Communication)
	public static int IAPPormotion_lanSwitch;

	void Awake ()
	{
		gameState = eGameState.GameState_ShowMainPage;
		IAPPormotion_lanSwitch = 0;
		useKeyBoard = SystemInfo.deviceType == DeviceType.Desktop;
		string lan = Application.systemLanguage.ToString();
		if (lan == "Chinese")
			lan = "ChineseSimplified";
		if (!System.Enum.TryParse(lan, out systemLanguage))
			systemLanguage = SystemLanguage.English;

		gameDataManager = new GameDataManager();
		audioManager = new AudioManager();
		flurryAd = new FlurryAd();
		player = GameObject.Find("Player");
		playerController = player.GetComponent<PlayerController>();
		uiController = GameObject.Find("GUI").GetComponent<UIControler>();
		daoJuManager = gameObject.AddComponent<DaoJuManager>();
		infiniteWallManager = gameObject.AddComponent<InfiniteWallManager>();
	}

	// "iPhone OS 6.1.3" gives 6.1
	public static float GetIOSVersion ()
	{
		Match version = Regex.Match(SystemInfo.operatingSystem, @"\d+(\.\d+)?");
		return version.Success ? float.Parse(version.Value, CultureInfo.InvariantCulture) : 0f;
	}

	// Whether a purchase is checked by the game server (remote config, per language).
	public static bool IAP_Check_On ()
	{
		return gameDataManager.gameData.wwwRecord.IAP_Check_Switch[(int)systemLanguage] != 0;
	}

	// The player shows the model of the playing character only.
	public static void ResetPlayer ()
	{
		foreach (CharacterNameAndState character in gameDataManager.gameData.characterData.nameAndStateArray)
		{
			Transform model = player.transform.FindChild(character.name);
			if (model != null)
				model.gameObject.SetActiveRecursively(character.usingState == (int)eCharacterStateType.PlayingCharacter);
		}
	}

	// A new run: the UI and the player (uiController.Restart, which also resets the player, floors and
	// play time), this run's figures, a new building, then the 3-2-1 countdown.
	public static void Restart ()
	{
		uiController.Restart();
		gameDataManager.lastPlayScore = 0;
		gameDataManager.lastPlayCoinsNum = 0;
		gameDataManager.lastPlayFactor = 1;
		gameDataManager.useFlyCount = 0;
		gameDataManager.use4DaoJu = new bool[4];
		infiniteWallManager.Restart();
		gameState = eGameState.GameState_CountDownTimer;
	}
}
