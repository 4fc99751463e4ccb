/*
 * Holds inspector-assigned assets shared by the managers: GUI skins, the audio source prefab, HUD
 * textures and audio clips; GUIManager applies generalSkin on each DrawGUI.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour {
	
	public Managers managers;
	public GUISkin generalSkin;
	public GUISkin selectedSkin;
	public AudioSourceScript audioSourcePrefab;
	public Texture crosshair;
	public Texture titleImage;
	public Texture heart;
	public Texture controls;
	public AudioClip menuMusic;
	public AudioClip menuButton;
	public AudioClip pickUp;
	public AudioClip drop;
	public AudioClip jump;
	public AudioClip button;
	public AudioClip idle1;
	public AudioClip idle2;
	public AudioClip signal1;
	public AudioClip signal2;
	public AudioClip stonePlatform;
	public AudioClip toss;
}
