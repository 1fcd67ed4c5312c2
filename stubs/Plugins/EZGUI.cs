// Small working replacement of the EZ GUI controls (third-party plugin, global namespace as it was):
// only the members the game's scripts use. No drawing; the text, sizes, states and list items are real.
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public string text = "";
	public float characterSize = 1f;
	public TextAsset font;
	public Material fontMaterial;

	public string Text {
		get { return text; }
		set { text = value; }
	}

	public void SetCharacterSize (float size) {
		characterSize = size;
	}

	public void SetFont (TextAsset newFont, Material newMaterial) {
		font = newFont;
		fontMaterial = newMaterial;
	}
}

public class SpriteRoot : MonoBehaviour {
	public float width;
	public float height;
	public Rect uvRect;

	public void SetUVs (Rect uv) {
		uvRect = uv;
	}

	public void SetSize (float w, float h) {
		width = w;
		height = h;
	}
}

public class AutoSpriteControlBase : SpriteRoot {
	public bool controlIsEnabled = true;

	// The label lives in a child named "control_text" carrying a SpriteText (made on first use).
	public SpriteText spriteText {
		get {
			Transform t = transform.FindChild ("control_text");
			if (t != null) return t.GetComponent<SpriteText> ();
			GameObject go = new GameObject ("control_text");
			go.layer = gameObject.layer;
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			return go.AddComponent<SpriteText> ();
		}
	}

	public virtual string Text {
		get { return spriteText.Text; }
		set { spriteText.Text = value; }
	}
}

public class UIButton : AutoSpriteControlBase {
}

public class UIBtnWWW : UIButton {
	public string URL;
}

public class UIStateToggleBtn : AutoSpriteControlBase {
	public string[] states = { "normal", "upgrade" };
	public int curStateIndex;

	public void SetToggleState (int s) {
		if (s >= 0 && s < states.Length) curStateIndex = s;
	}

	public void SetToggleState (string stateName) {
		SetToggleState (System.Array.IndexOf (states, stateName));
	}

	// Read as the current state (the tap that advances it is the engine's, and no tap reaches here first).
	public int ToggleState () {
		return curStateIndex;
	}
}

public class UIProgressBar : AutoSpriteControlBase {
	[SerializeField] float value;

	public float Value {
		get { return value; }
		set { this.value = System.Math.Clamp (value, 0f, 1f); }
	}
}

public interface IUIListObject {
}

public class UIListItemContainer : MonoBehaviour, IUIListObject {
}

// The items are the UIListItemContainer children of the child "Mover", in order.
public class UIScrollList : MonoBehaviour {
	public bool touchScroll = true;
	[SerializeField] float scrollPos;

	public float ScrollPosition {
		get { return scrollPos; }
		set { scrollPos = System.Math.Clamp (value, 0f, 1f); }
	}

	public void ScrollListTo (float pos) {
		ScrollPosition = pos;
	}

	Transform Mover {
		get {
			Transform m = transform.FindChild ("Mover");
			if (m != null) return m;
			GameObject go = new GameObject ("Mover");
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			return go.transform;
		}
	}

	public IUIListObject GetItem (int index) {
		foreach (Transform t in Mover) {
			UIListItemContainer c = t.GetComponent<UIListItemContainer> ();
			if (c != null && index-- == 0) return c;
		}
		return null;
	}

	public IUIListObject CreateItem (GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate (prefab);
		go.transform.parent = Mover;
		UIListItemContainer c = go.GetComponent<UIListItemContainer> ();
		if (c == null) c = go.AddComponent<UIListItemContainer> ();
		return c;
	}
}
