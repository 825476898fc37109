/*
 * Drives a two-part sliding door and two light overlays on child renderers. Trigger callbacks open
 * the door when an unlocked Player enters and close it when a Player leaves. Move lerps both
 * halves over eleven 0.02 s steps, while DoorLightTop and DoorLightBot animate texture scale and
 * offset. The light coroutines are started by name through TopOpen and BotOpen, so a new request
 * can stop the one already running. fTopLit and fBotLit keep each light's progress between calls:
 * 2 is fully open and hidden, -1 is fully dark with opaqueMat, and 0 to 1 is mid-animation.
 */
using UnityEngine;
using System.Collections;

public class MuscleDoor : MonoBehaviour {

	public Material opaqueMat;// what mat to use for blank lit region
	public Transform topDoor;
	public Transform botDoor;
	public Transform topFore;
	public Transform botFore;
	public Transform botLight;// the light displaying lit doorway area
	public Transform topLight;// the light displaying lit doorway area
	public bool bTopStartsLit;
	public bool bBotStartsLit;
	public bool bIsLocked;

	private float fTopLit;
	private float fBotLit;

	/// <summary>
	/// Index 0 is the botLight child and index 1 the topLight child; the materials are kept from
	/// Start so they can be put back after closing swaps in opaqueMat.
	/// </summary>
	Material [] myMaterials = new Material[2];
	Renderer [] myRenderers = new Renderer[2];
	private Vector3 vClosedPositionTop;
	private Vector3 vClosedPositionBot;
	
	private Player thePlayer;
	private WaitForSeconds WfS = new WaitForSeconds( 0.02f );
	/// <summary>
	/// Door position from 0 (at the fore points) to 10 (closed); Move stops once it reaches -1 or
	/// 11.
	/// </summary>
	private float fDoorStep;

	/// <summary>
	/// Looks the player up from GameManager once and caches it.
	/// </summary>
	Player GetPlayer{
		get{
			if( thePlayer == null )
				thePlayer = GameManager.FindMe().MyPlayer;
			return thePlayer;
		}
	}

	/// <summary>
	/// Restarts from the inspector flags: stops everything, slides the doors closed and, with bSkip
	/// set, snaps each light to its end state without animating.
	/// </summary>
	public void ResetDaDoorz(){
		fTopLit = bTopStartsLit ? 2f : -1f;
		fBotLit = bBotStartsLit ? 2f : -1f;
		StopAllCoroutines();

		StartCoroutine( "Move", true );// door closed

		if( fBotLit > 0f )
			StartCoroutine( BotOpen( true, true ) );// lights off
		else
			StartCoroutine( BotOpen( false, true  ) );

		if( fTopLit > 0f ) 
			StartCoroutine( TopOpen( true, true ) );// lights off
		else
			StartCoroutine( TopOpen( false, true  ) );


	}
	
	// Use this for initialization
	void Start () {
		if( opaqueMat == null ){
			opaqueMat = (Material)Resources.Load( "Materials/superBlack" );
		}
		// If there is no botLight child the renderers stay null and the light coroutines exit at
		// once; when it exists, a topLight child is required too.
		Transform theChild = transform.FindChild( "botLight" );
		if( theChild ){// if NO lights shut this off
			myRenderers[0] = theChild.renderer;
			myRenderers[1] = transform.FindChild("topLight").renderer;
		
			myMaterials[0] = myRenderers[0].material;
			myMaterials[1] = myRenderers[1].material;
		}
		
		// Closed positions must be captured before ResetDaDoorz runs, because Move lerps toward
		// them.
		vClosedPositionBot = botDoor.position;
		vClosedPositionTop = topDoor.position;

		ResetDaDoorz();
		
	}

	/// <summary>
	/// Locks before closing so a Player entering the trigger afterwards cannot reopen it, then
	/// notifies the boss manager, which must be a HeartManager when present.
	/// </summary>
	public void ForceCloseAndLock(){
		Lock();
		Close();

		if( null != BossManager.instance )
			((HeartManager)BossManager.instance).MovedToNextRoom();
	}
	public void Lock(){
		bIsLocked = true;
	}
	public void UnLock(){
		bIsLocked = false;
	}

	/// <summary>
	/// True when the player lies on the side that transform.right points to, meaning the xy dot
	/// product is zero or more.
	/// </summary>
	bool IsAbove(){
		return Vector2.Dot( this.transform.right, (GetPlayer.transform.position - transform.position).normalized ) >= 0f ? true : false;
	}

	struct paramStruct{
		public bool bOpen;
		public bool bSkip;
	}

