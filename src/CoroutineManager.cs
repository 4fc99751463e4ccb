/*
 * Runs timed coroutines for GUI elements and audio sources: delayed opening and closing of an
 * Animating_Element, and per-frame volume fades. While Time.timeScale is 0, delays count frames
 * using guiManager.guiDeltaTime, because WaitForSeconds uses scaled time and would never finish
 * during a pause. Fades share the fadingOut flag on AudioSourceScript: fade-outs set it and
 * fade-ins stop when it is set, so a fade-out takes over a running fade-in. Loops re-check that
 * the Unity object still exists each frame, since an audio object may be destroyed mid-fade.
 */
using UnityEngine;
using System.Collections;

public class CoroutineManager : MonoBehaviour {
	
	public Managers managers;

	public IEnumerator OpenWithDelayEnumerator(Animating_Element guiElement,float delaySeconds){
		if (Time.timeScale == 0){
			// guiDeltaTime is only refreshed while time runs, so it holds the frame time from
			// before the pause; e.g. 0.5 s with guiDeltaTime 0.016 gives (int)31.25 = 31 frames.
			int framesWait = (int)(delaySeconds/managers.guiManager.guiDeltaTime);
			while (framesWait > 0){
				--framesWait;
				yield return new WaitForEndOfFrame();
			}
		}
		else{
			yield return new WaitForSeconds(delaySeconds);
		}
		// The open goes ahead only if the parent is absent or still drawing and the wait state
		// still reads 1; if that state changed during the delay, the open is dropped.
		if (guiElement.GetParentElement() == null || guiElement.GetParentElement().GetIsDrawing()){
			if (guiElement.IsWaitingOnDelay() == 1){
				guiElement.Open(true);
			}
		}
	}
	
	public IEnumerator CloseWithDelayEnumerator(Animating_Element guiElement,float delaySeconds){
		if (Time.timeScale == 0){
			int framesWait = (int)(delaySeconds/managers.guiManager.guiDeltaTime);
			while (framesWait > 0){
				--framesWait;
				yield return new WaitForEndOfFrame();
			}
		}
		else{
			yield return new WaitForSeconds(delaySeconds);
		}
		// As with opening, the close is dropped if the wait state no longer reads -1 once the
		// delay ends.
		if (guiElement.IsWaitingOnDelay() == -1){
			guiElement.Close(true);
		}
	}

	public IEnumerator FadeOutSingleAudioStop(AudioSourceScript audio, AudioManager.Audio audioType, float fadeTime){
		audio.fadingOut = true;
		// The rate assumes a full volume of 1 faded over fadeTime; e.g. fadeTime 2 drops 0.5 per
		// second, so a source at 0.5 goes silent in about 1 s.
		float speed = 1/fadeTime;
		while (audio && audio.audio.volume > 0){
			audio.SetVolume(audio.audio.volume - speed*Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		if (!audio){
			yield break;
		}
		audio.fadingOut = false;
		audio.SetVolume(0);
		Destroy(audio.gameObject);
	}

	public IEnumerator FadeInMusic(AudioSourceScript audioSource,float fadeDuration){
		float fadeSpeed = 1/fadeDuration;
		// The target is read from settings every frame, so a volume change made during the fade
		// moves the end point.
		while (audioSource && audioSource.audio.volume < managers.settingsManager.musicVolume){
			if (audioSource.fadingOut){
				yield break;
			}
			audioSource.SetVolume(audioSource.audio.volume + fadeSpeed*Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		if (!audioSource){
			yield break;
		}
		audioSource.SetVolume(managers.settingsManager.musicVolume);
	}
	
	public IEnumerator FadeInSingleAudio(AudioSourceScript audioSource,float fadeDuration){
		float fadeSpeed = 1/fadeDuration;
		while (audioSource && audioSource.audio.volume < managers.settingsManager.soundEffectVolume){
			if (audioSource.fadingOut){
				yield break;
			}
			audioSource.SetVolume(audioSource.audio.volume + fadeSpeed*Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		if (!audioSource){
			yield break;
		}
		audioSource.SetVolume(managers.settingsManager.soundEffectVolume);
	}
	
	public IEnumerator FadeOutAudioChildren(float fadeTime, float volumeChange, Transform parent){
		// Child sources fade one after another, because each inner loop yields until it finishes,
		// so the total time is fadeTime per audio child.
		for (int i=0; i<parent.childCount; ++i){
			if (parent.GetChild(i).GetComponent<AudioSourceScript>()){
				AudioSourceScript audio = parent.GetChild(i).GetComponent<AudioSourceScript>();
				audio.fadingOut = true;
				// volumeChange is a multiplier on the current volume, e.g. 0.5 on a volume of 0.8
				// targets 0.4, reached in fadeTime.
				float finalVolume = audio.audio.volume*volumeChange;
				float speed = (audio.audio.volume - finalVolume)/fadeTime;
				while (audio && audio.audio.volume > finalVolume){
					audio.SetVolume(audio.audio.volume - speed*Time.deltaTime);
					yield return new WaitForEndOfFrame();
				}
				if (!audio){
					yield break;
				}
				audio.fadingOut = false;
				audio.SetVolume(finalVolume);
			}
		}
	}

	public IEnumerator LoopAfterInitial(AudioSourceScript audioSource, AudioManager.Audio loop, Transform parent){
		// Waits for the intro clip to stop, then starts the loop clip on the same parent if the
		// parent still exists. An intro flagged stopped by EndSound ends here, with no loop.
		while (audioSource){
			if (audioSource.stopped){
				// Only the AudioSourceScript component is destroyed here, not its GameObject.
				Destroy(audioSource);
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		if (parent){
			managers.audioManager.PlayAudio(loop,parent);
		}
	}
	
}
