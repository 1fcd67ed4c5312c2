/*
 * Tests for the club shop: upgrading items, buying items that are used up, unlocking and switching
 * characters, buying and wearing hats, and the main-page badge that counts what the coins can buy.
 * OpenClub boots a fresh world with a chosen coin balance and opens the club page. Each test then
 * sends handler messages to the UI and checks three places: the live data in World.Data, the
 * labels and layers of the club page's children, and what a new GameDataManager reads back through
 * Saved. Wherever these tests show or hide something, layer 8 means shown and layer 10 means
 * hidden. When coins run short, the IAP page opens, and its back button returns to the page it
 * came from.
 */
using UnityEngine;
using Xunit;

// The club shop, characters and hats.
public class ShopTests
{
	/// <summary>
	/// Scroll-list path under the club page; each item's children are found by appending the item
	/// name.
	/// </summary>
	const string Mover = "GameClubScrollList/Mover/";
	static UIControler UI { get { return World.UI; } }
	/// <summary>
	/// The setter writes only to the live data; whether a handler saved its change is seen through
	/// Saved.
	/// </summary>
	static int Coins { get { return World.Data.scatteredData.currentTotalCoins; } set { World.Data.scatteredData.currentTotalCoins = value; } }
	/// <summary>
	/// A new GameDataManager reads the saved state rather than the live object, so it shows only
	/// what was saved.
	/// </summary>
	static GameData Saved { get { return new GameDataManager().gameData; } }
	static Transform Club (string path) { return UI.gameClubPage.transform.FindChild(path); }
	/// <summary>
	/// Labels may be a SpriteText or a UIButton; the SpriteText is used when present.
	/// </summary>
	static string Text (Transform t) { return t.GetComponent<SpriteText>() != null ? t.GetComponent<SpriteText>().Text : t.GetComponent<UIButton>().Text; }
	/// <summary>
	/// Expected labels come from the same language table and the same system language as the UI, so
	/// the tests hold in any language.
	/// </summary>
	static string Word (int id) { return ConstantData.languageList[id].text[(int)Game.systemLanguage]; }

