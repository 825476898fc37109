using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's audio: one AudioSource per channel, one per generic loop and a pool of one-shot sources,
/// all on this object. Clips load from Resources/Sounds by the id's name without its leading 'e'.
/// </summary>
public class Sound : MonoBehaviour
{
	/// <summary>
	/// Names ending in a number belong to the category of the same name without it; see
	/// PlayRandomCategorySound.
	/// </summary>
	public enum eSoundID
	{
		eMusic1, eMusic2, eMusic3, eMusic4, eMusic5,
		eKidneyMusic, eSpleenMusic, eSpleenMusic2, eSpleenMusic3, eStomachMusic, eHeartMusic, eIntestineMusic,
		eOpenBttn, eCloseBttn, eGenericBttn, eItemSlideOpen, eItemSlideClose,
		eAttack0, ePlayerHit1, ePlayerDeath, ePlayerMove1, ePlayerMove2, eLevelUp, eDevolution, eEvoPoint,
		ePickUp0, ePickUp1, eCellCollect0, eShieldOn, eShieldOff, eShieldHit1, eZap1, eBlastWave, eStunner,
		eConsumableLoopStart, eConsumableLoopEnd, eAbsorberLoop, eCaffeineLoop, eCatalyzerLoop,
		eMinionRegenLoop, eMinionChemoBeaconLoop, eSpeedMutationLoop, eViralAssLoop,
		eMinionAttack0, eMinionSpawn0, eMinionChemo, eEnemyAttack0, eDeath0, eObsHit1, eObsBreak1,
		eWormRumble, eWormWarning, eWormAttack,
		eBossTrans0, eBossVictory0, eKidneyBossHurt, eSpleenTrans, eSpleenBreak, eHeartHurt, eHeartPop, eHeartDeath
	}

	public enum eChannels
	{
		eMusic,
		eFX,
		eGen0,
		ePlayerMovement,
		ePlayerMovement2,
		eSMDW
	}

	public class FadeData
	{
		public eSoundID theSound;
		public float fVolume;
		public float fDuration;
	}

	//singleton
	public static Sound instance = null;

	private const string SOUND_PATH = "Sounds/";
	private const float EPISODE_MUSIC_VOLUME = 0.25f;
	private const float BTTN_VOLUME = 0.5f;
	private const float CATEGORY_VOLUME = 0.5f;

	/// <summary>
	/// Categories in GuiFormSettings order: Music 0, FX 1, Ambient 2. A saved 0 means muted.
	/// </summary>
	private const int MUSIC = 0, FX = 1, AMBIENT = 2;
	private static string[] CategoryPrefs = new string[3] { "MusicSetting", "FXSetting", "AmbientSetting" };
	private static bool[] bCategoryMuted = new bool[3];
	private List<AudioSource>[] categorySources = new List<AudioSource>[3] { new List<AudioSource>(), new List<AudioSource>(), new List<AudioSource>() };

	private AudioSource[] channels;
	private Dictionary<eSoundID, AudioSource> genericLoops = new Dictionary<eSoundID, AudioSource>();
	private List<AudioSource> oneShots = new List<AudioSource>();
	private Dictionary<eSoundID, float> lastOverlapTime = new Dictionary<eSoundID, float>();
	private int nFadeCount;

