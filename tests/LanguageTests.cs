/*
 * Boots with a chosen device language and checks that text elements get that language's text, font
 * and size. It also checks that set's DoItAll and Set attach a style to every text on the main
 * page. Dispose resets the system language to English after each test. Fonts gives Language_Setter
 * five distinct one-byte TextAssets and sizes 10 to 14, so the font in use can be identified by
 * reference.
 */
using UnityEngine;
using Xunit;

// Texts in the device language (Language_StyleAttach, Language_Setter, Language_Getter) and set.cs's editor commands.
public class LanguageTests : System.IDisposable
{
	public void Dispose () { Application.systemLanguage = UnityEngine.SystemLanguage.English; }

	// Gives each language its own font and size, as the scene's Language_Setter holds them.
	static Language_Setter Fonts ()
	{
		Language_Setter ls = World.UI.lang_setter;
		for (int i = 0; i < 5; i++)
			ls.fonts[i] = new TextAsset(new byte[] { (byte)i });
		// Sizes run 10 + index, so a language's font index can be read back from the character
		// size.
		ls.fontSizes = new float[] { 10, 11, 12, 13, 14 };
		return ls;
	}

	[Theory]
	[InlineData(UnityEngine.SystemLanguage.German, "de", "Musik", 4)]
	[InlineData(UnityEngine.SystemLanguage.Chinese, "zh", "音乐", 0)]
	[InlineData(UnityEngine.SystemLanguage.French, "en", "Music", 1)]
	public void TextsShowInTheDeviceLanguage (UnityEngine.SystemLanguage device, string code, string music, int lang)
	{
		Application.systemLanguage = device;
		World.Boot();
		Language_Setter ls = Fonts();
		GameObject label = new GameObject("Label");
		SpriteText st = label.AddComponent<SpriteText>();
		Language_StyleAttach lsa = label.AddComponent<Language_StyleAttach>();
		lsa.text_ID = 1;
		// With font_style -1 the label takes the language font; the coin counters below, with
		// style 1, keep a null font.
		lsa.font_style = -1;
		Engine.Step();
		Assert.Equal(music, st.Text);
		Assert.Same(ls.fonts[lang], st.font);
		Assert.Equal(10 + lang, st.characterSize);
		Assert.Equal(code, Language_Getter.LanguageCode);
	}

	[Fact]
	public void DoItAllStylesEveryTextAndSetKeepsTheCoinCountersFont ()
	{
		Application.systemLanguage = UnityEngine.SystemLanguage.German;
		World.Boot();
		Language_Setter ls = Fonts();
		GameObject main = World.UI.gameMainPage;
		set s = main.AddComponent<set>();
		// DoItAll and then Set; one engine step applies the styles before the checks.
		s.DoItAll();
		s.Set();
		Engine.Step();
		SpriteText start = main.transform.FindChild("Start/txt").GetComponent<SpriteText>();
		Assert.Equal(-1, start.GetComponent<Language_StyleAttach>().font_style);
		Assert.Same(ls.fonts[4], start.font);
		Assert.Equal(14f, start.characterSize);
		foreach (string coins in new[] { "Achievements/TotalCoins/control_text", "GetCoin/TotalCoins/control_text" })
		{
			SpriteText st = main.transform.FindChild(coins).GetComponent<SpriteText>();
			Assert.Equal(1, st.GetComponent<Language_StyleAttach>().font_style);
			Assert.Null(st.font);
		}
		// Every SpriteText under the main page must end up with a Language_StyleAttach.
		Assert.All(main.GetComponentsInChildren<SpriteText>(), t => Assert.NotNull(t.GetComponent<Language_StyleAttach>()));
		Assert.Empty(Engine.Exceptions);
	}
}