	static void OpenClub (int coins)
	{
		// Booting first clears PlayerPrefs, so every shop test starts from default levels and
		// characters.
		World.Boot();
		Coins = coins;
		UI.SendMessage("OnPressedClub");
		Engine.Run(0.5f);
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);
	}

	[Fact]
	public void ClubUpgradeAndBackShowsTheAffordableBadge ()
	{
		OpenClub(1100);
		UI.SendMessage("OnPressedBack");
		Engine.Run(0.5f);
		Assert.Equal(eGameState.GameState_ShowMainPage, Game.gameState);
		Assert.Equal(248f, UI.gameMainPage.transform.FindChild("Club").position.x);
		UI.SendMessage("OnPressedClub");
		Engine.Run(0.5f);
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);
		Assert.Equal(new Vector3(0, 0, -9020), UI.gameClubPage.transform.position);
		Assert.Equal("1100", Text(Club("TotalCoins")));

		// The first level costs 500, leaving 1100 - 500 = 600, and the price shown for the next
		// level becomes 1500.
		UI.SendMessage("OnPressedDaJinBiUpgradeBtn");
		Assert.Equal(1, World.Data.daoJuItemLevel.daJinBiLevel);
		Assert.Equal(600, Coins);
		Assert.Equal("1500", Text(Club(Mover + "DaJinBiItem/CoinsNum")));
		// The Level1 toggle turns on and Level2 stays off, showing one bought level.
		Assert.Equal(1, Club(Mover + "DaJinBiItem/DaoJuUpgrade/Level1").GetComponent<UIStateToggleBtn>().curStateIndex);
		Assert.Equal(0, Club(Mover + "DaJinBiItem/DaoJuUpgrade/Level2").GetComponent<UIStateToggleBtn>().curStateIndex);
		Assert.Equal(600, Saved.scatteredData.currentTotalCoins);

		// 600 coins buy the magnet (500) and nothing else: the badge says 1 and the club button flashes.
		UI.SendMessage("OnPressedGameClubBackBtn");
		Engine.Run(0.5f);
		Assert.Equal(eGameState.GameState_ShowMainPage, Game.gameState);
		Assert.False(UI.gameClubPage.active);
		Assert.Equal("1", UI.storeNumText[0].Text);
		Assert.Equal(8, UI.storeNumText[0].gameObject.layer);
		// The Club text's alpha below 1 is the flashing; the Start text keeps full alpha.
		Assert.True(UI.gameMainPage.transform.FindChild("Club/txt").renderer.material.color.a < 1);
		Assert.Equal(1f, UI.gameMainPage.transform.FindChild("Start/txt").renderer.material.color.a);

		// Spent down to 100 coins nothing is affordable: the badge hides.
		Coins = 100;
		// Coins were changed without a handler, so the badge count is recalculated directly.
		UI.CalculateStoreNum();
		Assert.Equal(10, UI.storeNumText[0].gameObject.layer);
		Assert.Empty(Engine.Exceptions);
	}

	// Each upgrade: the exact balance buys level 5 (coins 0, max-level label, price hidden), level 5
	// refuses more; one coin short leaves coins and level alone and opens the IAP page that returns to the club.
	[Theory]
	[InlineData("OnPressedDaJinBiUpgradeBtn", "DaJinBi")]
	[InlineData("OnPressedCiTieUpgradeBtn", "CiTie")]
	[InlineData("OnPressedMaoZiUpgradeBtn", "MaoZi")]
	[InlineData("OnPressedHuoJianBeiBaoUpgradeBtn", "HuoJianBeiBao")]
	public void UpgradeRules (string handler, string item)
	{
		OpenClub(0);
		// The field name is built from the item, for example "CiTie" becomes ciTieLevel.
		System.Reflection.FieldInfo level = typeof(DaoJuItemLevel).GetField(char.ToLower(item[0]) + item.Substring(1) + "Level");
		// The price table is named after the field without "Level", as in ciTieNeedCoins, except
		// MaoZi, which uses hatNeedCoins; entry 4 is the price paid at level 4.
		int price = ((int[])typeof(ConstantData).GetField((item == "MaoZi" ? "hat" : level.Name.Replace("Level", "")) + "NeedCoins").GetValue(null))[4];
		// Starting at level 4 puts each item one purchase from its top level, 5.
		level.SetValue(World.Data.daoJuItemLevel, 4);

		// One coin short: the purchase must be refused and leave both the coins and the level as
		// they were.
		Coins = price - 1;
		UI.SendMessage(handler);
		Assert.Equal(4, level.GetValue(World.Data.daoJuItemLevel));
		Assert.Equal(price - 1, Coins);
		Assert.Equal(eGameState.GameState_ShowIAPPage, Game.gameState);
		UI.SendMessage("OnPressedIAPBackBtn");
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);
		Assert.True(UI.gameClubPage.active);

		Coins = price;
		UI.SendMessage(handler);
		Assert.Equal(5, level.GetValue(World.Data.daoJuItemLevel));
		Assert.Equal(0, Coins);
		Assert.Equal(Word(78), Text(Club(Mover + item + "Item/UpgradeText")));
		// At level 5 the price label moves to layer 10, out of sight.
		Assert.Equal(10, Club(Mover + item + "Item/CoinsNum").gameObject.layer);
		Assert.Equal(5, level.GetValue(Saved.daoJuItemLevel));

		// Any balance is refused at level 5, and the coins stay untouched.
		Coins = 1000000;
		UI.SendMessage(handler);
		Assert.Equal(5, level.GetValue(World.Data.daoJuItemLevel));
		Assert.Equal(1000000, Coins);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData("OnPressedJieZuXianDengBuyBtn", "JieZuXianDeng", 1000)]
	[InlineData("OnPressedPingBuQingYunBuyBtn", "PingBuQingYun", 3000)]
	public void ConsumableBuyRules (string handler, string item, int price)
	{
		// The balance covers exactly one purchase, so the second press finds 0 coins, leaves the
		// count at x1 and opens IAP page 1.
		OpenClub(price);
		UI.SendMessage(handler);
		Assert.Equal(0, Coins);
		Assert.Equal("x1", Text(Club(Mover + item + "Item/NumBtn")));
		Assert.Equal(1, item == "JieZuXianDeng" ? Saved.zhuangBeiCount.jieZuXianDeng : Saved.zhuangBeiCount.pingBuQingYun);

		UI.SendMessage(handler);
		Assert.Equal("x1", Text(Club(Mover + item + "Item/NumBtn")));
		Assert.Equal(eGameState.GameState_ShowIAPPage, Game.gameState);
		Assert.Equal(1, UI.IAPPage_ID);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CharactersUnlockAndSwitch ()
	{
		// One coin short of the YiZu price.
		OpenClub(ConstantData.yiZuUnlockNeedCoins - 1);
		CharacterNameAndState[] chars = World.Data.characterData.nameAndStateArray;
		UI.SendMessage("OnPressedYiZuUnlockBtn");
		// chars[1] is the entry that YiZu's unlock changes, and chars[0] the one FangNu's unlock
		// changes.
		Assert.Equal((int)eCharacterStateType.NoUnlockCharacter, chars[1].usingState);
		Assert.Equal(ConstantData.yiZuUnlockNeedCoins - 1, Coins);
		Assert.Equal(eGameState.GameState_ShowIAPPage, Game.gameState);
		Assert.Equal(1, UI.IAPPage_ID);
		UI.SendMessage("OnPressedIAPBackBtn");

		Coins = ConstantData.yiZuUnlockNeedCoins;
		UI.SendMessage("OnPressedYiZuUnlockBtn");
		Assert.Equal(0, Coins);
		Assert.Equal((int)eCharacterStateType.PlayingCharacter, chars[1].usingState);
		// The character that was playing is marked UsedCharacter, owned but no longer in play.
		Assert.Equal((int)eCharacterStateType.UsedCharacter, chars[0].usingState);
		Assert.False(Game.gameDataManager.currentCharacter.isMale);
		Assert.Equal(Word(LanguageIndex.ZhengZaiShiYong), Text(Club(Mover + "JueSeYiZuItem/UpgradeText")));
		Assert.Equal(Word(77), Text(Club(Mover + "JueSeFangNuItem/UpgradeText")));
		Assert.Equal(10, Club(Mover + "JueSeYiZuItem/CoinsNum").gameObject.layer);
		// The switch reaches the main-page avatar texture and which model under the player is
		// active, and it is saved, as the new GameDataManager shows.
		Assert.Equal("girl", UI.gameMainPage.transform.FindChild("PlayerAvartar").renderer.material.mainTexture.name);
		Assert.True(Game.player.transform.FindChild("YiZu").gameObject.active);
		Assert.False(Game.player.transform.FindChild("FangNu").gameObject.active);
		Assert.False(new GameDataManager().currentCharacter.isMale);

		// FangNu was the starting character, so switching back to it costs nothing and turns the
		// other model on.
		UI.SendMessage("OnPressedFangNuUnlockBtn");
		Assert.Equal((int)eCharacterStateType.PlayingCharacter, chars[0].usingState);
		Assert.Equal((int)eCharacterStateType.UsedCharacter, chars[1].usingState);
		Assert.Equal("man", UI.gameMainPage.transform.FindChild("PlayerAvartar").renderer.material.mainTexture.name);
		Assert.True(Game.player.transform.FindChild("FangNu").gameObject.active);
		Assert.True(new GameDataManager().currentCharacter.isMale);

		// Back to YiZu, now owned: no coins are taken.
		UI.SendMessage("OnPressedYiZuUnlockBtn");
		Assert.Equal((int)eCharacterStateType.PlayingCharacter, chars[1].usingState);
		Assert.Equal(0, Coins);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HatsBuyWearAndBack ()
	{
		// The balance is exactly the price of hat 1, which is entry 0 of hatDingZhiNeedCoins; hat
		// 2's label shows entry 1.
		OpenClub(ConstantData.hatDingZhiNeedCoins[0]);
		UI.SendMessage("OnPressedHatPage");
		// With maoZiLevel still 0 the hat page does not open.
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);

		World.Data.daoJuItemLevel.maoZiLevel = 1;
		UI.SendMessage("OnPressedHatPage");
		Assert.Equal(eGameState.GameState_ShowHatPage, Game.gameState);
		Assert.True(UI.hatPage.active);
		Assert.False(UI.gameClubPage.active);
		Transform hats = UI.hatPage.transform.FindChild("hats/Mover");
		Assert.Equal(Word(LanguageIndex.ZhengZaiShiYong), UI.txt_hats[0].Text);
		Assert.Equal(Word(LanguageIndex.DianJiGouMai), UI.txt_hats[1].Text);
		Assert.Equal(ConstantData.hatDingZhiNeedCoins[1].ToString(), Text(hats.FindChild("c2/TotalCoins")));

		UI.SendMessage("Press_hat_1");
		// Status 2 marks the hat worn, 1 owned and 0 not bought, as the labels beside each check
		// show.
		Assert.Equal(new[] { 1, 2, 0, 0, 0, 0 }, World.Data.touKuiStatus.hatStatus);
		Assert.Equal(0, Coins);
		Assert.Equal(Word(LanguageIndex.ZhengZaiShiYong), UI.txt_hats[1].Text);
		Assert.Equal(Word(77), UI.txt_hats[0].Text);
		Assert.Equal(10, hats.FindChild("c1/TotalCoins").gameObject.layer);
		Assert.Equal("0", Text(UI.hatPage.transform.FindChild("TotalCoins")));
		Assert.Equal(new[] { 1, 2, 0, 0, 0, 0 }, Saved.touKuiStatus.hatStatus);

		// Hat 0 is owned, so it can be worn again even with 0 coins.
		UI.SendMessage("Press_hat_0");
		Assert.Equal(new[] { 2, 1, 0, 0, 0, 0 }, World.Data.touKuiStatus.hatStatus);

		// Short of coins: nothing bought, the IAP page returns to the hats.
		UI.SendMessage("Press_hat_2");
		Assert.Equal(0, World.Data.touKuiStatus.hatStatus[2]);
		Assert.Equal(eGameState.GameState_ShowIAPPage, Game.gameState);
		UI.SendMessage("OnPressedIAPBackBtn");
		Assert.Equal(eGameState.GameState_ShowHatPage, Game.gameState);
		Assert.True(UI.hatPage.active);

		UI.SendMessage("OnPressedHatBackBtn");
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);
		Assert.False(UI.hatPage.active);
		Assert.True(UI.gameClubPage.active);
		Assert.Empty(Engine.Exceptions);
	}
}
