using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A Manager class that is responsible for managing all audio, including background music and sound effects
/// </summary>
public class AudioManager : Manager {

	/// <summary>
	/// An enumeration defining the File names for all Audio
	/// </summary>
	public enum Audio {
		NONE,
		MenuButtonClick,
		MenuMusic,
		Button,
		PickUp,
		Drop,
		Jump,
		Idle1,
		Idle2,
		StonePlatform,
		Toss,
		Signal1,
		Signal2
	}
	public AudioClip flightMusic;
	AudioSourceScript backgroundMusicSource;
	//Float representations of volume
	public float music = 0.7f;
	public float sounds = 1f;

	//Time that this object was instantiated
	public float startTime;

	//The list of audio currently being played
	public List<AudioSourceScript> playingMusic = new List<AudioSourceScript>();
	public List<AudioSourceScript> playingSounds = new List<AudioSourceScript>();

	/// <summary>
	/// Constructor for this AudioManager
	/// </summary>
	/// <param name="managers">The Managers object</param>
	public AudioManager(Managers managers) {
		this.managers = managers;
	}

	/// <summary>
	/// Reset the AudioManger back to its default variables
	/// </summary>
	public override void Reset() {
		startTime = Time.time;
	}

	/// <summary>
	/// Load the settings for the audio
	/// </summary>
	private void Start() {
		LoadSettings();
	}

	/// <summary>
	/// Major update loop that runs through all the continuously updating commands within this manager
	/// </summary>
	public override void Update() {
	}

	/// <summary>
	/// Stops a sound that is currently playing
	/// </summary>
	/// <param name="audio">The type of audio to stop</param>
	public void StopSound(Audio audio) {
		// The list is not modified here. Each destroyed source removes itself from playingSounds
		// in its OnDestroy.
		foreach(AudioSourceScript audioSource in playingSounds) {
			if(audioSource.playingAudio == audio) {
				Object.Destroy(audioSource.gameObject);
			}
		}
	}

	/// <summary>
	/// Plays the indicated sound, parenting the sound to the indicated Transform, and destroys the sound after a duration elapses
	/// </summary>
	/// <param name="audio">The type of audio to play</param>
	/// <param name="duration">How long this audio should last</param>
	/// <param name="parent">The Transform to attach this audio to</param>
	public void PlayAudio(Audio audio, float duration, Transform parent) {
		// The source is placed at the parent's position and rotation and then parented, so it
		// follows the parent. TimedDestruction removes it after duration.
		AudioSourceScript audioSource = (AudioSourceScript)Object.Instantiate(managers.resourceManager.audioSourcePrefab, parent.transform.position, parent.transform.rotation);
		audioSource.transform.parent = parent;
		audioSource.gameObject.name = audio.ToString();
		audioSource.playingAudio = audio;
		AttachAudio(audio, audioSource);
		// This overload alone sets a lifetime, after AttachAudio so the clip's length does not
		// replace it. The others rely on the clip itself or on later stop or fade calls.
		audioSource.gameObject.GetComponent<TimedDestruction>().cooldownLength = duration;
	}

	/// <summary>
	/// Plays the indicated sound, positioning the audio at the specified vector, and parenting this audio to the indicated Transform
	/// </summary>
	/// <param name="audio">The Type of audio to play</param>
	/// <param name="parent">The Transform to attach this audio to</param>
	/// <param name="position">The position to place this audio</param>
	public void PlayAudio(Audio audio, Transform parent, Vector3 position) {
		AudioSourceScript audioSource = (AudioSourceScript)Object.Instantiate(managers.resourceManager.audioSourcePrefab, position, parent.transform.rotation);
		audioSource.transform.parent = parent;
		audioSource.gameObject.name = audio.ToString();
		audioSource.playingAudio = audio;
		AttachAudio(audio, audioSource);
	}


