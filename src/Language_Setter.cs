using UnityEngine;

/// <summary>
/// Font and character size of each language (indexed by (int)Game.systemLanguage), applied to a
/// SpriteText.
/// </summary>
public class Language_Setter : MonoBehaviour {

	public TextAsset[] fonts;
	public Material[] fontMaterials;
	public float[] fontSizes;

	public void SetFont (SpriteText st)
	{
		st.SetFont(fonts[(int)Game.systemLanguage], fontMaterials[(int)Game.systemLanguage]);
	}

	public void SetFontSize (SpriteText st)
	{
		st.SetCharacterSize(fontSizes[(int)Game.systemLanguage]);
	}
}
