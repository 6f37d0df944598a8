/*
 * Places an on-screen joystick where a left-side press lands (mouse in the Windows editor, touches
 * elsewhere) and each gameplay frame feeds the joystick's x/y to the FPS motor as a flat move
 * vector, then updates the arm. The direction queries and Update read the joystick through the
 * static GamePlayR.move, not this instance's own field. In the editor the queries also write that
 * joystick's position from WASD keys. Start must scale the screen thresholds before Update
 * compares presses against them.
 */
using UnityEngine;

public class MoveR : MonoBehaviour {

	public Joystick leftJoystick;

	private PlayerRManager playerRManager;
	private float preDragTime;
	
	private float xSS;
	private float xS;
	private Vector3 rotateVec3;

	public GUITexture joyStickBg ;
	public GUITexture joyStick ;
	[HideInInspector]
	public float xLeftJoyStick = 280 ; 
	
	private ArmR arm ; 
	private PlayerR player;

	private float xBJ = 56 ; 
	private float yBtn = 300 ; 
	
	/// <summary>
	/// In the editor, W sets y to 1 and any other frame resets y to 0, so each call overwrites y.
	/// On device, forward needs y at least 0.01 and |y| at least |x|, so a tie such as (0.5, 0.5)
	/// counts as forward.
	/// </summary>
	public bool bForward()
	{
		if( Application.platform == RuntimePlatform.WindowsEditor ) {
			if (Input.GetKey ("w")) {
				GamePlayR.move.leftJoystick.position.y = 1;
				return true;
			}
			
			GamePlayR.move.leftJoystick.position.y = 0;
			return false;
		}
		if (GamePlayR.move.leftJoystick.position.y >= 0.01f &&    
		    Mathf.Abs(GamePlayR.move.leftJoystick.position.y) >= Mathf.Abs(GamePlayR.move.leftJoystick.position.x)) 
		{
			return true;
		}
		return false;
	}
	public bool bBack()
	{
		if( Application.platform == RuntimePlatform.WindowsEditor ) {
			if (Input.GetKey ("s")) {
				GamePlayR.move.leftJoystick.position.y = -1;
				return true;
			}
			
			GamePlayR.move.leftJoystick.position.y = 0;
			return false;
		}
		if (GamePlayR.move.leftJoystick.position.y <= -0.01f && 
		    Mathf.Abs(GamePlayR.move.leftJoystick.position.y) >= Mathf.Abs(GamePlayR.move.leftJoystick.position.x)) 
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Left and right need |x| strictly greater than |y|, the complement of the forward/back test,
	/// so a diagonal stick reports only one axis.
	/// </summary>
	public bool bLeft()
	{
		if( Application.platform == RuntimePlatform.WindowsEditor ) {
			if (Input.GetKey ("a")) {
				GamePlayR.move.leftJoystick.position.x = -1;
				return true;
			}
			
			GamePlayR.move.leftJoystick.position.x = 0;
			return false;
		}
		if (GamePlayR.move.leftJoystick.position.x <= -0.01f  && 
		    Mathf.Abs(GamePlayR.move.leftJoystick.position.y) < Mathf.Abs(GamePlayR.move.leftJoystick.position.x) ) 
		{
			return true;
		}
		return false;
	}
	public bool bRight()
	{
		if( Application.platform == RuntimePlatform.WindowsEditor ) {
			if (Input.GetKey ("d")) {
				GamePlayR.move.leftJoystick.position.x = 1;
				return true;
			}
			
			GamePlayR.move.leftJoystick.position.x = 0;
			return false;
		}
		if (GamePlayR.move.leftJoystick.position.x >= 0.01f   &&
		    Mathf.Abs(GamePlayR.move.leftJoystick.position.y) < Mathf.Abs(GamePlayR.move.leftJoystick.position.x)) 
		{
			return true;
		}
		return false;
	}
	void Start () {
		player = PlayerRManager.GetPlayer() ; 
		arm = GameObject.FindGameObjectWithTag ("Games").GetComponent<ArmR> () ; 

		// Scales base-resolution values to the screen: xLeftJoyStick and xBJ by AdjustGui.xScale,
		// yBtn by height/480, so a 960-pixel-tall screen gives yBtn 600.
		xLeftJoyStick *= AdjustGui.xScale ; 
		
		xSS = xS = 800f / Screen.width ; 

		xBJ *= AdjustGui.xScale ; 
		yBtn *= Screen.height / 480f ; 
	}
	void Update()
	{
		// Outside GAMEPLAY nothing runs, including the motor move and the arm update.
		if(GameR.gameState != GameState.GAMEPLAY) return;
		if( Application.platform == RuntimePlatform.WindowsEditor ) {
			if( Input.GetMouseButtonDown(0)) {
				Vector2 pos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				// A press spawns the joystick only left of GamePlayR.move's xLeftJoyStick, below
				// yBtn and off the camera slider.
				if( pos.x > GamePlayR.move.xLeftJoyStick ) return ; 
				if( pos.y > yBtn ) return ; 
				if( CameraSliderClick.bClickCameraSlider ) return ; 
				Rect  r;
				r = joyStickBg.pixelInset ; 
				// Centres the texture on the press by subtracting half its size, e.g. a 100-wide
				// background pressed at x 200 starts at 150.
				r.x = pos.x - r.width * 0.5f ; 
				r.y = pos.y - r.height * 0.5f ; 
				joyStickBg.pixelInset = r ; 
				r = joyStick.pixelInset ;
				r.x = pos.x - r.width * 0.5f ; 
				r.y = pos.y - r.height * 0.5f ; 
				joyStick.pixelInset = r ; 
				leftJoystick.JoystickAdjust();
				joyStickBg.gameObject.SetActive(true);
				joyStick.gameObject.SetActive(true);
				
			}else {
				// In the editor every frame without a fresh click resets the joystick.
				leftJoystick.ResetJoystick();
			}
			
		} else {			
			for( int i=0;i<Input.touchCount;i++) {
				Touch touch = Input.GetTouch(i);
				// Touches outside the region are skipped, so they neither place nor release the
				// joystick.
				if( touch.position.x > GamePlayR.move.xLeftJoyStick ) { continue; }
				if( touch.position.y > yBtn ) continue ; 
				if( CameraSliderClick.bClickCameraSlider ) continue ; 
				
				if( touch.phase == TouchPhase.Began ) {
					Rect  r;
					r = joyStickBg.pixelInset ; 
					Vector2 pos = Input.GetTouch(i).position ;
					r.x = pos.x - r.width * 0.5f ; 
					r.y = pos.y - r.height * 0.5f ; 
					joyStickBg.pixelInset = r ; 
					r = joyStick.pixelInset ;
					r.x = pos.x - r.width * 0.5f ; 
					r.y = pos.y - r.height * 0.5f ; 
					joyStick.pixelInset = r ; 
					leftJoystick.JoystickAdjust();
					joyStickBg.gameObject.SetActive(true);
					joyStick.gameObject.SetActive(true);
				}
				else if( touch.phase == TouchPhase.Ended ) {
					// A qualifying touch ending hides both textures and resets the joystick.
					joyStickBg.gameObject.SetActive(false);
					joyStick.gameObject.SetActive(false);
					leftJoystick.ResetJoystick();
				}
			}
		}
		
		// Joystick x drives sideways motion and joystick y drives z, with no vertical component.
		PlayUI.playUIScript.FPSmotor.Move(new Vector3(GamePlayR.move.leftJoystick.position.x,0,GamePlayR.move.leftJoystick.position.y));
		
		arm.UpdateArm () ; 
	}
	
	public void FingerGestures_OnFingerMove(DragGesture gesture)
	{
	}	
	public void OnFingerDown(FingerDownEvent ee)
	{
	}
}
