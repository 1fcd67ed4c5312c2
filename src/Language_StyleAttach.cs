using UnityEngine;

/// <summary>
/// Put on a SpriteText: shows the text of text_ID (-1: keep the text) in the current language and
/// gives it the Language_Setter's font and size when font_style is -1 (set.DoItAll marks every
/// text so; other styles, like the coin counters' 1, keep their own font).
/// text_IDs are the texts the code puts around a value.
/// </summary>
public class Language_StyleAttach : MonoBehaviour {

	public int font_style;
	public int text_ID = -1;
	public int[] text_IDs;

	void Start ()
	{
		SpriteText st = GetComponent<SpriteText>();
		if (text_ID >= 0)
			st.Text = ConstantData.languageList[text_ID].text[(int)Game.systemLanguage];
		if (font_style == -1) {
			Language_Setter setter = (Language_Setter)FindObjectOfType(typeof(Language_Setter));
			setter.SetFont(st);
			setter.SetFontSize(st);
		}
	}
}
