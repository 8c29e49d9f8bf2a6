// Stand-in for the Unity 4 engine (UnityEngine): time, screen, input and the phone's keyboard. The
// host feeds the touches, axes, keys, orientation and screen size before a frame.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = -2;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft }
	public enum KeyCode { Escape = 27 }

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		/// <summary>The fingers on the screen, set by the host; they stay until it changes them.</summary>
		public static Touch[] touches = new Touch[0];
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static DeviceOrientation deviceOrientation;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	/// <summary>The phone's keyboard: the host types into the open keyboard and finishes it.</summary>
	public class TouchScreenKeyboard {
		public string text;
		public bool done { get; private set; }

		public static TouchScreenKeyboard Open(string text) {
			Debug.Log("Keyboard open");
			return new TouchScreenKeyboard { text = text };
		}

		/// <summary>Stand-in only: the user types the text and presses done.</summary>
		public void Type(string typed) {
			text = typed;
			done = true;
		}
	}
}
