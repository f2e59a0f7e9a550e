/*
 * Turns touches into the Steering outputs wsad, cameraRotation and jump each frame. A finger
 * claims the jump button if it hits a collider on the Jump layer, the movement joystick if it
 * begins over layer 5, or else the rotation role. Claims are kept as finger ids. A rotation finger
 * held still for over 0.35 s starts digging, while a quick tap attacks a mob, eats fungus or
 * builds a block. Touches NGUI reports as pressing a widget are ignored, and the digging ray goes
 * to Builder every frame.
 */
using UnityEngine;

public class TouchSteering : Steering 
{
	public Camera guiCamera;
	public Camera nguiCamera;
	public HudElementController joystickWSAD;
	private Vector2 joystickWSADPositionOffset;
	private Vector2 joystickWSADStartPosition = Vector2.zero;
	/// <summary>
	/// These three fields hold the fingerId owning the joystick, rotation and jump roles; -1 means
	/// no finger owns the role.
	/// </summary>
	private int joystickWSADActiveTouch = -1;
	private int joystickRotationActiveTouch = -1;
	private int jumpActiveTouch = -1;
	private string joystickWSADTag = "Joystick_WSAD";
	public GameObject joystickSprite;
	public GameObject dpadSprite;
	private SpriteRenderer joystickSpriteRenderer;
	private SpriteRenderer dpadSpriteRenderer;
	public Transform miningdicator;
	/// <summary>
	/// These three fields are kept in normalized screen coordinates.
	/// </summary>
	Vector2 cameraLastRotation = Vector2.zero;
	Vector2 cameraRotationStartPosition = Vector2.zero;
	Vector2 currentRotationOffset = Vector2.zero;
	private CharacterCollider character;
	private Map map;
	Color alphaColor = new Color (1f, 1f, 1f,0.25f);
	Color whiteColor = Color.white;

	/// <summary>
	/// While true, holding still adds no time and taps do nothing.
	/// </summary>
	public bool breakingBlocksOn;
	private RaycastHit rayHit;
	/// <summary>
	/// This is null whenever no rotation finger is down.
	/// </summary>
	private Ray? diggingRay;
	/// <summary>
	/// Counts the seconds the rotation finger has stayed within 0.02 of its start point.
	/// </summary>
	private float timeScreenIsPressed;
	public bool disableTouch;

	void Awake()
	{
		// Caches the joystick centre, compared later against normalized touch positions.
		joystickWSADPositionOffset = joystickWSAD.ScreenPositionOffset;
		RefreshSteeringOption ();
		joystickSpriteRenderer = joystickSprite.GetComponent<SpriteRenderer> ();
		dpadSpriteRenderer = dpadSprite.GetComponent<SpriteRenderer> ();
	}

	public void RefreshSteeringOption()
	{
		// A true "steering" value shows the analog joystick; false shows the d-pad and makes
		// Update snap movement to one axis.
		if (PlayerPrefsX.GetBool ("steering", true)) {
			joystickSprite.SetActive (true);
			dpadSprite.SetActive (false);
		} else {
			joystickSprite.SetActive (false);
			dpadSprite.SetActive (true);
		}
		steering = PlayerPrefsX.GetBool ("steering", true);
	}

	private bool steering;


