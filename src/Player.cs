/*
 * Controls the player in a Unity scene. It loads saved progress into Data, builds the
 * path-specific special, and turns touch input into movement forces and attacks. It also tracks
 * cells, which serve as both health and experience. Damage runs from TakeDamage through shields
 * and defense multipliers into Data.Cells, and the resulting tier decides between devolving,
 * recovering and dying; AwardCells runs the same tier math upward into evolution. Other code
 * reaches the player through the static wrappers at the bottom, which invoke private static events
 * that SetupDelegates binds to this instance in Start. Most saves are batched through QueueSave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : GameInputListener
{
	public ShieldManager MyShieldManager;
	/// <summary>
	/// The item whose effect is running. UseItem ends the previous one before replacing it, and
	/// FinishUseItem clears it when the item's duration runs out.
	/// </summary>
	private BasicItem CurrentItem;
	public PlayerInfo Info;
	public PlayerGameData Data; //filled out when game starts
	public PlayerSpecial Special;
	/// <summary>
	/// Damage counted only when the current item or a minion reports the hit through
	/// PlayerTookDamage. IncrementDamageTaken caps it at MaxRecoverableDamage.
	/// </summary>
	public int nDamageTaken;
	/// <summary>
	/// Set on the first ExitRoom, so the pending-evolution check there runs once per player
	/// instance.
	/// </summary>
	private bool bInitializedGui;
	public Transform theDimmer;
	public GameObject MinionsContainer;
	public GameObject ItemsContainer;
	public GameObject myRenderer;
	public List<Minion> MyMinions = new List<Minion>();
	public PlayerAttacker theAttacker;
	/// <summary>
	/// True for Info.RecoverySeconds after a survived hit; while set, TakeDamage ignores all
	/// damage.
	/// </summary>
	private bool IsRecovering;
	public bool IsInvincible;
	/// <summary>
	/// While set, HandleInput drops every touch; DeathCoroutine holds it during the fade to the
	/// safe room.
	/// </summary>
	public bool IsFrozen;
	/// <summary>
	/// Tier ceiling used by ExitRoom: no evolve prompt is shown once Data.Tier reaches 60.
	/// </summary>
	public const int nPlayerMaxTier = 60;
	private Vector3 vPlayerStartPosition;
	private Vector3 vPlayerStartPositionDistanceCheck;
	
	/// <summary>
	/// Real-time moment after which the next attack may fire; HandleInput sets it to now plus
	/// AttackCooldown().
	/// </summary>
	private float fNextAttack;
	/// <summary>
	/// Scales every AwardCells amount, then truncates to int. It is reset to 1 by Initialize and
	/// overwritten by SetCellsToReceivePerCell.
	/// </summary>
	public float fCellsToReceiveMultiplier;
	/// <summary>
	/// True while a WaitThenSave coroutine is pending, which makes QueueSave drop further requests.
	/// </summary>
	private bool bWaitingToSave;
	private ParticleSystem vfxSystem;

	public SMDWController MySMDW;
	private GameObject theLeftArrow;
	private GameObject theRightArrow;
	
	
	//The Starting Prefabs==============================
	public GameObject NoSpecialPrefab;
	public GameObject WallSpecialPrefab;
	public GameObject SneakerSpecialPrefab;
	public GameObject FighterSpecialPrefab;
	public GameObject StingerSpecialPrefab;
	public GameObject TankSpecialPrefab;
	public GameObject BlasterSpecialPrefab;
	public GameObject SniperSpecialPrefab;
	public GameObject ShockerSpecialPrefab;
	public GameObject ReflectorSpecialPrefab;
	public GameObject PiercerSpecialPrefab;
	public GameObject RockerSpecialPrefab;
	public GameObject SeerSpecialPrefab;
	public GameObject KeeperSpecialPrefab;
	//==================================================
	
	public float fMinionPassiveDefenseMultiplier = 1;
	public float fMinionActiveDefenseMultiplier = 1;
	/// <summary>
	/// Ceiling for nDamageTaken: with 250 already stored, a further 100 leaves it at 300.
	/// </summary>
	int MaxRecoverableDamage = 300;
	
	/// <summary>
	/// True during DisappearIntoHole; it blocks re-entry into that sequence and all damage in
	/// TakeDamage.
	/// </summary>
	private bool bInHoleTransition;
	
	#region EventHandler
	
	private delegate void PlayerHandlerNoParameters();
	private delegate void PlayerHandlerOneInt(int nIndex);
	private delegate void PlayeHandlerOneSaveSlot(PlayerGameData.eSaveSlot theSave);
	private delegate void PlayeHandlerOneConsumable(Consumable theItem);
	private delegate void PlayerHandlerOneType(ConsumableDefaults defaults);
	private delegate void PlayerHandlerOnePlayerSpecialType(PlayerProgressionPath.PlayerProgressionPathType theType);
	private delegate PlayerGameData PlayerHandlerReturnSaveInfo();
	private delegate PlayerGameData.eSaveSlot PlayerHandlerReturneSaveSlot();
	private delegate string PlayerHandlerReturnString();
	private delegate PlayerProgressionPath.PlayerProgressionPathType PlayerHandlerReturnPath();
	private delegate bool PlayerHandlerReturnBool();
	private delegate List<ConsumableDefaults> PlayerHandlerReturnConsumbles();
	private delegate Vector3 PlayerHandlerReturnVector3();
	
	
	// Player Events
	
	private static event PlayerHandlerNoParameters evnt_UpdateHeath;
	private static event PlayerHandlerNoParameters evnt_ResetPlayer;
	private static event PlayerHandlerReturnConsumbles evnt_ReturnConsumble;
	private static event PlayerHandlerOneType evnt_UseItem;
	private static event PlayeHandlerOneConsumable evnt_GiveConsumble;
	private static event PlayeHandlerOneSaveSlot evnt_SaveAndReload;
	private static event PlayerHandlerReturneSaveSlot evnt_GetSaveID;
	private static event PlayerHandlerOnePlayerSpecialType evnt_SaveProgessPath;
	private static event PlayerHandlerReturnString evnt_GetCurrentPathName;
	private static event PlayerHandlerNoParameters evnt_SetArrows;
	private static event PlayerHandlerNoParameters evnt_ClearArrows;
	private static event PlayerHandlerReturnBool evnt_IsFreePath;
	private static event PlayerHandlerReturnPath evnt_GetPath;
	private static event PlayerHandlerReturnBool evnt_PlayerHasMinion;
	private static event PlayerHandlerOneInt evnt_RestartTimeMission;
	private static event PlayerHandlerOneInt evnt_StartPopup;
	private static event PlayerHandlerReturnSaveInfo evnt_PlayerSaveInfo;
	private static event PlayerHandlerReturnVector3 evnt_PlayerMovedWithVector;
	private static event PlayerHandlerReturnBool evnt_IsFirstLevel;
	
	#endregion EventHandler////////////////

	#region PropertyAccessor
	public PlayerInfo AccessorPlayerDefault { get { return Info; } }
	#endregion
	
	#region Setup
	/// <summary>
	/// The order matters: Info must exist, and Data must be loaded before Initialize, because
	/// SetSpecial reads Data.MyPath. Events are bound only once the special is ready.
	/// </summary>
	private void Start () 
	{	
		SetDefaults();
		InitializePlayerGameData();
		Initialize();
		SetupDelegates();
		StartMovementSound();
	}
	
	/// <summary>
	/// Also bound to evnt_ResetPlayer, so PlayerReset re-runs it. That moves the movement reference
	/// point to the current position, sets the cell multiplier back to 1 and rebuilds the special.
	/// </summary>
	private void Initialize()
	{
		vPlayerStartPosition = transform.position;
		theAttacker = GetComponent<PlayerAttacker>();
		
		fCellsToReceiveMultiplier = 1;
		SetSpecial();
	}
	
	public bool NeedsToEvolve()
	{
		// True while the cell-based tier (TierIgnoringEvo) is ahead of the tier the player has
		// actually evolved to.
		return ((Data.Tier < Data.TierIgnoringEvo)?true : false);
	}
	#endregion//////////////////////
	#region Special_Movement
	private void InitializePlayerGameData()
	{
		Data = PlayerGameData.Load(); 
	}
	
	/// <summary>
	/// Any existing renderer object is destroyed before the special for the saved path runs Init
	/// with this player.
	/// </summary>
	private void SetSpecial()
	{
		if(null != myRenderer)
		{
			Destroy(myRenderer.gameObject);
		}
		
		Special = PlayerProgressionPath.GetSpecialInstance(Data.MyPath.PathType);
		Special.Init(this);
	}
	
	private void SetDefaults()
	{
		// Info is taken from Clone() of the global player defaults rather than from the shared
		// defaults object itself.
		Info = (PlayerInfo)GlobalManager.GetDefaults().playerDefaults.Clone();
	}
	#endregion//////////////////
	#region Load_Player_Progression_Path
	/// <summary>
	/// Runs through PlayerSaveAndReload. It resets Info, loads the chosen slot, rebuilds the
	/// special, writes the data back and then loads the "Init" scene.
	/// </summary>
	private void LoadFromSaveSlot(PlayerGameData.eSaveSlot theSave)
	{
		SetDefaults();
		
		Data = PlayerGameData.Load(theSave);
		Initialize();
		
		Data.SaveMe();
		Application.LoadLevel("Init");
	}
	#region PathUpgradeTest
	/// <summary>
	/// The path is stored as an index into the global defaults. After saving, Data is reloaded from
	/// storage so that MyPath reflects the new index before SetSpecial builds the matching special.
	/// </summary>
	public void UpdateProgressionPath(PlayerProgressionPath.PlayerProgressionPathType newType)
	{
		int nIndex = GlobalManager.GetDefaults().GetPlayerProgressionPathIndex(newType);
		Data.ProgressionPathIndex = nIndex;
		Data.SaveMe();
		Data = PlayerGameData.Load();
		SetSpecial();
	}
	#endregion
	
	
	#endregion
	
	#region Player_GetterSetters

	private PlayerGameData.eSaveSlot GetPlayerSaveID()
	{
		return Data.GetCurrentGameProfile();
	}
	
	private void PlayerSavePathChoice(PlayerProgressionPath.PlayerProgressionPathType theType)
	{
		Special = PlayerProgressionPath.GetSpecialInstance(theType);
		UpdateProgressionPath(theType);
	}

	private string PlayerCurrentPath()
	{
		return Data.MyPath.PathType.ToString();
	}
	
	/// <summary>
	/// Returns the path's IsSimple flag; PlayerPathIsFreePath reports this value.
	/// </summary>
	private bool GetPlayerIsPathPremium()
	{
		return (Data.MyPath.IsSimple);		
	}
	
	private bool HaveMinion()
	{
		if(null != MyMinions && MyMinions.Count > 0)
		{
			return true;
		}
		else
		{
			return false;	
		}
	}
	
	#endregion
	#region Arrows
	/// <summary>
	/// Fires at most once per arming: it nulls its own event, so SetArrowsByPlayer does nothing
	/// until ClearArrows subscribes it again. Old arrows are destroyed right away and new ones
	/// appear after WaitAndSetArrows.
	/// </summary>
	private void SetArrows()
	{
		if(null != theLeftArrow)
		{
			Destroy(theLeftArrow);	
		}
		
		if(null != theRightArrow)
		{
			Destroy(theRightArrow);	
		}
		StartCoroutine(WaitAndSetArrows());
		
		evnt_SetArrows = null;
	}
	
	/// <summary>
	/// After 0.3 seconds it places the two arrow prefabs 10 units left and right of the player's
	/// local position and 0.75 units below it. With the player at (4, 2), they land at (-6, 1.25)
	/// and (14, 1.25).
	/// </summary>
	private IEnumerator WaitAndSetArrows()
	{
		yield return new WaitForSeconds(0.3f);
		Vector3 thePlayerPosLeft = transform.localPosition;
		Vector3 thePlayerPosRight = thePlayerPosLeft;
		theLeftArrow = (GameObject)Instantiate(Resources.Load("Prefabs/Forms/Items/StartLeft"));
		theRightArrow = (GameObject)Instantiate(Resources.Load("Prefabs/Forms/Items/StartRight"));

		thePlayerPosLeft.x -= 10;
		thePlayerPosLeft.y -=0.75f;
		theLeftArrow.transform.localPosition = thePlayerPosLeft;
		
		thePlayerPosRight.x += 10;
		thePlayerPosRight.y -= 0.75f;
		theRightArrow.transform.localPosition = thePlayerPosRight;
	}
	
	private void ClearArrows()
	{
		Destroy(theLeftArrow);
		Destroy(theRightArrow);
		
		theLeftArrow = null;
		theRightArrow = null;
		
		// Re-arms SetArrows, which removed itself when it last fired. Any earlier subscription is
		// removed first, so repeated calls still fire SetArrows once.
		evnt_SetArrows -= SetArrows;
		evnt_SetArrows += SetArrows;
		
	}
	#endregion
	
	#region PlayerReturnInfo
	private PlayerProgressionPath.PlayerProgressionPathType ReturnPath()
	{
		return Data.MyPath.PathType;
	}
	
	private PlayerGameData GetData()
	{
		return Data;
	}
	
	private Vector3 PlayerMovedWithX()
	{
		return this.transform.localPosition;
	}
	
	/// <summary>
	/// True only when Data is loaded and the saved episode is 1.
	/// </summary>
	private bool IsPlayerInFirstLevel()
	{
		if(null != Data)
		{
			if(Data.nEpisode == 1)
			{
				return true;
			}
			else
			{
				return false;	
			}
		}
		else
		{
			return false;
		}
	}
	
	#endregion
	
	#region Event_Setup
	/// <summary>
	/// Clearing first drops any handlers left by an earlier player, so each event has this instance
	/// as its only subscriber. That matters for the value-returning events, whose result comes from
	/// a single handler.
	/// </summary>
	private void SetupDelegates()
	{
		ClearEvents();
		evnt_UpdateHeath += UpdateHealth;
		evnt_ResetPlayer += Initialize;
		evnt_UseItem += GetItemAndUse;
		evnt_ReturnConsumble += GetConsumableList;
		evnt_GiveConsumble += GetConsumable;
		evnt_SaveAndReload += LoadFromSaveSlot;
		evnt_GetSaveID += GetPlayerSaveID;
		evnt_SaveProgessPath += PlayerSavePathChoice;
		evnt_GetCurrentPathName += PlayerCurrentPath;
		evnt_SetArrows += SetArrows;
		evnt_ClearArrows += ClearArrows;
		evnt_IsFreePath += GetPlayerIsPathPremium;
		evnt_GetPath += ReturnPath;
		evnt_PlayerHasMinion += HaveMinion;
		evnt_StartPopup += StartPopup;
		evnt_PlayerSaveInfo += GetData;
		evnt_PlayerMovedWithVector += PlayerMovedWithX;
		evnt_IsFirstLevel += IsPlayerInFirstLevel;
	}
	
	/// <summary>  Handling Player Events
	/// Each event is associated to a delegate method, a Player function has a dedicated Invoke() delegate,
	///  the Static Funcitons are used to invoke the event, which triggers the dedicated function
	///  
	/// </summary>
	
	private void ClearEvents()
	{
		evnt_UpdateHeath = null;
		evnt_ResetPlayer = null;
		evnt_UseItem = null;
		evnt_ReturnConsumble = null;
		evnt_GiveConsumble = null;
		evnt_SaveAndReload = null;
		evnt_GetSaveID = null;
		evnt_SaveProgessPath = null;
		evnt_GetCurrentPathName = null;
		evnt_SetArrows = null;
		evnt_ClearArrows = null;
		evnt_IsFreePath = null;
		evnt_GetPath = null;
		evnt_PlayerHasMinion = null;
		evnt_StartPopup = null;
		evnt_RestartTimeMission = null;
		evnt_PlayerSaveInfo = null;
		evnt_PlayerMovedWithVector = null;
		evnt_IsFirstLevel = null;
	}
	
	/// <summary>
	/// ClearEvents nulls the static events no matter which instance bound them, so any other
	/// Player's subscriptions go as well.
	/// </summary>
	private void OnDestroy()
	{
		ClearEvents();
	}
	
	#endregion
	#region Update_Player
	/// <summary>
	/// The moved notification fires only while GuiListener asks for it, and only after more than 2
	/// units of travel from the last reference point. The reference point then moves, so each
	/// further 2 units can trigger again.
	/// </summary>
	private void Update()
	{
		ModifyMovementSound();
		if(GuiListener.Instance.CheckStatusOfPlayerMovedEvent() == true)
		{
			if(Vector3.Distance(vPlayerStartPosition, transform.position) > 2f)
			{
				GuiListener.Instance.PlayerMoved();
				vPlayerStartPosition = transform.position;
			}
		}	
		GuiListener.Instance.OffsetGuiItemRelativeToPlayer(this.transform.localPosition);
	}

	#endregion
	
	#region PlayerStartPopup
	/// <summary>
	/// The coroutine is started by name, so the by-name StopCoroutine can cancel it. Calling again
	/// restarts the timer, and the popup closes nTimeToWait seconds after the latest call.
	/// </summary>
	private void StartPopup(int nTimeToWait)
	{
		StopCoroutine(sPopUpEnumerator);
		StartCoroutine(sPopUpEnumerator, nTimeToWait);
	}
	
	private const string sPopUpEnumerator ="IEStartPopup";
	private IEnumerator IEStartPopup(int nTimeToWait)
	{
		yield return new WaitForSeconds(nTimeToWait);
		GuiListener.Instance.ClosePopupWindow();
	}
	
	#endregion
	
	public void Attack(Vector3 attackVector)
	{
		theAttacker.Attack(attackVector);
	}
	
	public void Attack(Vector3 attackVector, Vector3 position, bool canBounce, Collider ignoreCollider)
	{
		theAttacker.Attack(attackVector, position, canBounce, ignoreCollider, null, 0);
	}
	
	public void Attack(Vector3 attackVector, Vector3 position, bool canBounce, Collider ignoreCollider, 
		int? overrideDamage, int bounceCount)
	{
		theAttacker.Attack(attackVector, position, canBounce, ignoreCollider, overrideDamage, bounceCount);
	}
	
	/// <summary>
	/// Does nothing if a transition is already running. Otherwise it kills the timer, spins and
	/// fades the player out, restores the renderer's pose and scale, rebuilds the level and boss,
	/// then resets the background. Damage is ignored throughout, because TakeDamage checks
	/// bInHoleTransition.
	/// </summary>
	public IEnumerator DisappearIntoHole()
	{
		if(bInHoleTransition == false)
		{
			MySMDW.KillTimer();
			
			Sound.PlaySound(Sound.eSoundID.eBossTrans0, 0.7f, false, Sound.eChannels.eFX);
			bInHoleTransition = true;
			myRenderer.animation.Play("SpinDiePlayer");
			// Started by name and awaited, so the level teardown below begins only after the
			// fade-out loop has finished.
			yield return StartCoroutine("Fade", true);
			myRenderer.animation.Stop("SpinDie");
			myRenderer.animation.Play("idle");
			myRenderer.transform.localPosition = new Vector3(0, 0, 0.5f);
			myRenderer.transform.localScale = new Vector3(3.3333f, 3.3333f, 3.3333f);
			GameManager.FindMe().DestroyAllRooms();
			GameManager.FindMe().ResetLevel();
			
			
			yield return GameManager.FindMe().StartCoroutine(GameManager.FindMe().CreateBoss());
			GlobalManager.GetPersectiveCamera().GetComponent<TileBG>().Reset(Vector3.zero);
			
			bInHoleTransition = false;
		}
	}
	
	public void BlackOut()
	{
		theDimmer.GetComponent<MeshRenderer>().enabled = true;
		theDimmer.renderer.material.SetFloat("_Alpha", 100);
	}
	
	/// <summary>
	/// Steps _Alpha in 50 steps of 0.02 seconds, about one second in all. Fading out goes 0.00,
	/// 0.02 ... 0.98. Fading in goes 0.99 down to 0.50, and then the dimmer's renderer is switched
	/// off.
	/// </summary>
	public IEnumerator Fade(bool fadeOut)
	{
		theDimmer.GetComponent<MeshRenderer>().enabled = true;
		for(int i=0;i<50;i++)
		{
			float setFade;
			if(fadeOut)
				setFade = i*2;
			else
				setFade = 99-i;
			theDimmer.renderer.material.SetFloat("_Alpha", setFade/100);
			
			yield return new WaitForSeconds(0.02f);
		}
		if(!fadeOut)
			theDimmer.GetComponent<MeshRenderer>().enabled = false;
	}
	
	#region Rotating_Vfx
	public void StartRotatingVFX(GameObject vfx_thing, float offsetDegrees)
	{
		vfxSystem = vfx_thing.GetComponent<ParticleSystem>();
		if( vfxSystem )
		{
			StartCoroutine(RotateVFX(offsetDegrees));
		}
	}
	/// <summary>
	/// Each 0.1 seconds it copies the renderer's z rotation plus the offset, converted from degrees
	/// to radians, into the particle start rotation. A z of 90 with offset 0 gives π/2. It stops
	/// once the particle system is destroyed.
	/// </summary>
	private IEnumerator RotateVFX(float offsetDegrees)
	{
		while(vfxSystem != null)
		{
			vfxSystem.startRotation = (myRenderer.transform.localRotation.eulerAngles.z + offsetDegrees) / 180 * Mathf.PI;
			yield return new WaitForSeconds(0.1f);
		}
	}
	#endregion
	
	public void TakeTierOfDamage()
	{
		// The damage is one whole tier's width, read just below the current tier's floor. With
		// the formula's thresholds, a player at tier 3 has a floor of 300, and 295 falls in tier 2,
		// whose width is 300-150 = 150.
		int bottomThresholdOfTier = GetCellsThresholdForTier(Data.TierIgnoringEvo);
		int damage = GetCurrentCellRange(bottomThresholdOfTier-5);
		Debug.Log("Player taking damage: "+damage);
		TakeDamage(damage, false);
	}
	
	/// <summary>
	/// Order per hit: the special reacts, shields absorb part, and the rest is scaled by the
	/// passive or active defense multiplier and truncated. For example, 100 left after shields at a
	/// multiplier of 0.75 removes 75 cells. The new cell tier then chooses the outcome. Recovery,
	/// damage tracking and a delayed save follow.
	/// </summary>
	public virtual void TakeDamage(int damage, bool passive)
	{
		if(IsRecovering == false && !bInHoleTransition && IsInvincible == false)
		{
			Special.PlayerWasHit(damage);
			
			int damageAfterShields = MyShieldManager.ShieldsTakeDamage(damage, passive);
			
			int damageToTake = (int)(damageAfterShields * (passive ? DefensePassiveMultiplier() : DefenseActiveMultiplier()));
			
			if(damageToTake != 0)
			{
				Sound.PlayRandomCategorySound(Sound.eSoundID.ePlayerHit1);
			}
		
			Data.Cells -= damageToTake;
			
			int tierInCaseOfDevolvement = GetCurrentCellTier(Data.Cells);
			
			// Death comes at zero cells or when the tier falls more than one below MaxTier. With
			// MaxTier 5, dropping to tier 3 kills the player, while dropping to tier 4 only
			// devolves.
			if(Data.Cells <= 0 || tierInCaseOfDevolvement < Data.MaxTier -1) 
			{	
				UpdateHealth();
				Die();
			}
			else 
			{
				if(tierInCaseOfDevolvement < Data.TierIgnoringEvo)
				{
					PlayerEvolver.Instance(this).Devolve(tierInCaseOfDevolvement);
				}
				
				UpdateHealth(); 
				MissionManager.Instance.PlayerTookDamageInBossSection = true;
				StartCoroutine(Recover());
				
				
			}		
			
			HandleCellRecovery(damageToTake);
			QueueSave(3f);
		}
	}
	
	/// <summary>
	/// nDamageTaken grows by the hit only if at least one receiver, the current item or any minion,
	/// returns true. Several receivers still add the damage once.
	/// </summary>
	private void HandleCellRecovery(int damageToTake)
	{
		int numIncremented = 0;
		
		if(CurrentItem != null && CurrentItem.PlayerTookDamage(damageToTake))
			numIncremented++;
		
		foreach(Minion minion in MyMinions)
		{
			if(minion.PlayerTookDamage(damageToTake))
				numIncremented++;
		}
			
		if(numIncremented > 0)	
			IncrementDamageTaken(damageToTake);
	}
	
	private void IncrementDamageTaken(int damageToTake)
	{
		nDamageTaken += damageToTake;
		
		if(nDamageTaken > MaxRecoverableDamage)
			nDamageTaken = MaxRecoverableDamage;
	}

	/// <summary>
	/// Reports the death, resets any active boss and cancels coroutines. It then restores cells to
	/// MaxCells and re-evolves one tier at a time until TierIgnoringEvo reaches MaxTier, so the
	/// player restarts at full strength. The player stays invincible until DeathCoroutine finishes.
	/// </summary>
	public virtual void Die()
	{
		int playerSlotID = PlayerGameData.GetSaveSlotNumber(GetPlayerSaveID());
		AppControllerFlurryBinding.Flurry_trackEvent("NumberofDeathsinZone"+Data.nEpisode);
		AppControllerFlurryBinding.Flurry_trackEvent("NumberofDeathinSession");
		MissionManager.Instance.PlayerDied(playerSlotID);
		
		if(GameManager.FindMe().GetCurrentBoss())
			GameManager.FindMe().GetCurrentBoss().ResetBoss();
		
		// All coroutines stop before the death sequence starts. This cancels any pending save,
		// Recover and FinishUseItem, so IsRecovering could stay set from before; the save below
		// stands for the cancelled one.
		StopAllCoroutines();
		bWaitingToSave = false;
		StartCoroutine(DeathCoroutine());
		
		IsInvincible = true;
		Data.Cells = Data.MaxCells;
		
		while(Data.MaxTier > Data.TierIgnoringEvo)
		{
			PlayerEvolver.Instance(this).ReachNewEvolutionTier(Data.TierIgnoringEvo+1);
		}
		
		Data.SaveMe();
		MySMDW.Die();
		Sound.PlaySound(Sound.eSoundID.ePlayerDeath, 0.3f, false, Sound.eChannels.eFX);
	}
	
	/// <summary>
	/// Input is frozen while the screen fades to black. The player is moved to the safe room and
	/// the special, GUI and per-game missions are reset. Input and damage come back before the
	/// fade-in.
	/// </summary>
	private IEnumerator DeathCoroutine()
	{
		IsFrozen = true;
		yield return StartCoroutine(Fade(true));
		
		GameManager.FindMe().TakeMeToSafeRoom();
		
		Special.Die();
		GuiListener.Instance.PlayerDied();
		
		MissionManager.Instance.ResetPerGameMissions();
		
		IsFrozen = false;
		IsInvincible = false;
		
		yield return StartCoroutine(Fade(false));
	}
	
	/// <summary>
	/// Gives invulnerability for Info.RecoverySeconds; a Die during that time cancels it through
	/// StopAllCoroutines.
	/// </summary>
	public virtual IEnumerator Recover()
	{
		IsRecovering = true;
		yield return new WaitForSeconds(Info.RecoverySeconds);
		IsRecovering = false;
	}
	
	public void RegenerateSpecial()
	{
		StartCoroutine(DoRegenerateSpecial());
	}
	
	/// <summary>
	/// The special is told it has regenerated after the path's RegenerationDurationOfSpecial
	/// seconds.
	/// </summary>
	private IEnumerator DoRegenerateSpecial()
	{
		yield return new WaitForSeconds(Data.MyPath.RegenerationDurationOfSpecial);
		Special.RegenerationComplete();
	}
	
	public void SetCellsToReceivePerCell(int cells)
	{
		fCellsToReceiveMultiplier = cells;
	}
	
	/// <summary>
	/// Keeps at most five minions: adding a sixth removes the one at index 0, the oldest, and calls
	/// Die on it.
	/// </summary>
	public void AddMinion(Minion minion)
	{
		MyMinions.Add(minion);
		
		if(MyMinions.Count > 5)
		{
			Minion oldestMinion = MyMinions[0];
			MyMinions.RemoveAt(0);
			oldestMinion.Die();	
		}
	}
	
	/// <summary>
	/// Stores the consumable's defaults in the saved inventory, calls Die on the picked-up object
	/// and saves at once.
	/// </summary>
	private void AddItem(Consumable item)
	{
		Data.ConsumableList.Add((ConsumableDefaults)item.Defaults);			
		item.Die();
		Data.SaveMe();
		
	}
	
	/// <summary>
	/// Polls every 0.1 seconds for up to 3 seconds for the new item to report IsAlive. It uses the
	/// item if it does and calls Die on it if not.
	/// </summary>
	private IEnumerator WaitAndUseItemUntilAlive(BasicItem item)
	{
		float startTime = Time.time;
		while(!item.IsAlive && Time.time < startTime + 3)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		if(item.IsAlive)
		{
			UseItem(item);
		}
		else
		{
			item.Die();	
		}
	}
	
	/// <summary>
	/// Only items whose direct base type is Consumable are charged against the saved inventory. The
	/// first entry of the same Type is removed and saved, and without one the item is discarded.
	/// The running FinishUseItem is stopped by name and the previous item ended, so only one item
	/// is active at a time.
	/// </summary>
	public void UseItem(BasicItem item)
	{
		item.transform.parent = ItemsContainer.transform;
	
		if(item.GetType().BaseType == typeof(Consumable))
		{
			ConsumableDefaults defaults = Data.ConsumableList.Find(x => x.Type == item.Defaults.Type);
			if(defaults == null)
			{
				Debug.Log("Not using item cuz could not find in the player consumable list. Was looking for item of type: " + item.Defaults.Type);
				item.Die();
				return;
			}
			
			Data.ConsumableList.Remove(defaults);
			Data.SaveMe();	
			MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.TakeOneDaily);
		}
		
		StopCoroutine("FinishUseItem");
		
		if(null != CurrentItem)
		{
			CurrentItem.FinishUseMe();
		}
		
		CurrentItem = item;
		CurrentItem.UseMe();
		StartCoroutine("FinishUseItem");
	}
	
	public void GetItemAndUse(ConsumableDefaults defaults)
	{
		Consumable consumable = Consumable.InstantiateConsumable(defaults);
		
		StartCoroutine(WaitAndUseItemUntilAlive(consumable));
	}
	
	public List<ConsumableDefaults> GetConsumableList()
	{
		if(Data.ConsumableList != null)
		{
			return Data.ConsumableList;
		}
		else
		{
			return new List<ConsumableDefaults>();	
		}
	}
	
	/// <summary>
	/// With a duration of zero or less, nothing is yielded, and the item ends within the
	/// StartCoroutine call in UseItem.
	/// </summary>
	private IEnumerator FinishUseItem()
	{
		if(CurrentItem.Defaults.DurationSeconds > 0)
		{
			yield return new WaitForSeconds(CurrentItem.Defaults.DurationSeconds);
		}
		
		if(CurrentItem != null)
		{
			CurrentItem.FinishUseMe();
		}
		else
		{
			Debug.LogError("Current item was null");
		}
		
		CurrentItem = null;
	}
	
	/// <summary>
	/// Pickups are counted and saved right away and used directly, without passing through the
	/// consumable inventory.
	/// </summary>
	public void GetPickup(Pickup pickup)
	{
		Data.nItemsCollected ++;
		Data.SaveMe();
		UseItem(pickup);
	}
	
	/// <summary>
	/// The item is added to the inventory after 0.1 seconds. The save goes through QueueSave, while
	/// AddItem also saves at once.
	/// </summary>
	public void GetConsumable(Consumable consumable)
	{
		Data.nItemsCollected ++;
		
		if(!bWaitingToSave)
			QueueSave(3f);
		
		Sound.PlaySound(Sound.eSoundID.ePickUp0, 0.9f, false, Sound.eChannels.eFX);
		
		StartCoroutine("WaitToGetItem", consumable);
	}
	
	private IEnumerator WaitToGetItem(Consumable consumable)
	{
		yield return new WaitForSeconds(0.1f);
		AddItem(consumable);
	}
	
	/// <summary>
	/// Cells are scaled and truncated: 10 cells at a multiplier of 1.5 add 15. MaxCells follows any
	/// new high. When the cell tier passes TierIgnoringEvo, the level-up effects play and
	/// ReachNewEvolutionTier gets the new tier directly, which may be several tiers up.
	/// </summary>
	public void AwardCells(int nCellsToAward)
	{
		float fCells = nCellsToAward * fCellsToReceiveMultiplier;
		Data.Cells += (int)fCells;
		
		if(Data.Cells > Data.MaxCells)
		{
			Data.MaxCells = Data.Cells;
		}
		
		Sound.FireOverlapingSound(Sound.eSoundID.eCellCollect0, 0.35f, 0.03f);
		
		int curCellTier = GetCurrentCellTier(Data.Cells);
		if(Data.TierIgnoringEvo < curCellTier)
		{
			Sound.PlaySound(Sound.eSoundID.eLevelUp, 0.5f, false, Sound.eChannels.eFX);
			GameObject pUpFx = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Level Up Light Streaks"));
			pUpFx.transform.position = transform.position;
			pUpFx.transform.parent = transform;
			
			TapJoyPlugInManager.Instance.ActionComplete("YOUR_TAPJOY_LEVEL_UP_ACTION_ID");
			PlayerEvolver.Instance(this).ReachNewEvolutionTier(curCellTier);
		}
		
		QueueSave(3f);
		UpdateHealth();
	}
	
	/// <summary>
	/// Requests made while a save is pending are dropped. The pending save writes Data as it stands
	/// when the delay ends, so later changes are still included.
	/// </summary>
	private void QueueSave(float delaySeconds)
	{
		if(!bWaitingToSave)
			StartCoroutine(WaitThenSave(delaySeconds));
	}
	
	private IEnumerator WaitThenSave(float delaySeconds)
	{
		bWaitingToSave = true;
		yield return new WaitForSeconds(delaySeconds);
		Data.SaveMe();
		bWaitingToSave = false;
	}
	
	/// <summary>
	/// Tells the GUI the cells within the current tier and that tier's width. With the thresholds
	/// noted in GetCurrentCellTier, 200 cells at tier 2 give 50 of 150. isMaxTier is true only when
	/// TierIgnoringEvo equals MaxTier.
	/// </summary>
	public void UpdateHealth()
	{
		int previousThreshold = GetCellsThresholdForTier(Data.TierIgnoringEvo);
		int currentThreshold = GetCellsThresholdForTier(Data.TierIgnoringEvo +1);
		bool isMaxTier = false;
		
		int tierDiff = Data.MaxTier - Data.TierIgnoringEvo;
		if(tierDiff == 0)
		{
			isMaxTier = true;
		}
		GuiListener.Instance.PlayerHealthChange(
			Data.Cells - previousThreshold, 
			currentThreshold - previousThreshold, 
			Data.TierIgnoringEvo, 
			isMaxTier);
	}
	
	public static int GetCurrentCellTier(int cells)
	{
		int tier = 0;
		// Counts how many tier thresholds the cell total has reached. With thresholds of
		// Summation(tier)*50, where Summation(n) is 1+2+...+n, tier 1 starts at 50, tier 2 at
		// 150 and tier 3 at 300, so 200 cells give tier 2. A negative count stays at tier 0.
		for(;cells >= GetCellsThresholdForTier(tier + 1); tier++);
		return tier;
	}
	
	/// <summary>
	/// Width of the tier that holds curCells, from that tier's threshold to the next. With those
	/// thresholds, 60 cells are in tier 1, giving 150 - 50 = 100.
	/// </summary>
	public static int GetCurrentCellRange(int curCells)
	{
		int currentTier = GetCurrentCellTier(curCells);
		int previousThreshold = GetCellsThresholdForTier(currentTier);
		int nextThreshold = GetCellsThresholdForTier(currentTier + 1);
		int difference = nextThreshold - previousThreshold;
		return difference;
	}
	
	public static int GetCellsThresholdForTier(int tier)
	{
		return GlobalHelper.Summation(tier) * 50;
	}
		
	/// <summary>
	/// A room level of 0 is ignored. A new level saves the level, episode and boss index with a
	/// 4-second delay, and the SMDW level is updated on every entry.
	/// </summary>
	public void EnterRoom()
	{
		int newLevel = GameManager.FindMe().GetCurrentRoom().theCurrentLevel.y;
		if(0 != newLevel && newLevel != Data.nLevel)
		{
			Data.nLevel = newLevel;
			Data.nEpisode = GameManager.FindMe().Episode;
			Data.nBossIndex = GameManager.FindMe().boss;
			QueueSave(4f); //extra second so this doesnt constantly save
		}
		MySMDW.ChangeLevel(Data.nLevel, Data.nEpisode);
	}
	
	/// <summary>
	/// Counts the room, tells every minion, and queues a save. On the first exit only, a pending
	/// evolution below tier nPlayerMaxTier is shown in the GUI.
	/// </summary>
	public void ExitRoom()
	{
		Data.nDistanceTraveled++;
		MissionManager.Instance.IncrementTravelCount(1);
		
		AppControllerFlurryBinding.Flurry_trackEvent("RoomsPerSession");
		
		QueueSave(4f);
		foreach(Minion minion in MyMinions)
		{
			minion.ExitRoom();
		}
		
		if(!bInitializedGui)
		{
			if(NeedsToEvolve() && Data.Tier < nPlayerMaxTier)
			{
				GuiListener.Instance.PlayerEvolved(this, Data.TierIgnoringEvo);
			}
			bInitializedGui = true;
		}
	}
	
	/// <summary>
	/// Base damage is compounded per attack point and scaled by the path. It then goes through the
	/// special's critical hook, which takes a truncated int, and a random factor before the final
	/// truncation.
	/// </summary>
	public int ActiveAttackDamage()
	{
		float baseAttackDamage = GlobalHelper.CompoundMultiply(BaseAttackDamage(false), 
			Info.ActiveAttackMultiplierPerAttackPoint, Data.Attack);
		baseAttackDamage *= Data.MyPath.ActiveAttackMultiplier;
		
		baseAttackDamage = Special.CriticalAttack((int)baseAttackDamage);
		
		baseAttackDamage *= RandomAttackMultiplier();
		
		return (int)baseAttackDamage;
	}
	
	public int PassiveAttackDamage()
	{
		float damage = 0;
		
		// A fixed 30000 replaces the usual formula while the kamikaze shield is active; the random
		// factor still applies.
		if(MyShieldManager.kamikazeShield.bActive)
		{
			damage = 30000; //The player should use their active attack only when they have this shield
		}
		else
		{
			damage = GlobalHelper.CompoundMultiply(BaseAttackDamage(true), 
				Info.PassiveAttackMultiplierPerAttackPoint, Data.Attack);
			damage *= Data.MyPath.PassiveAttackMultiplier;
		}
		
		damage *= RandomAttackMultiplier();
		
		return (int)damage;
	}
	
	/// <summary>
	/// The table index is level times episode. Level 3 of episode 2 reads entry 6, while level 9 of
	/// episode 3 gives 27, which is outside 1 to 25, so entry 0 is used. The table therefore needs
	/// at least 26 entries.
	/// </summary>
	public int BaseAttackDamage(bool passive)
	{
		int roomSpecifcLevelIndex = Data.nLevel * Data.nEpisode;
		
		int baseDamage = (passive) ? Info.BonusBasePassiveAttackDamage : Info.BonusBaseActiveAttackDamage;
		
		if(roomSpecifcLevelIndex >= 1 && roomSpecifcLevelIndex <= 25)
		{
			baseDamage += Info.BaseDamagesPerLevel[roomSpecifcLevelIndex];
		}
		else
		{
			baseDamage += Info.BaseDamagesPerLevel[0];
		}
		
		return baseDamage;
	}
	
	public float RandomAttackMultiplier()
	{
		// Unity's float Random.Range includes both ends, so the factor can equal either bound.
		float range = Random.Range(Info.MinRandomAttackMultiplier, Info.MaxRandomAttackMultiplier);
		return range;
	}

	
	public float MovementSpeed()
	{
		float movementSpeed = Info.BaseMovementSpeed;
 
		return movementSpeed;
	}
	
	public float AttackSpeed()
	{
		// Linear in speed points, then scaled by the path. A base of 1 with 0.1 per point and 5
		// points gives 1.5 before the path multiplier.
		float attackSpeed = Info.BaseAttackSpeed + (Data.Speed * Info.AttackSpeedAddedPerSpeedPoint);
		attackSpeed *= Data.MyPath.AttackSpeedMultiplier;
		
		return attackSpeed;
	}
	
	/// <summary>
	/// The special's reduction is subtracted from Info.AttackCoolDown; HandleInput uses the result
	/// to space attacks in real time.
	/// </summary>
	public float AttackCooldown()
	{
		float cooldown = Info.AttackCoolDown;
		cooldown -= Special.ReduceCooldownBy();
		
		return cooldown;
	}
	
	public float AttackScale()
	{
		float scale = Info.BaseAttackScale;
		scale = Special.IncreaseSizeOfShot(scale);
		
		return scale;
	}
	
	/// <summary>
	/// Used in TakeDamage as a factor on incoming passive damage, so smaller results mean less
	/// damage. It compounds the base value over the defense points, then applies the path and
	/// minion factors.
	/// </summary>
	public float DefensePassiveMultiplier()
	{
		float defense = GlobalHelper.CompoundMultiply(Info.BasePassiveDefenseMultiplier, 
			Info.PassiveDefenseMultiplierPerDefensePoint, Data.Defense);
		defense *= Data.MyPath.PassiveDefenseMultiplier;
		defense *= fMinionPassiveDefenseMultiplier;
		return defense;
	}
	
	public float DefenseActiveMultiplier()
	{
		float defense = GlobalHelper.CompoundMultiply(Info.BaseActiveDefenseMultiplier, 
			Info.ActiveDefenseMultiplierPerDefensePoint, Data.Defense);
		defense *= Data.MyPath.ActiveDefenseMultiplier;
		defense *= fMinionActiveDefenseMultiplier;
		return defense;
	}
	
	public override void MoveTouchReceived (ObderexTouch touch)
	{}
	
	public void ForceReceived (Vector3 force)
	{
	
		// The force scales with MovementSpeed(), so speed changes take effect through the
		// rigidbody's physics rather than by setting velocity.
		rigidbody.AddForce(force * MovementSpeed());
	}
	
	public override void DownTouchReceived(ObderexTouch touch)
	{}
	
	
	public void ModifyMovementSound()
	{
		// Pitch follows speed: 3 units per second gives 0.5, and 6 gives 1.
		float pitch = rigidbody.velocity.magnitude / 6;
		Sound.UpdateChannelPitch(Sound.eChannels.ePlayerMovement, pitch);
		Sound.UpdateChannelPitch(Sound.eChannels.ePlayerMovement2, pitch);	
	}
	
	private void StartMovementSound()
	{
		// Two looping movement sounds on their own channels, whose pitch Update adjusts every
		// frame.
		Sound.PlaySound(Sound.eSoundID.ePlayerMove1, 0.3f, true, 0f, Sound.eChannels.ePlayerMovement);
		Sound.PlaySound(Sound.eSoundID.ePlayerMove2, 0.3f, true, 0f, Sound.eChannels.ePlayerMovement2);	
	}
	
	/// <summary>
	/// id 0 is the movement stick and id 1 the attack stick. Movement turns the renderer 4 degrees
	/// per call toward the input and pushes the player. An attack fires only after the cooldown,
	/// and only if the input scaled by 10 has |x|+|y| above 0.3, meaning a raw sum above 0.03.
	/// </summary>
	public void HandleInput(int id, float x, float y)
	{
		if(IsFrozen) return;
		
		if(id == 0)
		{
			// find object considered "right"
			GuiListener.Instance.CloseLeftTouchButton();
			Vector3 direction = new Vector3(x,y,0);
			direction.Normalize();
			Vector3 right = myRenderer.transform.right;
			float cosAngle = Vector3.Dot(right, direction);
			float rot = 4;
			float cosAngleUp = Vector3.Dot(myRenderer.transform.up, direction);
			// avoid "flickering"
			if(cosAngleUp < 0.999f)
			{
				// make sure that we turn correctly (sign of angle -> orientation on the screen)
				if(cosAngle > 0) rot *= -1;
				
				myRenderer.transform.Rotate(Vector3.forward, rot);
			}
			
			ForceReceived(Vector3.right*x + Vector3.up*y);
		}
		else if(id == 1)
		{
			GuiListener.Instance.CloseRightTouchButton();
			if(Time.realtimeSinceStartup > fNextAttack)
			{
				x *= 10f;
				y *= 10f;
			
				if(Mathf.Abs(x) + Mathf.Abs(y) > 0.3f)
				{
					
					fNextAttack = Time.realtimeSinceStartup + AttackCooldown();
					
					Vector3 direction;
					direction = new Vector3(x, y, transform.localPosition.z);
					direction.Normalize();
					
					Attack(direction);
					Sound.PlaySound(Sound.eSoundID.eAttack0, 0.07f, false, Sound.eChannels.eFX);
				}
			}
		}
	}
	
	public override void UpTouchReceived (ObderexTouch touch)
	{}
	
	public BasicItem GetCurrentItem()
	{
		return CurrentItem;
	}

	
	#region Player_Handlers
	/// <summary>
	/// Each static wrapper below checks for a subscriber first; with no player bound, it either
	/// does nothing or returns a fallback.
	/// </summary>
	public static void PlayerUpdateHealth()
	{
		if(evnt_UpdateHeath != null)
		{
			evnt_UpdateHeath();
		}
	}
	
	public static Vector3 PlayerXPos()
	{
		if(evnt_PlayerMovedWithVector != null)
		{
			return evnt_PlayerMovedWithVector();
		}
		else
		{
			// Without a bound player the position falls back to the origin.
			return new Vector3(0,0,0);	
		}
	}
	
	
	public static void PlayerUseItem(ConsumableDefaults defaults)
	{
		if(evnt_UseItem != null)
		{
			evnt_UseItem(defaults);
		}
	}
	
	public static List<ConsumableDefaults> ReturnConsumbleList()
	{
		if(evnt_ReturnConsumble != null)
		{
			return evnt_ReturnConsumble();
		}
		else
		{
			return new List<ConsumableDefaults>();
		}
	}
	
	public static void PlayerReset()
	{
		if(evnt_ResetPlayer != null)
		{
			evnt_ResetPlayer();
		}
	}
	
	public static void PlayerSaveAndReload(PlayerGameData.eSaveSlot eSave)
	{
		if(evnt_SaveAndReload != null)
		{
			evnt_SaveAndReload(eSave);
		}
	}
	
	public static void GiveItem(Consumable theItem)
	{
		if(evnt_GiveConsumble != null)
		{
			evnt_GiveConsumble(theItem);
		}
	}
	
	public static PlayerGameData.eSaveSlot GetCurrentSaveID()
	{
		if(evnt_GetSaveID != null)
		{
			return evnt_GetSaveID();
		}
		else
		{
			Debug.LogWarning("Could not get save ID");
			// None is returned, with a warning, when no player is bound.
			return PlayerGameData.eSaveSlot.None;	
		}
	}
	
	public static void SavePathChoice(PlayerProgressionPath.PlayerProgressionPathType theType)
	{
		if(evnt_SaveProgessPath != null)
		{
			evnt_SaveProgessPath(theType);			
		}
	}

	public static string GetCurrentPath()
	{
		if(evnt_GetCurrentPathName != null)
		{
			return evnt_GetCurrentPathName();		
		}
		else
		{
			// Fallback path name used when no player is bound.
			return "Evolve";
		}
	}
	
	public static void SetArrowsByPlayer()
	{
		if(evnt_SetArrows != null)
		{
			evnt_SetArrows();
		}
	}
	
	public static void PlayerClearArrows()
	{
		if(evnt_ClearArrows != null)
		{
			evnt_ClearArrows();
		}
	}
	
	public static bool PlayerPathIsFreePath()
	{
		if(evnt_IsFreePath != null)
		{
			return evnt_IsFreePath();
		}
		else
		{
			Debug.LogWarning("PlayerPath Not Set");
			return false;
		}
	}
	
	public static bool PlayerHasMinion()
	{
		if(evnt_PlayerHasMinion != null)
		{
			return evnt_PlayerHasMinion();
		}
		else
		{
			return false;
		}
	}
	public static bool IsFirstLevel()
	{
		if(evnt_IsFirstLevel != null)
		{
			return evnt_IsFirstLevel();
		}
		else
		{
			return false;
		}
	}
	
	public static void PlayerResetTravelMissions(int nDistanceTraveled)
	{
		if(evnt_RestartTimeMission != null)
		{
			evnt_RestartTimeMission(nDistanceTraveled);
		}
	}
	
	public static PlayerProgressionPath.PlayerProgressionPathType PlayerGetPathType()
	{
		if(evnt_GetPath != null)
		{
			return evnt_GetPath();
		}
		else
		{
			Debug.LogWarning("Player Path Not Set.");
			return PlayerProgressionPath.PlayerProgressionPathType.NoSpecial;
		}
	}
	
	public static void PlayerStartPopUp(int nTimeToStayOpen)
	{
		if(evnt_StartPopup != null)
		{
			evnt_StartPopup(nTimeToStayOpen);
		}
	}
	
	public static PlayerGameData GetGameData()
	{
		if(evnt_PlayerSaveInfo != null)
		{
			return evnt_PlayerSaveInfo();			
		}
		else
		{
			// Without a bound player, the data is loaded from storage, so callers always receive a
			// PlayerGameData.
			return PlayerGameData.Load();
		}
	}
	#endregion
}
