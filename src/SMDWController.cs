/*
 * Schedules and runs a timed level hazard spawned from SMDWPrefab. ChangeLevel on levels 1 to 5
 * starts a StartClock wait. When the wait expires and bKilledForNow is false, CommenceCountdown
 * shows a side warning popup, shakes the camera and fades in a rumble channel. GoSMDWGo then
 * spawns the object beside the player, moving toward it, while InitiateMainCameraShake scales
 * shake and audio by x distance. Once the object is over 100 units away, Die resets the audio,
 * destroys the object and restarts the clock. KillTimer stops every coroutine here, not only the
 * clock.
 */
using UnityEngine;
using System.Collections;


public class SMDWController : MonoBehaviour
{
	/// <summary>
	/// X offset from the player at which the object spawns.
	/// </summary>
	const int DistanceFromPlayer = 50;
	const int NOT_FOUND = -1;
	/// <summary>
	/// Only level changes to levels 1 to 5 reset and restart the clock.
	/// </summary>
	const int MAX_LEVELS_INIT_SMDW = 5;
	/// <summary>
	/// Fallback wait in seconds when the computed clock time is zero or negative.
	/// </summary>
	const float MAX_SMPW_NOT_INIT_TIME = 500f;

	public Player MyPlayer;
	public GameObject SMDWPrefab;

	GeneralDefaults Defaults;
	bool bIsAlive = false;
	GameObject MySMDW = null;
	/// <summary>
	/// Absolute Time.time at which the running clock ends, or 0 when none is running; PauseTimer
	/// uses it to compute the remaining time.
	/// </summary>
	float fLastEndClockTime = 0f;
	/// <summary>
	/// Seconds saved by PauseTimer; when above 0, StartClock resumes from it once and then clears
	/// it.
	/// </summary>
	float fRemainingClockTime = 0f;
	/// <summary>
	/// While true, StartTimer starts nothing and an expiring clock skips the countdown.
	/// </summary>
	public bool bKilledForNow = false;
	/// <summary>
	/// 0 means the object enters from the left moving right, and 1 means it enters from the right
	/// moving left.
	/// </summary>
	int nDir = 0;
	public Material RightSide;
	public Material LeftSide;
	/// <summary>
	/// Level on which the object last spawned; when it equals nCurLevel, StartClock uses the
	/// shorter repeating spawn time.
	/// </summary>
	private int nLevelOfLastTime = NOT_FOUND;
	private int nCurEpisode = NOT_FOUND;
	private int nCurLevel = NOT_FOUND;
	bool IsPaused = false;

	//smdw terror music

	public float fMusicVolume = 0.25f;


	// Use this for initialization
	void Start()
	{
		// StartClock and CommenceCountdown read Defaults, so Start must have run before
		// ChangeLevel or StartTimer.
		Defaults = GlobalManager.GetDefaults().generalDefaults;
	}

	IEnumerator CommenceCountdown()
	{
		bIsAlive = true;
		Debug.Log("Commencing Countdown");
		//make an alert GUI widget flash
		nDir = Random.Range(0, 2);
		float fHorizontalPercentOffset = 0f;
		HORIZONTAL_GUIDE theHGuide = HORIZONTAL_GUIDE.CENTER;
		Material theMat;
		Vector3 thePos;
		if (nDir == 0)
		{
			theMat = LeftSide;
			thePos = new Vector3(GameManager.HalfGameBounds.x * -1f, 0, 0);
			fHorizontalPercentOffset = .05f;
			theHGuide = HORIZONTAL_GUIDE.LEFT;
		}
		else
		{
			theMat = RightSide;
			thePos = new Vector3(GameManager.HalfGameBounds.x, 0, 0);
			fHorizontalPercentOffset = -.05f;
			theHGuide = HORIZONTAL_GUIDE.RIGHT;
		}

		System.Collections.Generic.List<GuiFormPopUp.FormImportItem> myList = new System.Collections.Generic.List<GuiFormPopUp.FormImportItem>();
		GuiFormPopUp.FormImportItem myItem = new GuiFormPopUp.FormImportItem(theMat, thePos, theHGuide, fHorizontalPercentOffset, VERTICAL_GUIDE.MIDDLE, 0f);
		myList.Add(myItem);
		GuiListener.Instance.OpenGenericPopUpWindowMessage(string.Empty, GuiFormPopUp.eFormBG.None, myList);

		// Base 5 and adder 1 in episode 2 give 7 seconds: 4 of rumble, then the warning sound, 1
		// second, and 2 more; the spawn lands as the 7-second shake ends.
		float duration = Defaults.SMDWWarningSecondsBase + Defaults.SMDWWarningSecondsAdderPerEpisode * nCurEpisode;
		float fShakeAndRumbleCountdown = duration - 3f;
		float waitTime = 1f;
		float shakeAfterWaitTime = 2f;
		CameraShake.instance.DoCameraShake(fShakeAndRumbleCountdown + 3f, 0.35f);
		Sound.PlaySound(Sound.eSoundID.eWormRumble, 0f, true, Sound.eChannels.eSMDW);
		StartCoroutine(FadeInRumble(true));
		yield return new WaitForSeconds(fShakeAndRumbleCountdown);

		Sound.PlaySound(Sound.eSoundID.eWormWarning, 0.4f, false, Sound.eChannels.eGen0);
		yield return new WaitForSeconds(waitTime);//wait one second so the warning sound is done
		//ensure the rumble sound isnt... there
		Sound.UpdateChannelVolume(Sound.eChannels.eSMDW, 0f);
		yield return new WaitForSeconds(shakeAfterWaitTime);

		GoSMDWGo();

	}