	void Update ()
	{

		// Tests last frame's movement before the reset, showing full white after movement input
		// and 25% alpha otherwise.
		if (wsad != Vector2.zero) {
			joystickSpriteRenderer.color = whiteColor;
			dpadSpriteRenderer.color = whiteColor;
		} else {
			joystickSpriteRenderer.color = alphaColor;
			dpadSpriteRenderer.color = alphaColor;
		}

		// These outputs are rebuilt each frame, but jump persists until a release or until all
		// fingers lift.
		wsad = Vector2.zero;
		cameraRotation = Vector2.zero;
		// Holds last frame's offset, so cameraRotation becomes a per-frame delta.
		cameraLastRotation = currentRotationOffset;

		if (joystickRotationActiveTouch == -1) {
			timeScreenIsPressed = 0;
			ToolInHand.Instance.StopDigging();
			diggingRay = null;
		}

		var touches = Input.touches;

		foreach(var touch in touches)
		{
			if(UICamera.GetTouch(touch.fingerId).pressed!=null)
				continue;

			// A finger beginning on the Jump layer within 10 units sets jump; any touch ending or
			// canceled over that button clears it.
			if (Physics.Raycast (guiCamera.ScreenPointToRay (touch.position), out rayHit,10f,  1 << LayerMask.NameToLayer ("Jump"))) {
				if(jumpActiveTouch == -1 && touch.phase == TouchPhase.Began){
					jumpActiveTouch = touch.fingerId;
					jump = true;
				}
				
				if(touch.phase==TouchPhase.Ended ||  touch.phase==TouchPhase.Canceled){
					jump = false;
					jumpActiveTouch = -1;
				}

			} else {
				if (Physics.Raycast (guiCamera.ScreenPointToRay (touch.position),out rayHit,10f,  1 << 5)) {
					// A finger claims the joystick only by beginning over layer 5 while it is not
					// the rotation finger.
					if (joystickWSADActiveTouch == -1 && touch.phase == TouchPhase.Began && joystickRotationActiveTouch != touch.fingerId) {
						joystickWSADActiveTouch = touch.fingerId;
					}
					// Movement is read only while the claiming finger stays over a
					// Joystick_WSAD-tagged collider.
					if (joystickWSADActiveTouch == touch.fingerId && rayHit.transform.tag == joystickWSADTag) {
						
						
						Vector2 currentPosition = touch.position.NormalizeToScreen (guiCamera);
						Vector2 offset = currentPosition - joystickWSADPositionOffset;
						
						// Each axis has a 0.01 dead zone and a gain of 17.5, so an offset of 0.03
						// gives 0.525 and about 0.057 saturates at 1.
						if (Mathf.Abs (offset.y) <= 0.01f)
							wsad.y = 0;
						else
							wsad.y = Mathf.Clamp (offset.y * 17.5f, -1, 1);
						
						if (Mathf.Abs (offset.x) <= 0.01f)
							wsad.x = 0;
						else
							wsad.x = Mathf.Clamp (offset.x * 17.5f, -1, 1);

						// In d-pad mode, input below magnitude 0.5 is dropped and only the
						// dominant axis survives, so (0.6, 0.8) becomes (0, 0.8).
						if(!steering){
							if (wsad.magnitude < 0.5f) {
								wsad = Vector2.zero;
							}
							else if (Mathf.Abs (wsad.x) > Mathf.Abs (wsad.y))
								wsad.y = 0;
							else
								wsad.x = 0;
						}



					}
				}

				//Rotating
				if (joystickRotationActiveTouch == -1 && touch.fingerId != joystickWSADActiveTouch && touch.phase == TouchPhase.Began) 
				{ 
					// Any beginning touch that is not the joystick finger claims rotation when it
					// is free; jump touches never reach here.
					timeScreenIsPressed = 0;
					joystickRotationActiveTouch = touch.fingerId;
					cameraRotationStartPosition = touch.position.NormalizeToScreen (guiCamera);
					currentRotationOffset = Vector2.zero;
					cameraLastRotation = Vector2.zero;
				} 
				
				
				if (touch.fingerId == joystickRotationActiveTouch) 
				{ 
					// Aims through the main camera at the touch, for digging, tapping and
					// Builder's cursor.
					diggingRay = Camera.main.ScreenPointToRay (touch.position);
					currentRotationOffset = touch.position.NormalizeToScreen (guiCamera) - cameraRotationStartPosition;
					
					// Moving past 0.02 resets the still timer, so drag and dig exclude each other.
					if(currentRotationOffset.magnitude < 0.02f && !breakingBlocksOn){
						timeScreenIsPressed+=Time.deltaTime;
					} else {
						timeScreenIsPressed = 0;
					}

					// After 0.35 s still, digging runs every frame and both indicators sit at the
					// touch on guiCamera's near plane.
					if (timeScreenIsPressed > .35f) {
						ToolInHand.Instance.StartDigging();
						miningdicator.position = ToolInHand.Instance.miningdicator.position = guiCamera.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, guiCamera.nearClipPlane));
					}
					
					if (currentRotationOffset.magnitude > 0.02f)
					{
						// Offsets 0.05 then 0.07 give a 0.02 rotation, and y is inverted.
						cameraRotation = currentRotationOffset - cameraLastRotation;
						cameraRotation.y = -cameraRotation.y;
						
					}
					else
					{
						cameraRotation = Vector2.zero;
						
					}
				}
				
				//Releasing Touches
				if (touch.fingerId == joystickRotationActiveTouch) 
				{
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) 
					{ 
						joystickRotationActiveTouch = -1;
						// A tap counts when held still between 0 and 0.15 s, not breaking and not
						// paused; the first frame already adds deltaTime, so quick taps pass.
						if(timeScreenIsPressed < .15f && timeScreenIsPressed > 0 && !breakingBlocksOn && !GameStateManager.pause){
							// Priority: a Mob within 3 units takes 1 damage; otherwise held fungus
							// is eaten if hunger is below 6, costing one from the stack; otherwise
							// a block is built.
							if(diggingRay!= null && Physics.Raycast(diggingRay.Value, out rayHit, 3f,1 <<  LayerMask.NameToLayer ("Mob"))){
								rayHit.collider.SendMessage("Damage",1 ,SendMessageOptions.DontRequireReceiver);
								ToolInHand.Instance.ResetTweens();
								ToolInHand.Instance.PlayTweens();
							} else if(ToolInHand.Instance.currentItem != null && (ToolInHand.Instance.currentItem.itemName == "fungus" ||ToolInHand.Instance.currentItem.itemName == "fungusred")){
								if(GameStateManager.Instance.hunger < 6){
									GameStateManager.Instance.hunger ++;
									ToolInHand.Instance.currentItem.stackCount -=1;
									ToolInHand.Instance.currentItem.UpdateCount();
									ToolInHand.Instance.RefreshTool();
								}
							}else  {
								Builder.Instance.BuildBlock();
								ToolInHand.Instance.PlaceBlock();
							}
							// Ends any digging and clears the ray after a tap.
							ToolInHand.Instance.StopDigging();
							diggingRay = null;
							breakingBlocksOn = false;
						}
					}
				}
				
				//Movement
				if (joystickWSADActiveTouch == touch.fingerId) {

					// Releasing the joystick finger stops movement that frame.
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						joystickWSADActiveTouch = -1;
						wsad = Vector2.zero;
					}
				}
				
			}
		}
		Builder.Instance.cursorRay = diggingRay;
		// With no fingers down, every claim and jump are cleared.
		if (Input.touchCount == 0) {
			jump = false;
			timeScreenIsPressed = 0;
			joystickRotationActiveTouch = -1;
			joystickWSADActiveTouch = -1;
			jumpActiveTouch = -1;

		}

	}
	
	void LateUpdate () 
	{

	}
	

}