	/// <summary>
	/// Plays the indicated sound, parenting the sound to the indicated Transform
	/// </summary>
	/// <param name="audio">The type of audio to play</param>
	/// <param name="parent">The Transform to attach this audio to</param>
	public void PlayAudio(Audio audio, Transform parent) {
		AudioSourceScript audioSource = (AudioSourceScript)Object.Instantiate(managers.resourceManager.audioSourcePrefab, parent.transform.position, parent.transform.rotation);
		audioSource.transform.parent = parent;
		audioSource.gameObject.name = audio.ToString();
		audioSource.playingAudio = audio;
		AttachAudio(audio, audioSource);
	}

	/// <summary>
	/// Plays the indicated sound, parenting the sound to the indicated Transform and fading it in over a specified duration
	/// </summary>
	/// <param name="audio">The type of audio to play</param>
	/// <param name="parent">The Transform to attach this audio to</param>
	/// <param name="fadeDuration">The amount of time this fade in should take</param>
	public void PlayAudio(Audio audio, Transform parent, float fadeDuration) {
		AudioSourceScript audioSource = (AudioSourceScript)Object.Instantiate(managers.resourceManager.audioSourcePrefab, parent.transform.position, parent.transform.rotation);
		audioSource.transform.parent = parent;
		audioSource.gameObject.name = audio.ToString();
		audioSource.playingAudio = audio;
		AttachAudio(audio, audioSource);
		// MenuMusic fades in through the music coroutine, and everything else through the
		// single-audio fade.
		if(audio == Audio.MenuMusic) {
			managers.coroutineManager.StartCoroutine(managers.coroutineManager.FadeInMusic(audioSource, fadeDuration));
		} else {
			managers.coroutineManager.StartCoroutine(managers.coroutineManager.FadeInSingleAudio(audioSource, fadeDuration));
		}
	}

	/// <summary>
	/// Loads an audio, parenting the sound to the indicated Transform, playing the intial sound, and playing the loop sound after the initial has finished
	/// </summary>
	/// <param name="initial">The type of intiial audio to play</param>
	/// <param name="loop">The type of audio to attach for looping audio</param>
	/// <param name="parent">The Transform to attach this audio to</param>
	public void PlayAudio(Audio initial, Audio loop, Transform parent) {
		//Load the initial audioSource
		AudioSourceScript audioSource = (AudioSourceScript)Object.Instantiate(managers.resourceManager.audioSourcePrefab, parent.transform.position, parent.transform.rotation);
		audioSource.transform.parent = parent;
		audioSource.gameObject.name = initial.ToString();
		audioSource.playingAudio = initial;
		AttachAudio(initial, audioSource);
		//Load the loop audioSource and start the process to play after the initial has finished
		managers.coroutineManager.StartCoroutine(managers.coroutineManager.LoopAfterInitial(audioSource, loop, parent));
	}

	/// <summary>
	/// Ends the specified audio type, playing the end audio type, parenting the end audio type to the the specified Transform
	/// </summary>
	/// <param name="initial">The initial audio type</param>
	/// <param name="loop">The looping audio type</param>
	/// <param name="end">The end audio type</param>
	/// <param name="parent">The Transform to parent the end audio type to</param>
	public void EndSound(Audio initial, Audio loop, Audio end, Transform parent) {
		// Only the first matching source is handled and the end sound plays once. If the initial
		// is still playing it is only flagged stopped, so the loop is not started.
		foreach(AudioSourceScript audiosource in playingSounds) {
			if(audiosource.playingAudio == initial) {
				audiosource.stopped = true;
				PlayAudio(end, parent);
				return;
			} else if(audiosource.playingAudio == loop) {
				Object.Destroy(audiosource.gameObject);
				PlayAudio(end, parent);
				return;
			}
		}
	}

