/*
 * Turns up to two touches into on-screen analog sticks that drive the player. SwipeCreate records
 * each touch's start and shows its circle and nob. FixedUpdate then measures the finger's offset
 * from that start, clamps it, moves the nob and sends a scaled force to Player.HandleInput. A
 * touch that starts at local x above zero passes 1 as the first argument (mode 1), and only one
 * slot may hold that mode at a time; other touches pass 0. After release the nob eases back and
 * the controls fade out.
 */
using UnityEngine;

/// <summary>
/// Form hud input.
/// </summary>
public class FormHudInput : MonoBehaviour 
{
	#region Not Inspector

		#region Constants
		public const float LARGE_SCREEN_CONTROLLER_MOD = 0.75f;
		public const float MOUSEWHEEL_SPEED = 10f;
		public const float TOUCH_DIST_FOR_RAY = 0.3f;
		public const float PINCH_MOVE_SPEED = 1f;
		public const float MAX_PINCH_MOMENTUM = 0.5f;
		public const float HALLWAY_CENTER_MULT = 1f;
		public const float DEFAULT_MAX_NOB_OFFSET = 1.45f;
		public const float ANALOG_AREA_PIC_FADE_SPEED = 4f;
		public const float ANALOG_MAX_FADE = 60f;
		#endregion

		/// <summary>
		/// Static so IsScaleNob can report it without an instance.
		/// </summary>
		private static bool bScaleNob;
		
		public static bool bPaused = false;
		
		#region --Functions--
		private delegate void ControlOneBool(bool Boolean);
		/// <summary>
		/// Start clears this before subscribing, so only the most recently started instance is
		/// switched by InputState.
		/// </summary>
		private static event ControlOneBool evnt_InputState;

		// func: handling the pause event
		private void SetState(bool bState)
		{
			// Unity makes a destroyed component compare equal to null, so this skips a handler
			// left on a destroyed object.
			if(null != this)
			{
				gameObject.active = bState;
			}
		}
		#endregion

		/// <summary>
		/// -1 when no slot holds mode 1; otherwise the index of the slot that does.
		/// </summary>
		int nTouchUsingAttack = -1;
		Vector3[] mTouchOffsets = new Vector3[2];
		Vector3[] mAnalogInitPos = new Vector3[2];
		
		Vector3[] mAnalogNobOffset = new Vector3[2];
		bool[] mAnalogPressed = new bool[2];
		
		public float fSpeed = 3f;
		/// <summary>
		/// Release progress per slot: 0 while pressed, 1 once the controls are hidden.
		/// </summary>
		float[] fLerpMulti = new float[2];
		/// <summary>
		/// Index 0 holds the inspector objects, index 1 the clones made in Start.
		/// </summary>
		Transform[] AnalogCenterArry = new Transform[2];
		Transform[] AnalogCircleArry = new Transform[2];
		Vector3[] AnalogCircleVectorArry = new Vector3[2];
		Transform[] AnalogNobArry = new Transform[2];
		Vector3[] AnalogNobVectorArry = new Vector3[2];
		
		bool[] renderOn = new bool[2];
	#endregion
	
	#region Inspector
		public Player AmoebaController;
		
		public HudTouch SwipeTouch;
		public Camera GuiCamera;
		public Transform AnalogCenter;
		public Transform AnalogCircle;
		public Transform AnalogNob;

		public enum eMoveStyle
		{
			None = 0,
			Analog
		}
		
		/// <summary>
		/// Stays None until SwipeCreate accepts a touch, and while it does, FixedUpdate skips the
		/// sticks.
		/// </summary>
		eMoveStyle MoveStyle;
		
		public float AnalogMoveSpeed;
		float MAX_NOB_OFFSET;

	#endregion
	

	/// <summary>
	/// Awake this instance.
	/// 
	/// Important to note, we are assuming awake is always called before start
	/// </summary>
	void Awake()
	{
		bScaleNob = false;
		
		// Example: 2048 pixels at 264 dpi is about 7.8 inches and scales the controls; 1080 at 400
		// dpi is 2.7 and does not.
		float deviceWidthInches = Screen.width / Screen.dpi;
		
		if(deviceWidthInches > 5)
		{	
			bScaleNob = true;
			Debug.Log("Scaling Nobs!!");
		}
		
		if(bScaleNob)
		{
			if(null != AnalogCircle)
			{
				Vector3 scale = AnalogCircle.transform.localScale;
				scale.x *= FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
				scale.y *= FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
				AnalogCircle.transform.localScale = scale;
			}
				
			if(null != AnalogNob)
			{
				Vector3 scale = AnalogNob.transform.localScale;
				scale.x *= FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
				scale.y *= FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
				AnalogNob.transform.localScale = scale;
			}
			
			// 1.45 × 0.75 = 1.0875.
			MAX_NOB_OFFSET = DEFAULT_MAX_NOB_OFFSET * FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
			
		}
		else
		{
			MAX_NOB_OFFSET = DEFAULT_MAX_NOB_OFFSET;
		}
		
	}
	
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		
		evnt_InputState = null;
		evnt_InputState += this.SetState;
		
		
		// Without a player Start returns early, and FixedUpdate calls Start again each step until
		// a player exists.
		AmoebaController = GameManager.GetPlayer();
	
