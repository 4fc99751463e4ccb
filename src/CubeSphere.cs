using UnityEngine;

/// <summary>
/// Represents a InteractiveObject that switches between a cube and sphere when picked up by player one and two
/// </summary>
public class CubeSphere : InteractiveObject {

	/// <summary>
	/// The cube version of these objects
	/// </summary>
	public GameObject cube;

	/// <summary>
	/// The sphere version of these objects
	/// </summary>
	public GameObject sphere;

	/// <summary>
	/// Switches between a cube and a sphere, modifying the colliders to match
	/// </summary>
	/// <param name="player">The Player object deciding which form this object takes</param>
	public void SwitchType(Player player) {
		// Player one always gets the cube and player two the sphere. Only the active form keeps
		// its collider, which lets shaped plates and keyholes match it.
		if(player.playerNumber == Player.PlayerNumbers.Player_One) {
			objectType = ObjectType.CUBE;
			// objectType is updated together with the colliders so type checks elsewhere match
			// what is solid.
			cube.collider.enabled = true;
			sphere.collider.enabled = false;
		} else if(player.playerNumber == Player.PlayerNumbers.Player_Two) {
			objectType = ObjectType.SPHERE;
			cube.collider.enabled = false;
			sphere.collider.enabled = true;
		}
	}

	/// <summary>
	/// Picks up the object, using the base InteractiveObject PickUp command
	/// </summary>
	/// <param name="player">The Player object picking up this InteractiveObject</param>
	public override void PickUp(Player player) {
		base.PickUp(player);
	}
}
