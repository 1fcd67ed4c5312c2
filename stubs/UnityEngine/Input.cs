// Stand-in for the engine's input, immediate-mode GUI buttons and screen (Input, Touch, KeyCode, GUI, Screen).
//
// The host feeds input through these static members (all cleared by Engine.Reset):
//   Input.SetTouches(params Touch[] touches)  the touches seen during the next Engine.Step only
//                                             (touchCount/GetTouch); e.g.
//                                             Input.SetTouches(new Touch { position = new Vector2(100, 200), phase = TouchPhase.Began });
//   Input.PressKey(KeyCode key)               key held for the next frame only (GetKey, anyKey true in it).
//   Input.SetKey(KeyCode key, bool down)      hold / release a key across frames (GetKey, anyKey while held).
//   Input.mousePosition                       settable (screen pixels, origin bottom left).
//   GUI.Click(string label)                   GUI.Button with that text returns true during the next frame's OnGUI.
//   Screen.width / Screen.height              settable, default 960 x 640.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), releaseAfterFrame = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }

		public static void SetTouches(params Touch[] touches) { current = touches; }
		public static void PressKey(KeyCode key) { SetKey(key, true); releaseAfterFrame.Add(key); }
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown) held.Add(key);
			else held.Remove(key);
		}

		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool anyKey { get { return held.Count > 0; } }

		internal static void EndFrame()
		{
			current = new Touch[0];
			foreach (KeyCode k in releaseAfterFrame) held.Remove(k);
			releaseAfterFrame.Clear();
		}
		internal static void Clear()
		{
			current = new Touch[0];
			held.Clear(); releaseAfterFrame.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class GUI
	{
		internal static readonly HashSet<string> clicks = new HashSet<string>();
		/// <summary>Host side: the button with this text reports a click during the next frame.</summary>
		public static void Click(string label) { clicks.Add(label); }
		public static bool Button(Rect position, string text) { return clicks.Contains(text); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}
}
