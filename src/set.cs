/*
 * Editor helpers that also run in edit mode. DoItAll gives each child SpriteText a
 * Language_StyleAttach with font style and text ID set to -1. SetID sets font style 1 on the
 * TotalCoins buttons' text.
 */
using UnityEngine;

[ExecuteInEditMode]
public class set : MonoBehaviour {

	public Language_Setter ls;
	
	public void DoItAll(){
		SpriteText[] sts = GetComponentsInChildren<SpriteText>();
		foreach (SpriteText st in sts){
			Language_StyleAttach lsa = st.gameObject.AddComponent<Language_StyleAttach>();
			lsa.font_style = -1 ; 
			lsa.text_ID = -1;
		}
	}
	
	[ContextMenu("SetID")]
	public void Set(){
		
		UIButton[] buttons = GetComponentsInChildren<UIButton>();
		foreach (UIButton b in buttons){
			if(b.name == "TotalCoins" && b.GetComponentInChildren<SpriteText>()!=null){
				SpriteText st = b.GetComponentInChildren<SpriteText>();
				Language_StyleAttach lsa = st.GetComponent<Language_StyleAttach>();
				if(lsa != null)
					lsa.font_style = 1;
			}
		}
	}
}
