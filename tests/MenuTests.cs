/*
 * Drives the main page, its message-centre badge, the one-time bonus coins and the options page.
 * It checks slide positions, page states, the save, and the VirtualHider collider, which stays on
 * until the main page's last slide ends. Main and Options find children of the two pages by path.
 */
using UnityEngine;
using Xunit;

// The main page, message centre, bonus coins and options.
public class MenuTests
{
	static UIControler UI { get { return World.UI; } }
	static Transform Main (string path) { return UI.gameMainPage.transform.FindChild(path); }
	static Transform Options (string path) { return UI.gameOptionsPage.transform.FindChild(path); }

	[Fact]
	public void MainPageSlidesAndMessageCentreBadge ()
	{
		World.Boot();
		Assert.False(UI.IAPConfirmWindow.active || UI.IAPConfirmWindowFail.active);
		// The message that the remote config (stubs/config.json) sends for this language.
		MessageCenterData m = World.Data.messageCenterData;
		// The booted data holds the English title and link from the remote config.
		Assert.Equal(("News", "http://example.com/news/en"), (m.title, m.link));

		UI.HideMainPageNow();
		Engine.Run(0.5f);
		// Half a second after HideMainPageNow, Club sits at x 768.
		Assert.Equal(768f, Main("Club").position.x);

		// Not opened yet: the badge shows while the page slides in, input is blocked until the last slide ends.
		UI.ShowMainPage();
		Assert.True(Main("MessageCenter/NewTip").renderer.enabled);
		Assert.True(Main("VirtualHider").collider.enabled);
		Engine.Run(0.5f);
		Assert.True(Main("VirtualHider").collider.enabled);
		// VirtualHider is still on after 0.5 and turns off only after the full second, with Club
		// at 248 and the avatar at -99.
		Engine.Run(0.5f);
		Assert.False(Main("VirtualHider").collider.enabled);
		Assert.Equal(248f, Main("Club").position.x);
		Assert.Equal(-99f, Main("PlayerAvartar").position.x);
		// Showing the page marks the message as seen, so HaveNewMessage is false even though the
		// badge stays.
		Assert.False(Game.gameDataManager.HaveNewMessage());

		// Seen but not opened: the badge stays.
		UI.HideMainPage();
		Engine.Run(0.5f);
		Assert.Equal(758f, Main("Achievements").position.x);
		UI.ShowMainPageNow();
		Assert.True(Main("MessageCenter/NewTip").renderer.enabled);
		Engine.Run(0.5f);
		Assert.False(Main("VirtualHider").collider.enabled);

		// Opening the window shows the black page, the config's title and link, and hides the
		// badge; a fresh GameDataManager confirms that the press was saved.
		UI.ShowMessageCenterWindow();
		Assert.True(UI.messageCenterWindow.active);
		Assert.True(UI.blackPage.gameObject.active);
		Assert.Equal("News", UI.messageCenterWindow.transform.FindChild("Title").GetComponent<SpriteText>().Text);
		Assert.Equal(m.link, UI.messageCenterWindow.transform.FindChild("HttpBtn").GetComponent<UIBtnWWW>().URL);
		Assert.False(Main("MessageCenter/NewTip").renderer.enabled);
		Assert.True(new GameDataManager().MessagePressed());
		// Closing hides the window and the black page and parks the window at x 10000.
		UI.CloseMessageCenterWindow();
		Assert.False(UI.messageCenterWindow.active);
		Assert.False(UI.blackPage.gameObject.active);
		Assert.Equal(10000f, UI.messageCenterWindow.transform.position.x);

		// Opened and nothing new: no badge; another message from the config brings it back, an empty one not.
		UI.ShowMainPageNow();
		Assert.False(Main("MessageCenter/NewTip").renderer.enabled);
		string[] title = World.Data.wwwRecord.messageCenter_Title, content = World.Data.wwwRecord.messageCenter_Content;
		// New content for this language, applied through DoDefault, brings the badge back;
		// emptying both title and content does not.
		content[(int)Game.systemLanguage] = "Again";
		UI.www_Communication.DoDefault();
		UI.ShowMainPageNow();
		Assert.True(Main("MessageCenter/NewTip").renderer.enabled);
		title[(int)Game.systemLanguage] = content[(int)Game.systemLanguage] = "";
		UI.www_Communication.DoDefault();
		UI.ShowMainPageNow();
		Assert.False(Main("MessageCenter/NewTip").renderer.enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MainPageBonusCoinsOnce ()
	{
		World.Boot();
		World.Data.wwwData.mainPageMoney = 300;
		World.Data.scatteredData.currentTotalCoins = 50;
		// 50 coins plus the 300 bonus gives 350, and the label switches to language entry 98.
		UI.SendMessage("OnPressedMainPageMoney");
		Assert.Equal(350, World.Data.scatteredData.currentTotalCoins);
		Assert.Equal(ConstantData.languageList[98].text[(int)Game.systemLanguage], Main("GetCoin/txt").GetComponent<SpriteText>().Text);
		Assert.Equal("350", Main("Achievements/TotalCoins").GetComponent<UIButton>().Text);
		// A second press adds nothing.
		UI.SendMessage("OnPressedMainPageMoney");
		Assert.Equal(350, World.Data.scatteredData.currentTotalCoins);
		Engine.Run(1f);
		// One second later the GetCoin button is gone, and the save keeps the flag and the 350
		// coins.
		Assert.Null(Main("GetCoin"));
		GameData saved = new GameDataManager().gameData;
		Assert.True(saved.wwwData.hasGotMainPageMoney);
		Assert.Equal(350, saved.scatteredData.currentTotalCoins);
		// The page still slides without its bonus button.
		UI.ShowMainPageNow();
		Engine.Run(0.5f);
		Assert.False(Main("VirtualHider").collider.enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void OptionsTutorialToggleAndTabs ()
	{
		World.Boot();
		UIStateToggleBtn tutor = Options("OptionsPage/tutor_bt").GetComponent<UIStateToggleBtn>();
		UI.SendMessage("OnPressedOptions");
		Engine.Run(0.5f);
		Assert.Equal(eGameState.GameState_ShowOptionsPage, Game.gameState);
		Assert.True(UI.gameOptionsPage.active);
		// The options page opens at z -9002 while the main page slides away (Club at 768), with
		// the tutorial toggle on state 1.
		Assert.Equal(new Vector3(0, 0, -9002), UI.gameOptionsPage.transform.position);
		Assert.Equal(768f, Main("Club").position.x);
		Assert.Equal(1, tutor.curStateIndex);

		// Each press flips both the toggle and the saved showTutorial.
		UI.SendMessage("Tutorial_Pressed");
		Assert.Equal(0, tutor.curStateIndex);
		Assert.False(new GameDataManager().gameData.settingsData.showTutorial);
		UI.SendMessage("Tutorial_Pressed");
		Assert.Equal(1, tutor.curStateIndex);
		Assert.True(new GameDataManager().gameData.settingsData.showTutorial);

		// The settings tab is already open, so pressing it leaves the state unchanged.
		UI.SendMessage("OnPressedGameOptionsPageSettingsBtn");
		Assert.Equal(eGameState.GameState_ShowOptionsPage, Game.gameState);
		// About Us switches the state and layer, swaps which page is active, hides MiddleFront and
		// moves the JianTou arrow to x 201; settings moves them back, arrow at -48.
		UI.SendMessage("OnPressedAboutUsBtn");
		Engine.Run(0.3f);
		Assert.Equal(eGameState.GameState_ShowAboutUsPage, Game.gameState);
		Assert.Equal(8, Options("AboutUsPage").gameObject.layer);
		Assert.True(Options("AboutUsPage").gameObject.active);
		Assert.False(Options("OptionsPage").gameObject.active);
		Assert.False(Options("UiSkyBlueBackGround/MiddleFront").gameObject.active);
		Assert.Equal(201f, Options("JianTou").position.x, 0.01f);
		UI.SendMessage("OnPressedGameOptionsPageSettingsBtn");
		Engine.Run(0.3f);
		Assert.Equal(eGameState.GameState_ShowOptionsPage, Game.gameState);
		Assert.Equal(10, Options("AboutUsPage").gameObject.layer);
		Assert.True(Options("OptionsPage").gameObject.active);
		Assert.Equal(-48f, Options("JianTou").position.x, 0.01f);

		// Back returns to the main page with Club at 248 and input free again.
		UI.SendMessage("OnPressedGameOptionsPageBackBtn");
		Engine.Run(0.5f);
		Assert.Equal(eGameState.GameState_ShowMainPage, Game.gameState);
		Assert.False(UI.gameOptionsPage.active);
		Assert.Equal(248f, Main("Club").position.x);
		Assert.False(Main("VirtualHider").collider.enabled);
		Assert.Empty(Engine.Exceptions);
	}
}
