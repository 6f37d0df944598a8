using UnityEngine;

/// <summary>
/// On the Player: walks it through its CharacterController, and a finger dragged on the right of
/// the screen turns it (yaw) and its camera (pitch) by the aim sensitivity and smoothing.
/// </summary>
public class FPSController : MonoBehaviour
{
	public float speed = 3f;
	public Transform cam;
	public float maxPitch = 60f;

	private CharacterController controller;
	private float yawLeft = 0;
	private float pitch = 0;
	private float targetPitch = 0;

	void Start ()
	{
		controller = GetComponent<CharacterController> ();
		if (!cam) {
			cam = GetComponentInChildren<Camera> ().transform;
		}
	}

	public void Move (Vector3 dir)
	{
		controller.Move (transform.TransformDirection (dir) * speed * Time.deltaTime);
	}

	void Update ()
	{
		if (GameR.gameState != GameState.GAMEPLAY) {
			return;
		}
		if (!CameraSliderClick.bClickCameraSlider) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);
				if (touch.position.x <= GamePlayR.move.xLeftJoyStick || touch.phase != TouchPhase.Moved) {
					continue;
				}
				// One pixel of drag is sensitivityValue degrees.
				yawLeft += touch.deltaPosition.x * GameR.sensitivityValue;
				targetPitch = Mathf.Clamp (targetPitch - touch.deltaPosition.y * GameR.sensitivityValue, -maxPitch, maxPitch);
			}
		}

		// Each frame goes part of the way to the target, faster for a larger smoothSpeed.
		float t = Mathf.Clamp01 (GameR.smoothSpeed * 10f * Time.deltaTime);
		float yawStep = yawLeft * t;
		yawLeft -= yawStep;
		transform.Rotate (0, yawStep, 0);

		pitch = Mathf.Lerp (pitch, targetPitch, t);
		Vector3 e = cam.localEulerAngles;
		e.x = pitch;
		cam.localEulerAngles = e;
	}
}