	void Awake()
	{
		instance = this;

		for (int i = 0; i < CategoryPrefs.Length; i++)
		{
			bCategoryMuted[i] = PlayerPrefs.GetInt(CategoryPrefs[i], 1) == 0;
		}

		channels = new AudioSource[System.Enum.GetValues(typeof(eChannels)).Length];
		for (int i = 0; i < channels.Length; i++)
		{
			channels[i] = AddSource(GetChannelCategory((eChannels)i), gameObject);
		}
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	#region Sources
	private static int GetChannelCategory(eChannels theChannel)
	{
		switch (theChannel)
		{
			case eChannels.eMusic:
				return MUSIC;
			case eChannels.ePlayerMovement:
			case eChannels.ePlayerMovement2:
			case eChannels.eSMDW:
				return AMBIENT;
			default:
				return FX;
		}
	}

	private AudioSource AddSource(int nCategory, GameObject theObject)
	{
		AudioSource source = theObject.AddComponent<AudioSource>();
		source.mute = bCategoryMuted[nCategory];
		categorySources[nCategory].Add(source);
		return source;
	}

	/// <summary>
	/// A one-shot source that is not playing, so sounds fired together overlap instead of cutting
	/// each other off.
	/// </summary>
	private AudioSource GetFreeOneShot()
	{
		foreach (AudioSource source in oneShots)
		{
			if (!source.isPlaying)
				return source;
		}
		oneShots.Add(AddSource(FX, gameObject));
		return oneShots[oneShots.Count - 1];
	}

	private static AudioClip LoadClip(eSoundID theSound)
	{
		return (AudioClip)Resources.Load(SOUND_PATH + theSound.ToString().Substring(1), typeof(AudioClip));
	}

	private static void Play(AudioSource source, eSoundID theSound, float fVolume, bool bLoop, float fPitch)
	{
		source.clip = LoadClip(theSound);
		source.volume = fVolume;
		source.loop = bLoop;
		source.pitch = fPitch;
		source.Play();
	}
	#endregion

	#region Play
	/// <summary>
	/// One-shot on a free source.
	/// </summary>
	public static void PlaySound(eSoundID theSound, float fVolume)
	{
		if (null == instance)
			return;
		Play(instance.GetFreeOneShot(), theSound, fVolume, false, 1f);
	}

	/// <summary>
	/// Replaces whatever the channel is playing.
	/// </summary>
	public static void PlaySound(eSoundID theSound, float fVolume, bool bLoop, eChannels theChannel)
	{
		PlaySound(theSound, fVolume, bLoop, 1f, theChannel);
	}

	public static void PlaySound(eSoundID theSound, float fVolume, bool bLoop, float fPitch, eChannels theChannel)
	{
		if (null == instance)
			return;
		Play(instance.channels[(int)theChannel], theSound, fVolume, bLoop, fPitch);
	}

	/// <summary>
	/// Plays the sound over any copies of itself still playing, but drops it when the same sound
	/// fired less than fDelay seconds ago.
	/// </summary>
	public static void FireOverlapingSound(eSoundID theSound, float fVolume, float fDelay)
	{
		if (null == instance)
			return;
		float fLast;
		if (instance.lastOverlapTime.TryGetValue(theSound, out fLast) && Time.time - fLast < fDelay)
			return;
		instance.lastOverlapTime[theSound] = Time.time;
		PlaySound(theSound, fVolume);
	}

	/// <summary>
	/// Picks one id at random among those sharing theSound's name without its trailing digits, e.g.
	/// ePlayerHit1 picks among ePlayerHit1, ePlayerHit2...
	/// </summary>
	public static void PlayRandomCategorySound(eSoundID theSound)
	{
		string sCategory = theSound.ToString().TrimEnd("0123456789".ToCharArray());
		List<eSoundID> category = new List<eSoundID>();
		foreach (eSoundID id in System.Enum.GetValues(typeof(eSoundID)))
		{
			if (id.ToString().TrimEnd("0123456789".ToCharArray()) == sCategory)
				category.Add(id);
		}
		PlaySound(category[Random.Range(0, category.Count)], CATEGORY_VOLUME);
	}

	public static void PlayOpenBttnSound()
	{
		PlaySound(eSoundID.eOpenBttn, BTTN_VOLUME);
	}

	public static void PlayCloseBttnSound()
	{
		PlaySound(eSoundID.eCloseBttn, BTTN_VOLUME);
	}

	public static void PlayGenericBttnSound()
	{
		PlaySound(eSoundID.eGenericBttn, BTTN_VOLUME);
	}
	#endregion

	#region Channels
	public static void UpdateChannelVolume(eChannels theChannel, float fVolume)
	{
		if (null != instance)
			instance.channels[(int)theChannel].volume = fVolume;
	}

	public static void UpdateChannelPitch(eChannels theChannel, float fPitch)
	{
		if (null != instance)
			instance.channels[(int)theChannel].pitch = fPitch;
	}
	#endregion

	#region GenericLoops
	/// <summary>
	/// Each loop id has its own source, so several item loops can run together.
	/// </summary>
	public static void PlayGenericSoundLoop(eSoundID theSound, float fVolume)
	{
		PlayGenericSoundLoop(theSound, fVolume, false, Vector3.zero);
	}

	/// <summary>
	/// With bAtPosition the loop plays from its own object placed at vPosition.
	/// </summary>
	public static void PlayGenericSoundLoop(eSoundID theSound, float fVolume, bool bAtPosition, Vector3 vPosition)
	{
		if (null == instance)
			return;
		AudioSource source;
		if (!instance.genericLoops.TryGetValue(theSound, out source) || !source)
		{
			GameObject theObject = instance.gameObject;
			if (bAtPosition)
			{
				theObject = new GameObject();
				theObject.name = theSound.ToString();
				theObject.transform.parent = instance.transform;
			}
			source = instance.AddSource(FX, theObject);
			instance.genericLoops[theSound] = source;
		}
		if (bAtPosition)
			source.transform.position = vPosition;
		Play(source, theSound, fVolume, true, 1f);
	}

	public static void StopGenericSoundLoop(eSoundID theSound)
	{
		AudioSource source;
		if (null != instance && instance.genericLoops.TryGetValue(theSound, out source))
			source.Stop();
	}

	public static void ModifyGenericSoundLoopSetting(eSoundID theSound, float fVolume)
	{
		AudioSource source;
		if (null != instance && instance.genericLoops.TryGetValue(theSound, out source))
			source.volume = fVolume;
	}
	#endregion

	#region Music
	/// <summary>
	/// Episode n plays eMusic n (1 to 5).
	/// </summary>
	public void KickoffMusic(int nEpisode)
	{
		eSoundID theMusic = (eSoundID)((int)eSoundID.eMusic1 + Mathf.Clamp(nEpisode, 1, 5) - 1);
		PlaySound(theMusic, EPISODE_MUSIC_VOLUME, true, eChannels.eMusic);
	}

	/// <summary>
	/// Fades the music channel to silence over fDuration, switches to theSound (looping) and fades it
	/// in to fVolume over fDuration. A later fade takes over from one still running.
	/// </summary>
	public IEnumerator FadeOutThenInMusic(FadeData theFade)
	{
		int nFade = ++nFadeCount;
		AudioSource music = channels[(int)eChannels.eMusic];
		float fStartVolume = music.volume;

		for (float t = 0f; t < theFade.fDuration; t += Time.deltaTime)
		{
			music.volume = Mathf.Lerp(fStartVolume, 0f, t / theFade.fDuration);
			yield return null;
			if (nFade != nFadeCount)
				yield break;
		}

		Play(music, theFade.theSound, 0f, true, 1f);

		for (float t = 0f; t < theFade.fDuration; t += Time.deltaTime)
		{
			music.volume = Mathf.Lerp(0f, theFade.fVolume, t / theFade.fDuration);
			yield return null;
			if (nFade != nFadeCount)
				yield break;
		}
		music.volume = theFade.fVolume;
	}
	#endregion

	#region Settings
	public static bool IsMuted(int nCategory)
	{
		return bCategoryMuted[nCategory];
	}

	public static void SetCategoryMute(int nCategory, bool bMute)
	{
		bCategoryMuted[nCategory] = bMute;
		if (null == instance)
			return;
		foreach (AudioSource source in instance.categorySources[nCategory])
		{
			if (source)
				source.mute = bMute;
		}
	}

	/// <summary>
	/// nValue 1 saves the category as on, 0 as muted; Awake reads it back.
	/// </summary>
	public static void UpdateSoundPlayerPrefs(int nCategory, int nValue)
	{
		PlayerPrefs.SetInt(CategoryPrefs[nCategory], nValue);
	}
	#endregion
}