	/// <summary>
	/// Stops any running DoorLightBot, waits one frame, then restarts it by name; StartCoroutine
	/// with a string takes only one argument, so both flags travel in a paramStruct.
	/// </summary>
	IEnumerator BotOpen( bool bOpen, bool bSkip = false ){
		StopCoroutine("DoorLightBot");
		yield return null;
		paramStruct theStruct = new paramStruct();
		theStruct.bOpen = bOpen;
		theStruct.bSkip = bSkip;
		StartCoroutine( "DoorLightBot", theStruct );
	}

	IEnumerator TopOpen( bool bOpen, bool bSkip = false ){
		StopCoroutine("DoorLightTop");
		yield return null;
		paramStruct theStruct = new paramStruct();
		theStruct.bOpen = bOpen;
		theStruct.bSkip = bSkip;
		StartCoroutine( "DoorLightTop", theStruct );
	}

	public void Open () {
		StartCoroutine("Move", false);

		if( botLight ){
			StartCoroutine( BotOpen( true ) );
		}
		if( topLight ){
			StartCoroutine( TopOpen( true  ) );
			
		}
	}
	/// <summary>
	/// When IsAbove is true only the bottom light is darkened, otherwise only the top one; the
	/// else-if repeats the check as its negation.
	/// </summary>
	public void Close () {
		StopCoroutine("Move");
		StartCoroutine("Move", true);
		if( IsAbove() ){
			if( botLight ){
				StartCoroutine( BotOpen( false ) );
			}
		}else if ( !IsAbove() ) {
			if( topLight ){
				StartCoroutine( TopOpen( false  ) );
			}
		}
	}
	
	/// <summary>
	/// Stopping everything first cancels a closing Move and any light fade before Open restarts
	/// them.
	/// </summary>
	void OnTriggerEnter (Collider other) {

		if( !bIsLocked && other.GetComponent<Player>() ){
			StopAllCoroutines();
			Open();
		}
	}

	/// <summary>
	/// Opening scrolls the texture up 0.1 per frame from a dark state until i passes 0, runs i from
	/// 0 to 1 in 0.01 steps, then hides the renderer. Closing clamps i to 1, runs it down below 0,
	/// then scrolls down until i reaches -1 while showing opaqueMat. Starting from fTopLit lets a
	/// reversed request continue from the current point.
	/// </summary>
	IEnumerator DoorLightTop( paramStruct theStruct ){
		bool bOpen = theStruct.bOpen;
		bool bSkip = theStruct.bSkip;
		
		float i = fTopLit;
		float fStep = 0.01f;
		if( !bOpen )
			fStep *= -1f;
		Material matToScroll;
		if( myRenderers[1] ){
			myRenderers[1].enabled = true;
			myRenderers[1].material = myMaterials[1];
			matToScroll = myRenderers[1].material;
			
		}else
			yield break;	
		
		// vary ZOOM based on percentage
		if( !bSkip ){
			Vector2 offset;
			if( bOpen ){
				offset = matToScroll.GetTextureOffset("_MainTex");
				while ( i <= 0f ){
					i += fStep * 10f;
					fTopLit = i;
					offset.y += 0.02f;// need for scroll in reverse
					matToScroll.SetTextureOffset ("_MainTex", offset );
					yield return null;
				}
			}else{
				// A finished opening leaves fTopLit at 2, so it is clamped to start the fade at 1.
				if( i > 1f ){
					i = 1f;
					fTopLit = i;
				}
			}	
			
			while ( i >= 0f && i <= 1f ){
				// Progress is inverted: i rising from 0 to 1 passes 1 down to 0.
				SetMaterialForStep( ref matToScroll, 1f- i );
				
				i += fStep;
				fTopLit = i;
				yield return null;
			}
			
			if( !bOpen ){
				offset = matToScroll.GetTextureOffset("_MainTex");
				while ( i > -1f ){
					i += fStep * 10f;
					fTopLit = i;
					offset.y -= 0.1f;// need for scroll in reverse
					matToScroll.SetTextureOffset ("_MainTex", offset );
					myRenderers[1].material = opaqueMat;
					yield return null;
				}
				i = -1f;
				fTopLit = i;
			}else{
				fTopLit = 2f;
				myRenderers[1].enabled = false;// dont even worry about it!!
			}
		}else{// skip
			if( bOpen ){
				myRenderers[1].enabled = false;// dont even worry about it!!
				fTopLit = 2f;
			}else{
				fTopLit = -1f;
				myRenderers[1].material = opaqueMat;
			}
		}
	}
	
