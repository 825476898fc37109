/*
 * Adds music changes to the spleen boss fight's start, reset and exit, and starts and resets the
 * boss itself alongside them.
 */
using UnityEngine;

public class SpleenManager : BossManager
{
	private void Start()
	{
	}

	public override bool StartBoss()
	{
		// The boss and the music only start when the base manager accepts the start, and that
		// result is passed back to the caller.
		if (base.StartBoss())
		{
			myBoss.StartBoss();
			Sound.FadeData fadeData = new Sound.FadeData();
			fadeData.theSound = Sound.eSoundID.eSpleenMusic;
			fadeData.fVolume = 0.4f;
			fadeData.fDuration = 0.3f;
			Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fadeData));
			return true;
		}

		return false;
	}

	public override void ResetBoss()
	{
		base.ResetBoss();
		Sound.FadeData fadeData = new Sound.FadeData();
		fadeData.theSound = Sound.eSoundID.eMusic2;
		fadeData.fVolume = 0.25f;
		fadeData.fDuration = 0.7f;
		Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fadeData));
		myBoss.ResetBoss();
	}

	public override void OpenExit()
	{
		Sound.FadeData fadeData = new Sound.FadeData();
		fadeData.theSound = Sound.eSoundID.eMusic3;
		fadeData.fVolume = 0.25f;
		fadeData.fDuration = 0.7f;
		Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fadeData));
		// The exit music fade is started before the base opens the exit.
		base.OpenExit();
	}

	public override void OpenEntrance()
	{
		base.OpenEntrance();
	}
}
