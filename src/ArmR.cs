using UnityEngine;

/// <summary>
/// The hip crosshair: its four arms sit lSize from the centre (set from the gloves by StartGame).
/// </summary>
public class ArmR : MonoBehaviour
{
	public static float lSize = 20f;

	public Transform up, down, left, right;

	public void UpdateArm ()
	{
		up.localPosition = new Vector3 (0, lSize, 0);
		down.localPosition = new Vector3 (0, -lSize, 0);
		left.localPosition = new Vector3 (-lSize, 0, 0);
		right.localPosition = new Vector3 (lSize, 0, 0);
	}
}