	/// <summary>
	/// Same sequence as DoorLightTop, applied to renderer index 0 and fBotLit.
	/// </summary>
	IEnumerator DoorLightBot( paramStruct theStruct ){
		bool bOpen = theStruct.bOpen;
		bool bSkip = theStruct.bSkip;

		float i = fBotLit;
		float fStep = 0.01f;
		if( !bOpen )
			fStep *= -1f;
		Material matToScroll;
		if( myRenderers[0] ){
			myRenderers[0].enabled = true;
			myRenderers[0].material = myMaterials[0];
			matToScroll = myRenderers[0].material;
			
		}else
			yield break;	

	
		// vary ZOOM based on percentage
		if( !bSkip ){
			Vector2 offset;
			if( bOpen ){
				offset = matToScroll.GetTextureOffset("_MainTex");
				while ( i <= 0f ){
					i += fStep * 10f;
					fBotLit = i;
					offset.y += 0.02f;// need for scroll in reverse
					matToScroll.SetTextureOffset ("_MainTex", offset );
					yield return null;
				}
			}else{
				if( i > 1f ){
					i = 1f;
					fBotLit = i;
				}
			}	

			while ( i >= 0f && i <= 1f ){
				SetMaterialForStep( ref matToScroll, 1f- i );
				
				i += fStep;
				fBotLit = i;
				yield return null;
			}
			if( !bOpen ){
				offset = matToScroll.GetTextureOffset("_MainTex");
				while ( i > -1f ){
					i += fStep * 10f;
					fBotLit = i;
					offset.y -= 0.1f;// need for scroll in reverse
					matToScroll.SetTextureOffset ("_MainTex", offset );
					myRenderers[0].material = opaqueMat;
					yield return null;
				}
				i = -1f;
				fBotLit = i;
			}else{
				fBotLit = 2f;
				myRenderers[0].enabled = false;// dont even worry about it!!
			}
		}else{// skip
			if( bOpen ){
				myRenderers[0].enabled = false;// dont even worry about it!!
				fBotLit = 2f;
			}else{
				fBotLit = -1f;
				myRenderers[0].material = opaqueMat;
			}
		}
	}

	/// <summary>
	/// Scale is 3^((p - 0.4) * 5), so p = 0.4 gives scale 1 and offset (0, 0), p = 0 gives 1/9, and
	/// p = 1 gives 27 with offset (-13, -26). The y offset is 1 - scale and the x offset is half of
	/// that.
	/// </summary>
	void SetMaterialForStep( ref Material theMat, float fProgress ){
		const float fBaseFactor = 3;// size of the scale when texture is gone!
		const float fNormalizer = 5;// normalize the calc to our single unit run section
		const float fPercUntilFullScale = .4f; //normalize calc from .4 to 1

		// calc for equations
		float fSizeOffset = Mathf.Pow( fBaseFactor, (fProgress - fPercUntilFullScale)* fNormalizer );

		// inverse offset equ
		float topDim = -fSizeOffset + 1;// top positive end y = mx + b
		float botDim = topDim / 2f;// bot dim = ax+b     --accessing the lowest point for y

		// copy of our VALS
		theMat.SetTextureScale ("_MainTex", new Vector2( fSizeOffset, fSizeOffset ));
		theMat.SetTextureOffset ("_MainTex", new Vector2( botDim, topDim ) );
	}

	/// <summary>
	/// Closes on any Player exit, whether or not the door is locked.
	/// </summary>
	void OnTriggerExit (Collider other) {
		if( other.GetComponent<Player>() ){
			StopCoroutine("Move");
			Close();

		}
	}

	/// <summary>
	/// bMoveIn true counts up toward the closed positions and ends at 11; false counts down toward
	/// the fore points and ends at -1. For example, opening from closed resets 11 to 10 and lerps t
	/// = 1.0, 0.9 ... 0.0, eleven steps.
	/// </summary>
	IEnumerator Move( bool bMoveIn ){
		int mod = bMoveIn ? 1 : -1;

		// Steps back from a finished end value so the loop runs again when the direction reverses.
		if( fDoorStep == -1f ){
			fDoorStep = 0f;
		}else if( fDoorStep == 11f ){
			fDoorStep = 10f;
		}

			while( fDoorStep != -1f && fDoorStep != 11f ){
			topDoor.position = Vector3.Lerp( topFore.position, vClosedPositionTop , fDoorStep / 10f);
			botDoor.position = Vector3.Lerp( botFore.position, vClosedPositionBot , fDoorStep / 10f);
			
			fDoorStep+= mod;
			yield return WfS;
		}
	}
}
