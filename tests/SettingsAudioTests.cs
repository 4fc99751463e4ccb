/*
 * Runs scenarios against the game's settings and audio managers and checks the results. Settings
 * should survive a restart through PlayerPrefs and choose a menu camera. Each PlayAudio form
 * should put a source under a transform with the expected clip and volume. Sources are stopped,
 * paused, re-pitched and faded, a random-interval player fires on schedule, and AudioSourceScript
 * sets its own volume and lifetime. Each test starts a fresh game through Play.Start and moves
 * time forward with Host frames, which Seconds counts at 60 frames a second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using A = AudioManager.Audio;

public class SettingsAudioTests
{
	[Fact]
	public void SettingsComeBackFromPlayerPrefsAndPickTheMenuCamera()
	{
		MenuCamera camera;
		SettingsManager settings = Play.Start().settingsManager;
		// Only the effect volume and an oculus value of 2 are stored before the restart; the other
		// four settings are expected to come back at 1, 0.35, 1 and false.
		PlayerPrefs.SetFloat("setting_sfxVolume", 0.6f);
		PlayerPrefs.SetInt("setting_oculus", 2);
		// Save writes the values out before the restart reads them back.
		PlayerPrefs.Save();
		settings = Restart(out camera);
		Assert.Equal(new object[] { 1f, 0.6f, 0.35f, 1, false }, Values(settings));
		// Even with the stored oculus value of 2, the regular camera is expected to be the active
		// one.
		Assert.True(camera.RegularCamera.activeSelf && !camera.OculusCamera.activeSelf);

		// ChangeIsFullscreen toggles: the first call is expected to give 1920x1080 fullscreen and
		// the second 1280x720 windowed.
		settings.ChangeIsFullscreen();
		Assert.Equal(new object[] { 1920, 1080, true }, new object[] { Screen.width, Screen.height, Screen.fullScreen });
		settings.ChangeIsFullscreen();
		Assert.Equal(new object[] { 1280, 720, false }, new object[] { Screen.width, Screen.height, Screen.fullScreen });

		settings.musicVolume = 0.4f;
		settings.mouseSensitivity = 0.5f;
		settings.qualityLevel = 3;
		settings.useOculusRift = true;
		// SaveSettings has to run before the restart, or Values would read the earlier stored
		// settings.
		settings.SaveSettings();
		settings = Restart(out camera);
		Assert.Equal(new object[] { 0.4f, 0.6f, 0.5f, 3, true }, Values(settings));
		Assert.True(camera.OculusCamera.activeSelf && !camera.RegularCamera.activeSelf);
	}

	[Fact]
	public void EachPlayAudioFormPlaysItsClipUnderItsParentUntilItsClipOrLifetimeEnds()
	{
		Managers managers = Play.Start();
		AudioManager audio = managers.audioManager;
		ResourceManager clips = managers.resourceManager;
		managers.settingsManager.soundEffectVolume = 0.8f;
		Transform p = Spot();
		p.position = new Vector3(1, 2, 3);
		// All six PlayAudio forms share parent p, so Source can tell them apart only by their
		// audio value.
		audio.PlayAudio(A.PickUp, p);
		audio.PlayAudio(A.Drop, p, new Vector3(4, 5, 6));
		audio.PlayAudio(A.Signal1, 3f, p);
		audio.PlayAudio(A.Idle1, p);
		audio.PlayAudio(A.Toss, p, 0.5f);
		audio.PlayAudio(A.Signal2, A.Idle2, p);
		Plays(Source(p, A.PickUp), clips.pickUp, 0.8f);
		Assert.Equal(p.position, Source(p, A.PickUp).transform.position);
		Plays(Source(p, A.Drop), clips.drop, 0.8f);
		Assert.Equal(new Vector3(4, 5, 6), Source(p, A.Drop).transform.position);
		Plays(Source(p, A.Signal1), clips.signal1, 0.8f);
		// The idle clip is expected at 0.3 rather than the 0.8 effect volume set above.
		Plays(Source(p, A.Idle1), clips.idle1, 0.3f);
		Plays(Source(p, A.Toss), clips.toss, 0.8f);
		Plays(Source(p, A.Signal2), clips.signal2, 0.8f);

		// The 1 s clips are over: the intro gave way to its loop; the 3 s lifetime goes on.
		Seconds(1.1f);
		// Seconds(1.1f) is 66 frames, enough for the one-second clips to end and their sources to
		// leave p.
		Assert.Null(Source(p, A.PickUp) ?? Source(p, A.Drop) ?? Source(p, A.Toss) ?? Source(p, A.Signal2));
		Plays(Source(p, A.Idle2), clips.idle2, 0.3f);
		// playingSounds keeps only live sources, in the order they were started.
		Assert.Equal(new[] { A.Signal1, A.Idle1, A.Idle2 }, audio.playingSounds.Select(s => s.playingAudio));
		Seconds(2);
		Assert.Null(Source(p, A.Signal1));
		Assert.Equal(new[] { A.Idle1, A.Idle2 }, audio.playingSounds.Select(s => s.playingAudio));
		// Both idle sources are expected to loop, so nothing ends them on its own.
		Assert.True(Source(p, A.Idle1).audio.loop && Source(p, A.Idle2).audio.loop);
	}

	[Fact]
	public void StopAndEndSoundLeaveNothingLoopingAfterTheEndSound()
	{
		AudioManager audio = Play.Start().audioManager;
		Transform p = Spot(), q = Spot();
		audio.PlayAudio(A.PickUp, p);
		audio.PlayAudio(A.Signal1, A.Idle1, q);
		Assert.True(audio.isPlayingAudio(A.PickUp, p));
		Assert.False(audio.isPlayingAudio(A.Drop, p) || audio.isPlayingAudio(A.PickUp, q));
		audio.StopSound(A.PickUp);
		// StopSound takes effect only after a frame has passed, so the check follows Host.Frame.
		Host.Frame();
		Assert.False(audio.isPlayingAudio(A.PickUp, p));

		// Ended during its intro.
		audio.EndSound(A.Signal1, A.Idle1, A.Signal2, q);
		// Ending during the intro starts the end sound at once; two seconds later neither it nor
		// the loop remains.
		Assert.True(audio.isPlayingAudio(A.Signal2, q));
		Seconds(2);
		Assert.False(audio.isPlayingAudio(A.Idle1, q));
		Assert.Empty(audio.playingSounds);

		// Ended during its loop.
		audio.PlayAudio(A.Signal1, A.Idle1, q);
		Seconds(1.1f);
		Assert.True(audio.isPlayingAudio(A.Idle1, q));
		audio.EndSound(A.Signal1, A.Idle1, A.Signal2, q);
		Host.Frame();
		Assert.False(audio.isPlayingAudio(A.Idle1, q));
		Assert.True(audio.isPlayingAudio(A.Signal2, q));
	}

	[Fact]
	public void PitchPauseAndVolumeReachThePlayingSources()
	{
		Managers managers = Play.Start();
		AudioManager audio = managers.audioManager;
		AudioSource music = managers.GetComponentInChildren<AudioSourceScript>().audio;
		Transform p = Spot();
		audio.PlayAudio(A.Idle1, p);
		AudioSource idle = Source(p, A.Idle1).audio;
		for (int i = 0; i < 90; i++)
		{
			audio.ChangePitchOverTime(0.5f, 1f, p);
			Host.Frame();
		}
		// Ninety frames of ChangePitchOverTime(0.5, 1, p) are expected to leave the pitch near
		// 1.5, and RevertPitchOverTime then sets it straight back to 1.
		Assert.InRange(idle.pitch, 1.49f, 1.51f);
		audio.RevertPitchOverTime(1f, p);
		Assert.Equal(1f, idle.pitch);

		audio.PauseSounds(true);
		// PauseSounds pauses effect sources only, so the music source keeps playing.
		Assert.True(!idle.isPlaying && music.isPlaying);
		audio.PauseSounds(false);
		Assert.True(idle.isPlaying);

		audio.SetVolume("sounds", 0.5f);
		audio.SetVolume("music", 0.2f);
		// SetVolume applies to the sources that are already playing, and GetVolume reads the same
		// value back for each key.
		Assert.Equal(new[] { 0.5f, 0.2f, 0.5f, 0.2f }, new[] { idle.volume, music.volume, audio.GetVolume("sounds"), audio.GetVolume("music") });
	}

	[Fact]
	public void FadeOutsStopOrKeepTheirSourcesAndFadeInsReachTheSettingsVolume()
	{
		Managers managers = Play.Start();
		AudioManager audio = managers.audioManager;
		managers.settingsManager.soundEffectVolume = 0.6f;
		Transform p = Spot(), q = Spot(), r = Spot(), s = Spot();
		audio.PlayAudio(A.Idle1, p);
		audio.PlayAudio(A.Idle1, q);
		audio.PlayAudio(A.Idle2, r);
		audio.PlayAudio(A.Idle2, s);
		AudioSource[] faded = { Source(p, A.Idle1).audio, Source(q, A.Idle1).audio, Source(r, A.Idle2).audio, managers.GetComponentInChildren<AudioSourceScript>().audio };
		// With no parent, every Idle1 source fades out; passing r limits the Idle2 fade to r's
		// source, so s keeps its Idle2.
		audio.FadeOutAudioStop(A.Idle1, 0.5f);
		audio.FadeOutAudioStop(A.Idle2, 0.5f, r);
		audio.FadeOutAudioStop(A.MenuMusic, 0.5f);
		Seconds(0.1f);
		Assert.InRange(faded[0].volume, 0.05f, 0.1f);
		Seconds(1);
		Assert.All(faded, a => Assert.Equal(0f, a.volume));
		// The faded sources are gone afterwards, leaving only s's Idle2 and no music.
		Assert.Equal(new[] { s }, audio.playingSounds.Select(x => x.transform.parent));
		Assert.Empty(audio.playingMusic);

		audio.FadeOutAudio(0.5f, 0.5f, A.Idle2);
		Seconds(0.25f);
		Assert.InRange(Source(s, A.Idle2).audio.volume, 0.2f, 0.24f);
		Seconds(2);
		// FadeOutAudio(0.5, 0.5) is expected to settle at 0.15 and keep the source; a target of 0
		// brings it to silence and clears fadingOut.
		Assert.Equal(0.15f, Source(s, A.Idle2).audio.volume, 3);
		audio.FadeOutAudio(0.5f, 0, A.Idle2);
		Seconds(0.6f);
		Assert.Equal(0f, Source(s, A.Idle2).audio.volume);
		Assert.False(Source(s, A.Idle2).fadingOut);

		managers.settingsManager.musicVolume = 0.9f;
		audio.PlayAudio(A.MenuMusic, p, 0.5f);
		audio.PlayAudio(A.Idle1, q, 0.5f);
		AudioSource music = Source(p, A.MenuMusic).audio, idle = Source(q, A.Idle1).audio;
		// The 0.5 form fades music and idle in from below their targets, ending at the music and
		// effect volumes of 0.9 and 0.6.
		Assert.True(music.volume < 0.8f && idle.volume < 0.4f);
		Seconds(1);
		Assert.Equal(new[] { 0.9f, 0.6f }, new[] { music.volume, idle.volume });
	}

	[Fact]
	public void RandomIntervalSoundPlaysAfterItsStartDelayThenBetweenItsWaits()
	{
		Managers managers = Play.Start();
		PlaySoundAtRandomIntervals sound = Spot().gameObject.AddComponent<PlaySoundAtRandomIntervals>();
		sound.repeatingSound = A.PickUp;
		sound.startDelay = 0.5f;
		sound.minWaitTime = 1f;
		sound.maxWaitTime = 2f;
		List<AudioSourceScript> seen = new List<AudioSourceScript>();
		List<float> times = new List<float>();
		float start = Time.time;
		// At most 600 frames, ten seconds, are run, and the loop stops after three plays have been
		// seen.
		for (int i = 0; i < 600 && times.Count < 3; i++)
		{
			Host.Frame();
			// Only sources not seen before count, so each new play is timed once, at the frame it
			// first appears.
			foreach (AudioSourceScript s in managers.audioManager.playingSounds.Except(seen).ToArray())
			{
				Assert.True(s.playingAudio == A.PickUp && s.transform.parent == sound.transform);
				seen.Add(s);
				times.Add(Time.time - start);
			}
		}
		// The tolerances allow about one 1/60 s frame around the 0.5 s delay and the 1 to 2 s
		// waits.
		Assert.InRange(times[0], 0.49f, 0.52f);
		Assert.InRange(times[1] - times[0], 0.99f, 2.02f);
		Assert.InRange(times[2] - times[1], 0.99f, 2.02f);
	}

	[Fact]
	public void AudioSourceScriptPlayFormsSetTheirVolumeAndLifetime()
	{
		Managers managers = Play.Start();
		managers.settingsManager.musicVolume = 0.5f;
		managers.settingsManager.soundEffectVolume = 0.8f;
		AudioClip clip = managers.resourceManager.drop;
		AudioSourceScript[] s = new AudioSourceScript[4];
		// Four separate copies of the prefab, so each play form configures its own source.
		for (int i = 0; i < s.Length; i++) s[i] = (AudioSourceScript)Object.Instantiate(managers.resourceManager.audioSourcePrefab);
		s[0].playMusic(clip, true);
		s[1].playSound(clip, 0.4f);
		s[2].playSound(clip, 0.4f, false);
		s[3].playSound(clip, true, 0.5f);
		Plays(s[0], clip, 0.5f);
		Plays(s[1], clip, 0.4f);
		Plays(s[2], clip, 0.4f);
		// The three playSound forms are all expected at 0.4, while playMusic takes the 0.5 music
		// volume.
		Plays(s[3], clip, 0.4f);
		Seconds(1.1f);
		// Unity's bool conversion is false for a destroyed object, so after 1.1 s only s[1] is
		// expected to have removed itself.
		Assert.Equal(new[] { true, false, true, true }, s.Select(x => (bool)x));
	}

	// The game started again on the same PlayerPrefs file, with a MenuCamera in the MainMenu scene.
	static SettingsManager Restart(out MenuCamera camera)
	{
		Managers managers = Scenes.Start();
		camera = Spot().gameObject.AddComponent<MenuCamera>();
		camera.OculusCamera = new GameObject("OculusCamera");
		camera.RegularCamera = new GameObject("RegularCamera");
		// One frame runs so the new MenuCamera has had a frame to act before the caller checks its
		// cameras.
		Host.Frame();
		return managers.settingsManager;
	}

	static object[] Values(SettingsManager s)
	{
		return new object[] { s.musicVolume, s.soundEffectVolume, s.mouseSensitivity, s.qualityLevel, s.useOculusRift };
	}

	static Transform Spot()
	{
		return new GameObject("Spot").transform;
	}

	static void Seconds(float seconds)
	{
		// Truncates to whole frames at 60 a second, so 1.1 s is 66 frames and 0.25 s is 15.
		Host.Frames((int)(seconds * 60));
	}

	// The source of that audio directly under parent, or null.
	static AudioSourceScript Source(Transform parent, A audio)
	{
		// Iterating a Transform visits its direct children only, so sources deeper in the
		// hierarchy are not found.
		foreach (Transform child in parent)
		{
			AudioSourceScript s = child.GetComponent<AudioSourceScript>();
			// Unity's bool check skips children that have no AudioSourceScript or whose script has
			// been destroyed.
			if (s && s.playingAudio == audio) return s;
		}
		return null;
	}

	static void Plays(AudioSourceScript s, AudioClip clip, float volume)
	{
		Assert.True(s.audio.isPlaying);
		Assert.Same(clip, s.audio.clip);
		// Volume is compared to three decimal places, so small float drift from fades still
		// passes.
		Assert.Equal(volume, s.audio.volume, 3);
	}
}