		if(!AmoebaController)
		{
			return;
		}
		
		Gui.Forms[(int)Gui.eForm.MoveSwipe] = transform;

			
		AnalogCenterArry[0] = AnalogCenter;
		AnalogCenterArry[1] = ((GameObject)Instantiate(AnalogCenter.gameObject)).transform;
		AnalogCenterArry[1].parent = AnalogCenterArry[0].parent;
		
		AnalogCircleArry[0] = AnalogCircle;
		// The circle must be child 0 of AnalogCenter for the cloned circle to be found.
		AnalogCircleArry[1] = AnalogCenterArry[1].GetChild(0);
		AnalogCircleArry[1].parent = AnalogCenterArry[1];
		
		AnalogNobArry[0] = AnalogNob;
		AnalogNobArry[1] = ((GameObject)Instantiate(AnalogNob.gameObject)).transform;
		AnalogNobArry[1].parent = AnalogNobArry[0].parent;
		
		fLerpMulti[0] = 0;
		fLerpMulti[1] = 0;
		
		for(int i = 0; i < 2; i++)
		{
			AnalogNobArry[i].GetComponent<MeshRenderer>().enabled = false;
			AnalogCircleArry[i].GetComponent<MeshRenderer>().enabled = false;
		}

	}
	
	#region Update
	void FixedUpdate()
	{
		if(!AmoebaController)
		{
			Start();
			return;
		}
		
		#region Debug Keyboard Input
		
		// W wins over S and A over D because of the else branches.
		if(Input.GetKey(KeyCode.W))
		{
			AmoebaController.HandleInput(0, 0, 4);
		}
		else if(Input.GetKey(KeyCode.S))
		{
			AmoebaController.HandleInput(0, 0, -4);
		}
		
		if(Input.GetKey(KeyCode.A))
		{
			AmoebaController.HandleInput(0, -4, 0);
		}
		else if(Input.GetKey(KeyCode.D))
		{
			AmoebaController.HandleInput(0, 4, 0);
		}
		#endregion
		
		for(int i = 0; i < 2; i++)
		{
			#region While Analog is Down
			if(MoveStyle == eMoveStyle.Analog)
			{
				if(SwipeTouch.GetTouchTransform(i) && mAnalogPressed[i])
				{
					if(!renderOn[i])
					{
						renderOn[i] = true;
						AnalogCircleArry[i].GetComponent<MeshRenderer>().enabled = true;
						AnalogNobArry[i].GetComponent<MeshRenderer>().enabled = true;
					}
					
					// Calculate offset
					Vector3 thumbPad = SwipeTouch.GetTouchTransform(i).localPosition;
					// Example: start (1,0,0) and finger (3,0,0) give (2,0,0); length 2 exceeds
					// 1.45, so it becomes (1.45,0,0).
					mAnalogNobOffset[i] = thumbPad - mAnalogInitPos[i];
					
					if(mAnalogNobOffset[i].magnitude > MAX_NOB_OFFSET)
					{
						mAnalogNobOffset[i] = mAnalogNobOffset[i].normalized * MAX_NOB_OFFSET;
					}
				}
				else
				{
					// Not pressed: the offset shrinks 10% per step, leaving about 35% after 10
					// steps.
					mAnalogNobOffset[i] *= 0.9f;
				}


				AnalogNobArry[i].position = AnalogCircleArry[i].position + mAnalogNobOffset[i];
	
				// A full deflection gives ±AnalogMoveSpeed; half the maximum gives half.
				float xForce = (mAnalogNobOffset[i].x / MAX_NOB_OFFSET)* AnalogMoveSpeed;
				float yForce = (mAnalogNobOffset[i].y / MAX_NOB_OFFSET)* AnalogMoveSpeed;
				
				if(mAnalogPressed[i])
				{
					if(Input.touchCount > i || Input.GetMouseButton(0))
					{
						if(mAnalogInitPos[i].x > 0)
						{
							if(nTouchUsingAttack == -1 || nTouchUsingAttack == i)
							{
								nTouchUsingAttack = i;
								
								AmoebaController.HandleInput(1, xForce, yForce);
							}
							else
							{
								mAnalogPressed[i] = false;
							}
						}
						else
						{
							AmoebaController.HandleInput(0, xForce, yForce);
						}
					}
					else
					{
						mAnalogPressed[i] = false;
					}
				}
			}
			#endregion
			
			#region Reset Analog Center When Finger Up
			// Also frees mode 1 if this slot held it.
			if(fLerpMulti[i] < 1 && !mAnalogPressed[i])
			{
				if(nTouchUsingAttack == i)
				{
					nTouchUsingAttack = -1;
				}
				
				// Time.deltaTime here is the fixed step; at 0.02 s each step adds 0.08, reaching 1
				// after 13 steps.
				fLerpMulti[i] = Mathf.Clamp(fLerpMulti[i] + Time.deltaTime * FormHudInput.ANALOG_AREA_PIC_FADE_SPEED, 0, 1);
			 

				AnalogCenterArry[i].localPosition = mAnalogInitPos[i] + AnalogCircleVectorArry[i] * fLerpMulti[i] * FormHudInput.ANALOG_MAX_FADE;
				
				if(fLerpMulti[i] == 1)
				{
					AnalogCircleArry[i].GetComponent<MeshRenderer>().enabled = false;
					AnalogNobArry[i].GetComponent<MeshRenderer>().enabled = false;
					renderOn[i] = false;
				}
			}
			#endregion
		}
		
		if (AmoebaController != null)
		{
			// really dirty for now, first day we need power up music
			BasicItem heldItem = AmoebaController.GetCurrentItem();
			if(heldItem != null)
			{
				// Exact type match; the loop setting is 0.4 while any slot holds mode 1, else 0.
				if(heldItem.GetType() == typeof(SpeedMutation))
				{
					if(nTouchUsingAttack != -1)
					{
						Sound.ModifyGenericSoundLoopSetting(Sound.eSoundID.eSpeedMutationLoop, 0.4f);
					}
					else
					{
						Sound.ModifyGenericSoundLoopSetting(Sound.eSoundID.eSpeedMutationLoop, 0.0f);
					}
				}
			}
		}
		
	}
	#endregion

	#region Create Event

	void SwipeCreate(int touchID)
	{
		// Slots 0 and 1 only; higher ids are ignored.
		if(touchID > 1)
		{
			return;
		}
		
			mTouchOffsets[0] = SwipeTouch.GetTouchTransform(touchID).localPosition;
		mTouchOffsets[1] = mTouchOffsets[0];
		

			mAnalogInitPos[touchID] = SwipeTouch.GetTouchTransform(touchID).localPosition;

			mAnalogNobOffset[touchID] = Vector3.zero;

			// A positive-x touch is rejected while the other slot holds mode 1 and no mouse button
			// is down; setting fLerpMulti to 1 skips its release animation.
			if(!Input.GetMouseButton(0) && nTouchUsingAttack != -1 && nTouchUsingAttack != touchID &&  mAnalogInitPos[touchID].x > 0)
			{
				mAnalogPressed[touchID] = false;
				
				fLerpMulti[touchID] = 1;
			}
			else
			{
			
				mAnalogPressed[touchID] = true;
				
				fLerpMulti[touchID] = 0;
	 	
				AnalogCircleVectorArry[touchID] = Vector3.Normalize(SwipeTouch.GetTouchTransform(touchID).position - GuiCamera.transform.position);
				AnalogNobVectorArry[touchID] = AnalogCircleVectorArry[touchID];
				
				AnalogCenterArry[touchID].localPosition = mAnalogInitPos[touchID] + AnalogCircleVectorArry[touchID] * fLerpMulti[touchID] * FormHudInput.ANALOG_MAX_FADE;
				
				MoveStyle = eMoveStyle.Analog;
			}
	}
	
	void TouchUp(int touchId)
	{
		if(touchId > 1)
		{
			return;
		}
		
		// Only clears the flag; FixedUpdate does the rest.
		mAnalogPressed[touchId] = false;
	}
	#endregion

	public static void InputState(bool bState)
	{
		// Does nothing until some instance has run Start.
		if(evnt_InputState != null)
		{
			evnt_InputState(bState);
		}
	}
	
	public static bool IsScaleNob()
	{
		return bScaleNob;
	}
}
