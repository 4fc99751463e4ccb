using UnityEngine;

public class AudioSourceScript : MonoBehaviour {
	
	public Managers managers;
	public AudioManager.Audio playingAudio;
	public bool fadingOut, stopped;
	public float defaultPitch;
	
 	/// <summary>
 	/// Zero cooldown is set first so the object is not timed out before a play call sets a real
 	/// length.
 	/// </summary>
 	void Awake () {
		gameObject.GetComponent<TimedDestruction>().cooldownLength = 0;
		managers = FindObjectOfType (typeof(Managers)) as Managers;
		defaultPitch = audio.pitch;
	}

	
	//used mainly for music
	public void playMusic (AudioClip sound, bool looping){
		if(sound){
			audio.clip = sound;
			audio.loop = looping;
			// Music follows the music volume setting, not the sound effect one.
			audio.volume = managers.settingsManager.musicVolume;//set to volume in settings
			if(looping){
				// A zero cooldown keeps a looping source alive until something stops or destroys
				// it.
				gameObject.GetComponent<TimedDestruction>().cooldownLength = 0;//no death when music is looping 
			}else{
				// Spawn time is reset below, so the clip length counts from this call.
				gameObject.GetComponent<TimedDestruction>().cooldownLength = audio.clip.length;//destroys itself at end of clip
			}
			gameObject.GetComponent<TimedDestruction>().spawnTime = Time.time;
			// A clip already playing is not restarted, so calling this again does not jump back to
			// the start.
			if(!audio.isPlaying){
				audio.Play();
			}
		}
	}


	//sound effect that plays once at "sound effect volume"
	public void playSound (AudioClip sound){
		if(sound){
			audio.clip = sound;
			audio.volume = managers.settingsManager.soundEffectVolume;//set to general volume set in settings
			
			// Unlike the looping variants, this always restarts playback and never sets loop, so a
			// loop flag left from earlier use stays as it was.
			gameObject.GetComponent<TimedDestruction>().cooldownLength = audio.clip.length;//destroys itself at end of clip
			gameObject.GetComponent<TimedDestruction>().spawnTime = Time.time;
			audio.Play();
		}
	}
	
	//volume forced, sound still plays once.
	public void playSound (AudioClip sound, float vol){
		if(sound){
			// The given volume replaces the settings volume entirely rather than scaling it.
			audio.volume = vol;
			audio.clip = sound;
			
			gameObject.GetComponent<TimedDestruction>().cooldownLength = audio.clip.length;//destroys itself at end of clip
			gameObject.GetComponent<TimedDestruction>().spawnTime = Time.time;
			audio.Play();
		}
	}
	//variable volume, and optionally non-destructive
	public void playSound (AudioClip sound, float vol, bool destroy){
		if(sound){
			audio.volume = vol;
			audio.clip = sound;
			// With destroy false the source stays alive after the clip ends and must be cleaned up
			// by the caller.
			if(!destroy){
				gameObject.GetComponent<TimedDestruction>().cooldownLength = 0;//no death when not destroying
			}else{
				gameObject.GetComponent<TimedDestruction>().cooldownLength = audio.clip.length;//destroys itself at end of clip
			}
			gameObject.GetComponent<TimedDestruction>().spawnTime = Time.time;
			audio.Play();
		}
	}
	
	//Sound effects that loop at "sound effect volume"
	public void playSound (AudioClip sound, bool looping){
		if(sound){
			audio.clip = sound;
			audio.loop = looping;
			audio.volume = managers.settingsManager.soundEffectVolume;
			
			if(looping){
				gameObject.GetComponent<TimedDestruction>().cooldownLength = 0;//no death when sound is looping 
			}else{
				gameObject.GetComponent<TimedDestruction>().cooldownLength = audio.clip.length;//destroys itself at end of clip
			}
			gameObject.GetComponent<TimedDestruction>().spawnTime = Time.time;
			if(!audio.isPlaying){
				audio.Play();
			}
		}
	}
	
	//Sound effects that loop at forced volume
	public void playSound (AudioClip sound, bool looping, float vol){
		if(sound){
			// Here the given volume is a multiplier on the sound effect setting, e.g. 0.5 with a
			// setting of 0.8 gives 0.4.
			audio.volume = vol * managers.settingsManager.soundEffectVolume;
			audio.clip = sound;
			audio.loop = looping;
			if(looping){
				gameObject.GetComponent<TimedDestruction>().cooldownLength = 0;//no death when sound is looping 
			}else{
				gameObject.GetComponent<TimedDestruction>().cooldownLength = audio.clip.length;//destroys itself at end of clip
			}
			gameObject.GetComponent<TimedDestruction>().spawnTime = Time.time;
			if(!audio.isPlaying){
				audio.Play();
			}
		}
	}
	
	public void SetVolume(float volume){
		audio.volume = volume;
	}
	
	public float GetVolume(){
		return audio.volume;
	}
	
	public void stopSound(){
		audio.Stop();
	}
	
	/// <summary>
	/// Removes itself from both audio manager lists so they never keep a destroyed source.
	/// </summary>
	public void OnDestroy(){
		stopSound();
		if(managers.audioManager.playingMusic.Contains(this)){
			managers.audioManager.playingMusic.Remove(this);
		}
		if(managers.audioManager.playingSounds.Contains(this)){
			managers.audioManager.playingSounds.Remove(this);
		}
	}
}
