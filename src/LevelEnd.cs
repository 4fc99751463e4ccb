using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Determines when the level is complete, watching the collider to see if both players have entered the end zone and then starts the end sequence
/// </summary>
public class LevelEnd : MonoBehaviour {

	//The Managers object
	private Managers managers;

	//The list of players currently in this LevelEnd
	List<Player> containedPlayers = new List<Player>();
	
	/// <summary>
	/// Determines when enough players are contained in the LevelEnd, and then triggers the end sequence
	/// </summary>
	/// <param name="other">The collider entering this object</param>
	void OnTriggerEnter (Collider other) {
		// The list is deduplicated by Player, so several colliders on one player, or a re-entry
		// without an exit, count only once.
		if(other.gameObject.GetComponent<Player>() && !containedPlayers.Contains(other.gameObject.GetComponent<Player>())) {
			containedPlayers.Add(other.gameObject.GetComponent<Player>());
			// Both players standing inside together completes the level. Another player entering
			// while the count is two or more completes it again.
			if(containedPlayers.Count >= 2) {
				CompleteLevel();
			}
		}
	}

	/// <summary>
	/// Ensures this object has a reference to Managers
	/// </summary>
	void Update() {
		// Managers is looked up lazily every frame until found, so a late-loading Managers object
		// still works here.
		if(!managers) {
			managers = FindObjectOfType(typeof(Managers)) as Managers;
		}
	}

	/// <summary>
	/// Determines when a player has left this LevelEnd object
	/// </summary>
	/// <param name="other">The collider leaving this object</param>
	void OnTriggerExit (Collider other) {
		if(other.gameObject.GetComponent<Player>() && containedPlayers.Contains(other.gameObject.GetComponent<Player>())) {
			containedPlayers.Remove(other.gameObject.GetComponent<Player>());
		}
	}

	/// <summary>
	/// Actions to take when this level is complete
	/// </summary>
	private void CompleteLevel() {
		// Without Managers the level never completes, only logs an error. The entry stays counted,
		// so completion fires on the next player entry.
		if(managers) {
			Player[] players = FindObjectsOfType(typeof(Player)) as Player[];
			foreach(Player player in players) {
				player.Chirp();
			}
			// FPS control is toggled off before the win window opens, presumably so the menu can
			// be used.
			managers.gameplayManager.ToggleFPSControlMode(false, false, true);
			managers.guiManager.currentState.OpenWindow(Animating_Window.WindowType.WIN, true);
		} else {
			Debug.LogError("No managers found!");
		}
	}
}
