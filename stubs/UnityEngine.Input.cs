// Stand-in for Unity 4's Input (keys, mouse, touches), fed by the host instead of a device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> released = new HashSet<string>();
		static bool mouseDown;
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }

		static string Name(KeyCode key)
		{
			if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((int)(key - KeyCode.Alpha0)).ToString();
			return key.ToString().ToLowerInvariant();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
		/// <summary>
		/// A name that is not a key gives false in this stub, unlike Unity, which throws an
		/// ArgumentException.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(Name(key)); }
		public static bool GetKeyUp(string name) { return released.Contains(name.ToLowerInvariant()); }
		/// <summary>
		/// Any button other than 0 gives false in this stub, unlike Unity, which also reports
		/// buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

		// Host side.
		public static void SetKey(KeyCode key, bool down) { SetKey(Name(key), down); }

		public static void SetKey(string name, bool down)
		{
			if (down) held.Add(name.ToLowerInvariant()); else held.Remove(name.ToLowerInvariant());
		}

		public static void KeyUp(KeyCode key)
		{
			held.Remove(Name(key));
			released.Add(Name(key));
		}

		public static void SetMouse(Vector3 pos, bool button0Down)
		{
			mousePosition = pos;
			if (button0Down) mouseDown = true;
		}

		public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }

		internal static void EndFrame()
		{
			released.Clear();
			mouseDown = false;
		}

		internal static void Clear()
		{
			held.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
			touchList = new Touch[0];
		}
	}
}