	IEnumerator FadeInRumble(bool fadingIn)
	{
		float interval = .05f;
		float volumeStep = .05f;
		float baseVolume = 0f;
		float fRumbleVolumeMultiplier = .2f;
		float fMusicVolumeMultiplier = .25f;
		// Steps of 0.05 every 0.05 seconds take about one second. Fading in, music drops from its
		// 0.25 cap toward 0 while rumble rises to 0.2.
		while (baseVolume <= 1f)
		{
			baseVolume += volumeStep;
			Sound.UpdateChannelVolume(Sound.eChannels.eMusic, fadingIn ? (1f - baseVolume) * fMusicVolumeMultiplier : baseVolume * fMusicVolumeMultiplier);
			Sound.UpdateChannelVolume(Sound.eChannels.eSMDW, fadingIn ? baseVolume * fRumbleVolumeMultiplier : (1f - baseVolume) * fRumbleVolumeMultiplier);
			yield return new WaitForSeconds(interval);
		}
	}

	private void UpdateMusicAndRumbleSoundsBasedOffRumbleFraction(float rumbleFraction)
	{
		float fRumbleVolumeMultiplier = .2f;
		// A fraction of 0 restores music to fMusicVolume with silent rumble; a fraction of 1
		// silences music and sets rumble to 0.2.
		Sound.UpdateChannelVolume(Sound.eChannels.eMusic, (1f - rumbleFraction) * fMusicVolume);
		Sound.UpdateChannelVolume(Sound.eChannels.eSMDW, rumbleFraction * fRumbleVolumeMultiplier);
	}

	IEnumerator InitiateMainCameraShake()
	{
		float maxIntensity = 0.8f;
		float intensity = maxIntensity;
		float interval = 0.05f;
		// Only x distance counts. The object starts 50 units away, so the first frames give
		// fraction 0.5 and intensity 0.4.
		float distance = Mathf.Abs(MySMDW.transform.position.x - MyPlayer.transform.position.x);
		while (distance <= 100f)
		{
			CameraShake.instance.DoCameraShake(interval, intensity);
			yield return new WaitForSeconds(interval);
			distance = Mathf.Abs(MySMDW.transform.position.x - MyPlayer.transform.position.x);
			float rumbleFraction = 1f - distance / 100f;
			UpdateMusicAndRumbleSoundsBasedOffRumbleFraction(rumbleFraction);
			intensity = rumbleFraction * maxIntensity;
		}

		// At 40 units per second the object passes a still player after about 1.25 seconds and
		// leaves the 100-unit range after about 3.75 seconds.
		Die();
	}

	public void GoSMDWGo()
	{
		// Uses the current room's ItemsContainer height for the spawn and caps music at 0.25
		// during the pass.
		GoSMDWGo(GameManager.FindMe().GetCurrentRoom().ItemsContainer.transform.position, .25f);
	}

	/// <summary>
	/// Marks the hazard alive and picks its side without any popup, wait or spawn; GoSMDWGo later
	/// uses this nDir.
	/// </summary>
	public void PrepSMDWNoCountdown()
	{
		bIsAlive = true;
		nDir = Random.Range(0, 2);
		Sound.PlaySound(Sound.eSoundID.eWormRumble, 0f, true, Sound.eChannels.eSMDW);
	}

	public void GoSMDWGo(Vector3 currentRoomPos, float musicVolume)
	{

		GuiListener.Instance.KillTheGenericPopUp();
		Sound.UpdateChannelVolume(Sound.eChannels.eSMDW, 0.2f);
		Sound.PlaySound(Sound.eSoundID.eWormAttack, 0.4f, false, Sound.eChannels.eGen0);
		MySMDW = (GameObject)GameObject.Instantiate(SMDWPrefab);
		if (nDir == 0)
		{
			MySMDW.transform.position = new Vector3(MyPlayer.transform.position.x - DistanceFromPlayer, currentRoomPos.y, MyPlayer.transform.position.z);
			// Velocity points toward the player, and the offset is DistanceFromPlayer on the nDir
			// side.
			MySMDW.rigidbody.velocity = new Vector3(40, 0, 0);
		}
		else
		{
			MySMDW.transform.position = new Vector3(MyPlayer.transform.position.x + DistanceFromPlayer, currentRoomPos.y, MyPlayer.transform.position.z);
			MySMDW.rigidbody.velocity = new Vector3(-40, 0, 0);
			// Flip it on its x axis.
			MySMDW.transform.localScale = new Vector3(MySMDW.transform.localScale.x * -1, MySMDW.transform.localScale.y, MySMDW.transform.localScale.z);
		}

		// Stored so UpdateMusicAndRumbleSoundsBasedOffRumbleFraction knows what music volume to
		// restore.
		fMusicVolume = musicVolume;
		StartCoroutine(InitiateMainCameraShake());
		// Recording the level makes the next clock on this level use the repeating spawn time.
		nLevelOfLastTime = nCurLevel;
	}

