using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent root that builds the managers and updates them in the order they were added.
/// </summary>
public class Managers : MonoBehaviour {
	
	private List<Manager> managerList = new List<Manager>();
	public InputManager inputManager;
	public PlayerManager playerManager;
	public GUIManager guiManager;
	public ResourceManager resourceManager;
	public CoroutineManager coroutineManager;
	public SettingsManager settingsManager;
	public AudioManager audioManager;
	public GameplayManager gameplayManager;
	
	public int livesRemaining = 3;

	void Start(){
		audioManager.PlayAudio(AudioManager.Audio.MenuMusic,transform);
	}
	
	/// <summary>
	/// Lives go back to 3 on every scene load.
	/// </summary>
	void OnLevelWasLoaded(int level){
		livesRemaining = 3;
	}
	
	void Update () {
		foreach (Manager manager in managerList){
			manager.Update();
		}
	}
	
	void Awake(){ // I usually like making Awake only exist on my Managers because it's only a one-time-use thing, inside a one-time object
		Managers[] existingManagers = FindObjectsOfType(typeof(Managers)) as Managers[];
		// The object survives scene loads, so a scene holding its own copy would make a second
		// one; the newcomer destroys itself.
		if (existingManagers.Length > 1){ // We've found duplicate Managers, and should destroy the one we're attached to!
	        Destroy(this.gameObject);
	        return;
	    }
	    DontDestroyOnLoad(this.gameObject);
		Screen.lockCursor = true;
		Screen.showCursor = false;
		// Order matters: GUIManager's constructor may need inputManager and playerManager to
		// exist, and every Update runs in this order.
		inputManager = new InputManager(this);
		managerList.Add (inputManager);
		playerManager = new PlayerManager(this);
		managerList.Add (playerManager);
		guiManager = new GUIManager(this);
		managerList.Add (guiManager);
		settingsManager = new SettingsManager(this);
		managerList.Add(settingsManager);
		audioManager = new AudioManager(this);
		managerList.Add(audioManager);
		gameplayManager = new GameplayManager(this);
		managerList.Add(gameplayManager);
	}
	
	void OnGUI(){
		guiManager.DrawGUI ();
	}
}
