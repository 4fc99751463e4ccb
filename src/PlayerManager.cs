/*
 * Holds references to the two Player objects, found by their GameObject names, and forwards
 * control swaps to whichever exists.
 */
using UnityEngine;

public class PlayerManager : Manager {

	public Player player1;
	public Player player2;

	public PlayerManager(Managers managers){
		this.managers = managers;
	}
	
	void Start(){
		player1 = GameObject.Find("Player 1").GetComponent<Player>();
		player2 = GameObject.Find("Player 2").GetComponent<Player>();
	}
	
	public override void Update (){
		if (Application.loadedLevelName != "MainMenu"){
			// Outside the MainMenu scene, both players are looked up again whenever either
			// reference is null, e.g. after a level load destroyed them.
			if (this.player1 == null || this.player2 == null){ // In case of level switch, reset the references to player1 and 2
				player1 = GameObject.Find("Player 1").GetComponent<Player>();
				player2 = GameObject.Find("Player 2").GetComponent<Player>();
			}
		}
	}

	public override void Reset (){
	
	}

	public void SwapControllers(){
		if (player1 != null){
			player1.SwapControls();
		}
		if (player2 != null){
			player2.SwapControls();
		}
	}
}
