using UnityEngine;

/// <summary>
/// Scales the code's screen sizes, made for a screen 800 pixels wide.
/// </summary>
public class AdjustGui
{
	public static float xScale {
		get {
			return Screen.width / 800f;
		}
	}
}
