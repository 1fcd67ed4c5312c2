/// <summary>
/// Enums shared by the game: the game's and the player's states, player commands, wall and edge
/// kinds, characters, purchase cases and languages. PlayerController and DaoJuManager advance play
/// only while Game.gameState is Gaming or Invincible.
/// </summary>
public enum eGameState
{
	GameState_ShowMainPage,
	GameState_CountDownTimer,
	GameState_Gaming,
	/// <summary>
	/// Rope_Reborn sets this state, and it returns to Gaming when invincibleLeft runs out; Hit
	/// ignores hits here.
	/// </summary>
	GameState_Invincible,
	GameState_ShowPausePage,
	GameState_ShowRebornOrNotPage,
	GameState_ShowGameOverPage,
	GameState_ShowClubPage,
	GameState_ShowHatPage,
	GameState_ShowIAPPage,
	GameState_ShowOptionsPage,
	GameState_ShowAboutUsPage,
	GameState_ShowAchievementsPage,
	GameState_ShowChengJiuPage
}

public enum ePlayerCommand
{
	PlayerCommand_ClimbLeft,
	PlayerCommand_ClimbRight,
	PlayerCommand_ClimbUp,
	PlayerCommand_JumpUp,
	PlayerCommand_Fly,
	/// <summary>
	/// RunCommand's default sends BlowDown, HandNipped and Hitted alike to Hit.
	/// </summary>
	PlayerCommand_BlowDown,
	PlayerCommand_HandNipped,
	PlayerCommand_Hitted
}

public enum ePlayerState
{
	PlayerState_StopMoving,
	PlayerState_ClimbLeft,
	PlayerState_ClimbRight,
	PlayerState_ClimbUp,
	PlayerState_JumpUp,
	PlayerState_Falling,
	PlayerState_Flying,
	PlayerState_Landing,
	PlayerState_RopeReborn
}

public enum eWallType
{
	WallType_Normal,
	WallType_DaXingXing,
	WallType_MoTianNobodyKaiChuang,
	WallType_MiGongNobodyKaiChuang
}

public enum eWallEdgeType
{
	WallEdgeType_Left,
	WallEdgeType_Right
}

// Order of characterData.nameAndStateArray.
public enum eCharacterType
{
	FangNu,
	YiZu
}

// Values of CharacterNameAndState.usingState.
public enum eCharacterStateType
{
	NoUnlockCharacter,
	UsedCharacter,
	/// <summary>
	/// Game.ResetPlayer shows only the model in this state.
	/// </summary>
	PlayingCharacter
}

// Ids of UIControler.OnPressedIAPPage: 1 coins (club), 2 hats, 3 revive.
public enum ePageType
{
	CoinType = 1
}

public enum IAP_SITUATION
{
	Normal,
	Insufficient_Club,
	Insufficient_Hat,
	Insufficient_Reborn
}

// The game's languages, in the _0.._4 order of the remote config; (int) indexes every text table.
public enum SystemLanguage
{
	/// <summary>
	/// Game.Awake maps "Chinese" here; unparsed languages fall back to English.
	/// </summary>
	ChineseSimplified = 0,
	English,
	Korean,
	Japanese,
	German
}