	public void ChangeLevel(int level, int episode)
	{
		// A call with unchanged level and episode does nothing. An out-of-range level never
		// updates nCurLevel, so repeating that call passes this check again.
		if (nCurLevel != level || nCurEpisode != episode)
		{

			//start the new timer, out of the box of course. Killing the worm, off course.
			if (level >= 1 && level <= MAX_LEVELS_INIT_SMDW)
			{
				// Clearing this makes the first clock on the new level use the initial spawn time.
				nLevelOfLastTime = NOT_FOUND;
				nCurLevel = level;
				nCurEpisode = episode;
				KillTimer();//just in case, we wanted to be quick
				StartTimer();
			}

			if (bIsAlive)
			{
				// This Die restarts the clock with whatever level is current, even when the new
				// level was out of range and left the old one in place.
				Die(2f);
			}
		}
	}

	IEnumerator StartClock()
	{
		float clockTime;
		if (fRemainingClockTime > 0)
		{
			// Remaining 12 seconds from a pause resumes a 12-second wait.
			clockTime = fRemainingClockTime;
		}
		else if (nLevelOfLastTime == nCurLevel)
		{
			// Base 30 and adder 5 on level 2 of episode 3 give 30 + 5*2*3 = 60 seconds.
			clockTime = Defaults.SMDWRepeatingSpawnBaseSeconds + Defaults.SMDWRepeatingSpawnSecondsAdderPerLevel * nCurLevel * nCurEpisode;
		}
		else
		{
			clockTime = Defaults.SMDWInitialSpawnBaseSeconds + Defaults.SMDWInitialSpawnSecondsAdderPerLevel * nCurLevel * nCurEpisode;
		}

		// This is recorded before the fallback below, so a non-positive clock time leaves no
		// remaining time for PauseTimer to save.
		fLastEndClockTime = Time.time + clockTime;
		fRemainingClockTime = 0f;

		if (clockTime <= 0f) //if somehow we got the zero, set it to default worm time
		{
			clockTime = MAX_SMPW_NOT_INIT_TIME;
		}

		yield return new WaitForSeconds(clockTime);
		if (!bKilledForNow)
		{
			fLastEndClockTime = 0f;
			StartCoroutine(CommenceCountdown());
		}
	}


	//wrappers

	public void StartTimer()
	{
		if (!bKilledForNow)
		{
			StartCoroutine(StartClock());
		}
	}

	public void Die(float delay)
	{

		bIsAlive = false;//ok, mayb this is for direct calls? like the die calls from somewhere ELSE
		// Stops every coroutine on this component, including the countdown, rumble fade and shake
		// loop, before the clock restarts.
		KillTimer();
		if (!bKilledForNow)
		{
			StartTimer();//restart that crappy timer
		}
		GuiListener.Instance.KillTheGenericPopUp();
		CameraShake.instance.DoCameraShake(1f, 0.05f);
		UpdateMusicAndRumbleSoundsBasedOffRumbleFraction(0);
		if (MySMDW)
		{
			// The delay lets the object stay visible briefly; ChangeLevel passes 2 seconds.
			Object.Destroy(MySMDW, delay);
		}
	}

	/// <summary>
	/// A run under way ends first, as Die restarts the clock. Saves the unexpired clock time into
	/// fRemainingClockTime, so the next StartClock resumes from it instead of recomputing.
	/// </summary>
	public void PauseTimer()
	{
		if (!IsPaused)
		{
			if (bIsAlive)
			{
				Die();
			}
			// When Die just ran, StartClock has already executed up to its wait and set this
			// field, so the saved remainder is the full new clock time.
			if (fLastEndClockTime > Time.time)
			{
				fRemainingClockTime = fLastEndClockTime - Time.time;
				fLastEndClockTime = 0f;
			}
			KillTimer();
			IsPaused = true;
		}
	}

	public void UnpauseTimer()
	{
		if (IsPaused)
		{
			// StartTimer does nothing while bKilledForNow is set, yet the pause flag still clears.
			StartTimer();
			IsPaused = false;
		}
	}

	public void Die()
	{
		Die(0f);
	}

	public void KillTimer()
	{
		StopAllCoroutines();
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