	/// <summary>
	/// Determines if a certain audio type is currently playing and attached to the specified Transform
	/// </summary>
	/// <param name="audio">The audio type to search for</param>
	/// <param name="parent">The Transform to search</param>
	/// <returns>Whether or not the audio is attached to the specified Transform</returns>
	public bool isPlayingAudio(Audio audio, Transform parent) {
		// Only direct children are checked. The GetComponentInChildren call above just skips the
		// scan when no source exists anywhere below.
		if(parent.GetComponentInChildren<AudioSourceScript>()) {
			List<AudioSourceScript> parentSources = new List<AudioSourceScript>();
			for(int i = 0; i < parent.childCount; i++) {
				if(parent.GetChild(i).GetComponent<AudioSourceScript>()) {
					parentSources.Add(parent.GetChild(i).GetComponent<AudioSourceScript>());
				}
			}
			foreach(AudioSourceScript audioSource in parentSources) {
				if(audioSource.playingAudio == audio) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Loads a clip from the indicated type, attaches it to the specified AudioSourceScript, and determines if it should loop or add to the correct playing audio list
	/// </summary>
	/// <param name="audio">The type of audio to load</param>
	/// <param name="audioSource">The AudioSource to attach the audio clip to</param>
	private void AttachAudio(Audio audio, AudioSourceScript audioSource) {
		// MenuButtonClick and Jump get no clip and are not tracked, so those sources stay silent
		// objects. Only MenuMusic uses the music volume. The others are not set to the sounds
		// volume here.
		switch(audio) {
			case Audio.MenuMusic:
				audioSource.playSound(managers.resourceManager.menuMusic, true);
				audioSource.SetVolume(music);
				playingMusic.Add(audioSource);
				break;
			case Audio.MenuButtonClick:
				break;
			case Audio.PickUp:
				audioSource.playSound(managers.resourceManager.pickUp);
				playingSounds.Add(audioSource);
				break;
			case Audio.Drop:
				audioSource.playSound(managers.resourceManager.drop);
				playingSounds.Add(audioSource);
				break;
			case Audio.Jump:
				break;
			case Audio.Button:
				audioSource.playSound(managers.resourceManager.button);
				playingSounds.Add(audioSource);
				break;
			case Audio.Idle1:
				audioSource.playSound(managers.resourceManager.idle1, true);
				playingSounds.Add(audioSource);
				// The idle loops are fixed at 0.3, but a later SetVolume for sounds overwrites
				// that with the global value.
				audioSource.SetVolume(0.3f);
				break;
			case Audio.Idle2:
				audioSource.playSound(managers.resourceManager.idle2, true);
				playingSounds.Add(audioSource);
				audioSource.SetVolume(0.3f);
				break;
			case Audio.Signal1:
				audioSource.playSound(managers.resourceManager.signal1);
				playingSounds.Add(audioSource);
				break;
			case Audio.Signal2:
				audioSource.playSound(managers.resourceManager.signal2);
				playingSounds.Add(audioSource);
				break;
			case Audio.StonePlatform:
				audioSource.playSound(managers.resourceManager.stonePlatform);
				playingSounds.Add(audioSource);
				break;
			case Audio.Toss:
				audioSource.playSound(managers.resourceManager.toss);
				playingSounds.Add(audioSource);
				break;
		}
	}

	/// <summary>
	/// Changes the pitch of a specified transform's sound source
	/// </summary>
	/// <param name="pitchAddition">The amount to add to the pitch</param>
	/// <param name="duration">How long to add this pitch for</param>
	/// <param name="transform">The transform to search the audio source on</param>
	public void ChangePitchOverTime(float pitchAddition, float duration, Transform transform) {
		// This adds pitchAddition per second for each call, so it is meant to be called every
		// frame. It stops rising once pitch reaches 1.5 and may overshoot slightly on the last
		// step. Only the first AudioSourceScript under the transform is affected.
		changePitchSource = transform.GetComponentInChildren<AudioSourceScript>();
		if(changePitchSource.audio.pitch < 1.5) {
			changePitchSource.audio.pitch += pitchAddition * Time.deltaTime;
		}
	}

	/// <summary>
	/// Reverts the pitch of a specified transform's sound source
	/// </summary>
	/// <param name="duration">How long to lower the pitch for</param>
	/// <param name="transform">The transform to search the audio source on</param>
	public void RevertPitchOverTime(float duration, Transform transform) {
		changePitchSource = transform.GetComponentInChildren<AudioSourceScript>();
		// Pitch snaps back to 1 at once. duration is not used.
		changePitchSource.audio.pitch = 1f;
	}

	public bool changingPitch = false;
	float changePitchStartTime = 0;
	public float changePitchDuration = 0;
	AudioSourceScript changePitchSource;
	float changePitchAmount = 0;
	bool revertingPitch = false;
	public int changePitchDirection = 1;

	//Pauses or unpauses all sounds
	public void PauseSounds(bool pauseStatus) {
		foreach(AudioSourceScript audiosource in playingSounds) {
			if(pauseStatus) {
				// Only playingSounds are paused, and music keeps playing. Unpausing calls Play,
				// which also restarts any clip in the list that was not paused.
				audiosource.audio.Pause();
			} else {
				audiosource.audio.Play();
			}
		}
	}

	//Fading out the audio by a volume change amount, under the parent of each source of that type
	public void FadeOutAudio(float fadeTime, float volumeChange, Audio audio) {
		foreach(AudioSourceScript audioSource in (audio == Audio.MenuMusic ? playingMusic : playingSounds)) {
			if(audioSource.playingAudio == audio) {
				managers.coroutineManager.StartCoroutine(managers.coroutineManager.FadeOutAudioChildren(fadeTime, volumeChange, audioSource.transform.parent));
			}
		}
	}

	//Fades the audio out and stops it, with the audio type and how long to wait before stopping
	public void FadeOutAudioStop(Audio audio, float fadeTime) {
		//If this isn't the music, it's an audio specifically to one player
		if(audio != Audio.MenuMusic) {
			// This fades every tracked source of that type across all players. The overload below
			// limits it to one transform.
			foreach(AudioSourceScript audioSource in playingSounds) {
				if(audioSource.playingAudio == audio) {
					managers.coroutineManager.StartCoroutine(managers.coroutineManager.FadeOutSingleAudioStop(audioSource, audio, fadeTime));
				}
			}
		} else {
			foreach(AudioSourceScript audioSource in playingMusic) {
				if(audioSource.playingAudio == audio) {
					managers.coroutineManager.StartCoroutine(managers.coroutineManager.FadeOutSingleAudioStop(audioSource, audio, fadeTime));
				}
			}
		}
	}

	public void FadeOutAudioStop(Audio audio, float fadeTime, Transform parent) {
		// Only the first AudioSourceScript under parent is checked. If another type comes first,
		// nothing fades.
		if(parent.GetComponentInChildren<AudioSourceScript>() && parent.GetComponentInChildren<AudioSourceScript>().playingAudio == audio) {
			managers.coroutineManager.StartCoroutine(managers.coroutineManager.FadeOutSingleAudioStop(parent.GetComponentInChildren<AudioSourceScript>(), audio, fadeTime));
		}
			
	}

	/// <summary>
	/// Loads the settings for audio; currently keeps the default values
	/// </summary>
	public void LoadSettings() {
	}

	/// <summary>
	/// Retrieves an audio setting
	/// </summary>
	/// <param name="type">The type of setting to retrieve</param>
	/// <returns>The value of the indicated setting</returns>
	public float GetVolume(string type) {
		// Any type other than "music" is treated as the sound effects volume.
		if(type == "music") {
			return music;
		}
		return sounds;
	}

	/// <summary>
	/// Sets a setting for audio
	/// </summary>
	/// <param name="type">The type of setting to set</param>
	/// <param name="volume">The new volume</param>
	public void SetVolume(string type, float volume) {
		if(type == "music") {
			music = volume;
			// The new volume applies to sources already playing in the list as well as the stored
			// value used for future music.
			AdjustVolumeForPlayingAudio(playingMusic, volume);
		} else {
			sounds = volume;
			AdjustVolumeForPlayingAudio(playingSounds, volume);
		}
	}

	/// <summary>
	/// Sets the volume for all AudioSources in the indicated list
	/// </summary>
	/// <param name="playingAudio">The List of AudioSources to modify volume over</param>
	/// <param name="volume">The new volume amount</param>
	private void AdjustVolumeForPlayingAudio(List<AudioSourceScript> playingAudio, float volume) {
		foreach(AudioSourceScript audio in playingAudio) {
			audio.SetVolume(volume);
		}
	}
}
