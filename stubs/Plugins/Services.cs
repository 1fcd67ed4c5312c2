// Plain stand-ins: GameCenterBinding (Prime31 Game Center sign-in plugin) and BlurEffect (Unity Pro
// image effect). They let the code run; nothing is signed in and nothing is drawn.
using UnityEngine;

public static class GameCenterBinding {
	public static void authenticateLocalPlayer () {
		Debug.Log ("GameCenter: authenticateLocalPlayer");
	}
}

public class BlurEffect : MonoBehaviour {
	public Shader blurShader;
}
