/*
 * Keeps player settings in fields that are loaded from PlayerPrefs at construction and written
 * back by SaveSettings. Missing keys leave the field defaults in place. The Oculus flag is stored
 * as the int 1 or 0. The screen size at load is kept so leaving fullscreen can restore it.
 */
using UnityEngine;


public class SettingsManager : Manager {

	public float musicVolume = 1f;
	public float soundEffectVolume = 1f;
	public float mouseSensitivity = 0.35f;
	public int qualityLevel = 1;
	public bool useOculusRift;

	private Resolution originalResolution;

	public SettingsManager(Managers managers){
		this.managers = managers;
		LoadSettings();
	}
	
	public void LoadSettings(){
		if (PlayerPrefs.HasKey("setting_musicVolume")){
			musicVolume = PlayerPrefs.GetFloat("setting_musicVolume");
		}
		if (PlayerPrefs.HasKey("setting_sfxVolume")){
			soundEffectVolume = PlayerPrefs.GetFloat("setting_sfxVolume");
		}
		if (PlayerPrefs.HasKey("setting_mouseSensitivity")){
			mouseSensitivity = PlayerPrefs.GetFloat("setting_mouseSensitivity");
		}
		if (PlayerPrefs.HasKey("setting_graphicsQuality")){
			qualityLevel = PlayerPrefs.GetInt("setting_graphicsQuality");
		}
		int oculusInt = 0;
		if (PlayerPrefs.HasKey("setting_oculus")){
			oculusInt = PlayerPrefs.GetInt("setting_oculus");
		}
		// Any stored value other than 1 counts as off.
		if (oculusInt == 1){
			useOculusRift = true;
		}
		else{
			useOculusRift = false;
		}

		// The size recorded here is what ChangeIsFullscreen restores when leaving fullscreen, so a
		// later LoadSettings call overwrites it.
		originalResolution.width = Screen.width;
		originalResolution.height = Screen.height;
	}

	public void ChangeIsFullscreen(){
		if (!Screen.fullScreen){
			Resolution[] resolutions = Screen.resolutions;
			// Fullscreen uses the last entry of Screen.resolutions, which Unity lists in ascending
			// order, so normally the largest.
			Screen.SetResolution(resolutions[resolutions.Length-1].width,resolutions[resolutions.Length-1].height,true);
		}
		else{
			Screen.SetResolution(originalResolution.width,originalResolution.height,false);
		}
	}
	
	// Write settings to PlayerPrefs on any change of value
	public void SaveSettings(){
		PlayerPrefs.SetFloat("setting_musicVolume",musicVolume);
		PlayerPrefs.SetFloat("setting_sfxVolume",soundEffectVolume);
		PlayerPrefs.SetFloat("setting_mouseSensitivity",mouseSensitivity);
		PlayerPrefs.SetInt("setting_graphicsQuality",qualityLevel);
		if (useOculusRift){
			PlayerPrefs.SetInt("setting_oculus",1);
		}	
		else{
			PlayerPrefs.SetInt("setting_oculus",0);
		}
		// Save writes to disk now instead of waiting for the application to quit.
		PlayerPrefs.Save();
	}

	public override void Reset(){
	}

	public override void Update(){
	}
}
