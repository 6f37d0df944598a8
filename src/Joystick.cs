using UnityEngine;

/// <summary>
/// The left stick. MoveR places its textures where a finger lands and calls JoystickAdjust; this
/// follows that finger and turns its offset from the centre into position, -1..1 on each axis.
/// </summary>
public class Joystick : MonoBehaviour
{
	public Vector2 position;

	/// <summary>
	/// Pixels from the centre that give a full deflection.
	/// </summary>
	public float radius = 60f;

	private Vector2 center;
	private int fingerId = -1;

	public void JoystickAdjust ()
	{
		Rect r = GamePlayR.move.joyStickBg.pixelInset;
		center = new Vector2 (r.x + r.width * 0.5f, r.y + r.height * 0.5f);
		position = Vector2.zero;
		// The finger is the one that has just touched down nearest the new centre.
		fingerId = -1;
		float best = float.MaxValue;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			float d = Vector2.Distance (touch.position, center);
			if (touch.phase == TouchPhase.Began && d < best) {
				best = d;
				fingerId = touch.fingerId;
			}
		}
	}

	public void ResetJoystick ()
	{
		position = Vector2.zero;
		fingerId = -1;
	}

	void Update ()
	{
		if (fingerId < 0) {
			return;
		}
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			if (touch.fingerId != fingerId) {
				continue;
			}
			Vector2 offset = touch.position - center;
			if (offset.magnitude > radius) {
				offset = offset.normalized * radius;
			}
			position.x = offset.x / radius;
			position.y = offset.y / radius;

			// The knob follows the finger inside the ring.
			Rect r = GamePlayR.move.joyStick.pixelInset;
			r.x = center.x + offset.x - r.width * 0.5f;
			r.y = center.y + offset.y - r.height * 0.5f;
			GamePlayR.move.joyStick.pixelInset = r;
			return;
		}
		ResetJoystick ();
	}
}
