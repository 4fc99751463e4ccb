/*
 * Plays Level1 end to end, reached through Play.Start and the level select, by scripting input
 * lines with Play.Lines and then checking positions, moods, audio and object state. Shapes,
 * plates, keyholes, platforms and respawners are built inside each test, and their trigger and
 * collision messages are sent with SendMessage. The constructor sends the host's error output into
 * a StringWriter, and Dispose puts back the writer that was there before, so the two must always
 * run as a pair. NoErrors at the end of each test fails it if anything logged during the run
 * contains "Error".
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Play in Level1, loaded from the level select; the host delivers physics messages through
// SendMessage, as Unity's physics would.
public class LevelPlayTests : IDisposable
{
	// What the host logs (script exceptions included) while a test runs.
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// Kept so that Dispose can restore the writer that was active before this test redirected it.
	/// </summary>
	readonly TextWriter stderr = Console.Error;

	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts with an empty log.
	/// </summary>
	public LevelPlayTests() { Console.SetError(log); }

	public void Dispose() { Console.SetError(stderr); }

	// Level1 loaded from the level select, PlayerManager holding both players.
	static Managers Level(out Player one, out Player two)
	{
		// Play.Start has to come first, because ToLevel walks the menus of the Managers it
		// creates.
		Managers managers = Play.Start();
		Play.ToLevel(1);
		one = managers.playerManager.player1;
		two = managers.playerManager.player2;
		return managers;
	}

	void NoErrors()
	{
		// This is a plain substring check, so any logged line that contains "Error", script
		// exception text included, fails the test.
		Assert.DoesNotContain("Error", log.ToString());
	}

	// An interactive CubeSphere with a cube child and a sphere child, each with a collider.
	static CubeSphere Shape(Vector3 position)
	{
		// The Rigidbody is what the pickup tests check for kinematic and gravity flags; it and
		// RespawningObject go on the root before CubeSphere is added.
		GameObject go = new GameObject("CubeSphere");
		go.transform.position = position;
		go.AddComponent<Rigidbody>();
		go.AddComponent<RespawningObject>();
		CubeSphere shape = go.AddComponent<CubeSphere>();
		shape.cube = Child("Cube", go.transform);
		shape.sphere = Child("Sphere", go.transform);
		return shape;
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Collider>();
		go.transform.parent = parent;
		// Each child sits at its parent's origin, so its collider is exactly where the shape is.
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	// A platform moving 2 up from (0,1,10).
	static MovingPlatform Platform()
	{
		MovingPlatform platform = new GameObject("Platform").AddComponent<MovingPlatform>();
		platform.transform.position = new Vector3(0, 1, 10);
		// The end point is 2 above the start, which is why the platform tests expect y to climb
		// from 1 to about 3.
		platform.endPosition = new Vector3(0, 3, 10);
		return platform;
	}

	static Player_AnimationControl Mood(Player player)
	{
		return player.GetComponentInChildren<Player_AnimationControl>();
	}

	[Fact]
	public void PlayerWalksLooksJumpsChirpsAndSwapsPads()
	{
		Managers managers = Level(out Player one, out Player two);

		// Half a push for 1 s: a quarter of the motor's 6 units/s.
		Play.Lines("L_YAxis_1 0.5", "wait 59", "L_YAxis_1 0");
		// A quarter of 6 units/s for about 1 s is 1.5 units along z, which takes the player from
		// its spawn at (-2,1.5,0) to (-2,1.5,1.5).
		Play.Near(new Vector3(-2, 1.5f, 1.5f), one.transform.position);

		Play.Lines("Y_1");
		Assert.True(managers.audioManager.isPlayingAudio(AudioManager.Audio.Signal1, managers.transform));
		Assert.Equal(1, one.chirpBurstPrefab.playCount);
		// The label follows player one but is placed using player two's camera.
		ObjectLabel label = Object.FindObjectOfType(typeof(ObjectLabel)) as ObjectLabel;
		Assert.Same(one.transform, label.target);
		Assert.Same(two.playerCamera, label.cameraToUse);

		// A full push turns 130 degrees/s; the happy face lasts 1 s.
		Play.Lines("R_XAxis_1 1", "wait 55");
		// 56 frames into the turn the face is still happy; 4 frames later it is not. After about 1
		// s at 130 degrees/s, the player faces a yaw of 130.
		Assert.True(Mood(one).IsHappy());
		Play.Lines("wait 4", "R_XAxis_1 0");
		Assert.False(Mood(one).IsHappy());
		Vector3 start = one.transform.position;
		// A full push for 10 frames at 6 units/s moves the player 1 unit along the new heading,
		// Quaternion.Euler(0,130,0) * forward.
		Play.Lines("L_YAxis_1 1", "wait 9", "L_YAxis_1 0");
		Play.Near(start + Quaternion.Euler(0, 130, 0) * Vector3.forward, one.transform.position);
		// The label's position is compared with player one's position in player two's viewport.
		Play.Near(two.playerCamera.WorldToViewportPoint(one.transform.position), label.transform.position);

		// The pitch stops within 30 degrees of straight down, then of straight up.
		Play.Lines("R_YAxis_1 1", "wait 60");
		// Holding the stick for 1 s goes past the limit, so the pitch settles 27 to 30 degrees
		// from straight down; 2 s the other way crosses to the upper limit.
		Assert.InRange(Vector3.Angle(one.playerCamera.transform.forward, Vector3.down), 27f, 30f);
		Play.Lines("R_YAxis_1 -1", "wait 120", "R_YAxis_1 0");
		Assert.InRange(Vector3.Angle(one.playerCamera.transform.forward, Vector3.up), 27f, 30f);

		Play.Lines("A_1", "wait 10");
		// 10 frames after A the player is at least 0.4 above standing height. 30 frames later it
		// has landed exactly back at 1.5.
		Assert.True(one.transform.position.y > 1.9f);
		Play.Lines("wait 30");
		Assert.Equal(1.5f, one.transform.position.y);

		// Start_1 pauses the game. While paused, move input is cleared and Y does not chirp, so
		// the chirp count stays at 1.
		Play.Lines("Start_1", "L_YAxis_1 1", "Y_1");
		Assert.Equal(Vector3.zero, one.GetComponent<CharacterMotor>().inputMoveDirection);
		Assert.Equal(1, one.chirpBurstPrefab.playCount);
		// The stick is released before the second Start_1 unpauses, so no push carries over into
		// play.
		Play.Lines("L_YAxis_1 0", "Start_1");

		// After the swap, pad 2's stick moves player one and Y_1 chirps player two.
		managers.playerManager.SwapControllers();
		Play.Lines("L_YAxis_2 1", "Y_1", "L_YAxis_2 0");
		// The earlier 1 unit plus a further 0.2 driven by pad 2, on the same 130 degree heading.
		Play.Near(start + Quaternion.Euler(0, 130, 0) * Vector3.forward * 1.2f, one.transform.position);
		// Player two never moved, so it is still exactly at its spawn.
		Assert.Equal(new Vector3(2, 1.5f, 0), two.transform.position);
		Assert.Equal(1, two.chirpBurstPrefab.playCount);

		// Loading Level2 directly, outside the menus, must still leave PlayerManager pointing at
		// the new scene's Player 2.
		Application.LoadLevel("Level2");
		Play.Lines("wait 2");
		Assert.Same(GameObject.Find("Player 2").GetComponent<Player>(), managers.playerManager.player2);
		NoErrors();
	}

	[Fact]
	public void MoodFollowsTheGroundBelow()
	{
		Level(out Player one, out Player two);
		// With nothing below at x=200 the player is scared. Over ground it is calm at y 5.4 and
		// scared at y 6, so the cutoff lies in between.
		one.transform.position = new Vector3(200, 1.5f, 0);
		Play.Lines("wait 1");
		Assert.True(Mood(one).IsScared());
		one.transform.position = new Vector3(-2, 1.5f, 0);
		Play.Lines("wait 1");
		Assert.False(Mood(one).IsScared());
		one.transform.position = new Vector3(-2, 6, 0);
		Play.Lines("wait 1");
		Assert.True(Mood(one).IsScared());
		one.transform.position = new Vector3(-2, 5.4f, 0);
		Play.Lines("wait 1");
		Assert.False(Mood(one).IsScared());

		// A 10x0.5x10 box under both players. Which player it calms depends only on its layer: on
		// 9 player one stays scared and player two is calm, and on 8 the reverse.
		GameObject ledge = new GameObject("Ledge");
		ledge.transform.position = new Vector3(0, 1, 0);
		ledge.AddComponent<Collider>().size = new Vector3(10, 0.5f, 10);
		ledge.layer = 9;
		Play.Lines("wait 1");
		Assert.True(Mood(one).IsScared());
		Assert.False(Mood(two).IsScared());
		ledge.layer = 8;
		Play.Lines("wait 1");
		Assert.False(Mood(one).IsScared());
		Assert.True(Mood(two).IsScared());
		NoErrors();
	}

	[Fact]
	public void ObjectIsPickedUpSnappedDroppedInEachFormAndThrown()
	{
		Managers managers = Level(out Player one, out Player two);
		// At z 4.5 the shape is out of reach and X_1 takes nothing; moved to z 2 it is picked up.
		CubeSphere shape = Shape(new Vector3(-2, 2.3f, 4.5f));
		Rigidbody body = shape.rigidbody;
		Play.Lines("wait 1", "X_1");
		Assert.Null(shape.transform.parent);
		shape.transform.position = new Vector3(-2, 2.3f, 2);
		Play.Lines("wait 1", "X_1");
		Assert.Same(one.objectSnapPoint.transform, shape.transform.parent);
		// While held, the shape is kinematic with no gravity and both colliders are off, so it
		// cannot press plates or hit keyholes.
		Assert.True(body.isKinematic && !body.useGravity);
		Assert.False(shape.cube.collider.enabled || shape.sphere.collider.enabled);
		Assert.True(managers.audioManager.isPlayingAudio(AudioManager.Audio.PickUp, shape.transform));
		Play.Lines("wait 30");
		// After 30 frames the shape has moved to within 0.1 of the snap point.
		Assert.InRange(shape.transform.localPosition.magnitude, 0f, 0.1f);

		// A second X_1 drops the shape. Dropped by player one, it becomes a cube, with only the
		// cube collider on.
		Play.Lines("X_1");
		Assert.Null(shape.transform.parent);
		Assert.Null(one.possessedObject);
		Assert.True(!body.isKinematic && body.useGravity);
		Assert.True(shape.cube.collider.enabled && !shape.sphere.collider.enabled);
		Assert.Equal(ObjectType.CUBE, shape.objectType);

		shape.transform.position = new Vector3(2, 2.3f, 2);
		// X_2 twice has player two pick up and drop the shape, which turns it into a sphere.
		Play.Lines("wait 1", "X_2", "X_2");
		Assert.True(!shape.cube.collider.enabled && shape.sphere.collider.enabled);
		Assert.Equal(ObjectType.SPHERE, shape.objectType);

		// Pitch nudged for one frame, then pick up and pull the trigger: the shape leaves with
		// velocity equal to 5 times player two's camera forward.
		Play.Lines("R_YAxis_2 -1", "R_YAxis_2 0", "X_2", "Triggers_2 -1", "Triggers_2 0");
		Assert.Null(shape.transform.parent);
		Assert.Null(two.possessedObject);
		Assert.True(!body.isKinematic && body.useGravity);
		Play.Near(two.playerCamera.transform.forward * 5, body.velocity);
		NoErrors();
	}

	[Fact]
	public void KeyholePlaysItsAnimationsForItsShapeOnly()
	{
		Level(out Player one, out Player two);
		CubeSphere shape = Shape(new Vector3(2, 2.3f, 2));
		Keyhole keyhole = new GameObject("Keyhole").AddComponent<Keyhole>();
		keyhole.keyholeShape = ObjectType.CUBE;
		Animation door = new GameObject("Door").AddComponent<Animation>();
		keyhole.animateObjects.Add(door);
		Play.Lines("wait 1", "X_2", "X_2");
		// The sphere collider and a collider on the player both fail to open a cube keyhole.
		keyhole.gameObject.SendMessage("OnTriggerEnter", shape.sphere.collider);
		keyhole.gameObject.SendMessage("OnTriggerEnter", Child("Hand", one.transform).collider);
		Assert.Empty(door.played);

		shape.transform.position = new Vector3(-2, 2.3f, 2);
		Play.Lines("wait 1", "X_1", "X_1");
		// Only the matching cube collider plays the door's animation, once, under the name
		// "default".
		keyhole.gameObject.SendMessage("OnTriggerEnter", shape.cube.collider);
		Assert.Equal(new[] { "default" }, door.played);
		NoErrors();
	}

	[Fact]
	public void PressurePlateFiresOnceForADroppedObjectOfItsType()
	{
		Managers managers = Level(out Player one, out Player two);
		CubeSphere shape = Shape(new Vector3(2, 2.3f, 2));
		GameObject go = new GameObject("Plate");
		Animation down = go.AddComponent<Animation>();
		PressurePlate plate = go.AddComponent<PressurePlate>();
		plate.buttonType = ObjectType.CUBE;
		Animation door = new GameObject("Door").AddComponent<Animation>();
		plate.animateObjects.Add(door);
		MovingPlatform platform = Platform();
		plate.movingPlatforms.Add(platform);
		GameObject bridge = new GameObject("Bridge");
		bridge.SetActive(false);
		plate.staticPlatforms.Add(bridge);
		// One Collision object is reused; only its collider is set.
		Collision hit = new Collision { collider = shape.cube.collider };

		Play.Lines("wait 1", "X_2", "X_2");
		// The sphere form and a player's collider leave the plate unpressed.
		go.SendMessage("OnCollisionEnter", hit);
		go.SendMessage("OnCollisionEnter", new Collision { collider = Child("Hand", one.transform).collider });
		Assert.Empty(down.played);

		shape.transform.position = new Vector3(-2, 2.3f, 2);
		// Picked up, dropped as a cube, then picked up again: a held shape does not press the
		// plate.
		Play.Lines("wait 1", "X_1", "X_1", "X_1");
		go.SendMessage("OnCollisionEnter", hit);
		Assert.Empty(down.played);
		Play.Lines("X_1");
		// Two hits from the dropped cube fire the plate only once: one "Down", one door "default",
		// and the bridge is set active.
		go.SendMessage("OnCollisionEnter", hit);
		go.SendMessage("OnCollisionEnter", hit);
		Assert.True(managers.audioManager.isPlayingAudio(AudioManager.Audio.Button, go.transform));
		Assert.Equal(new[] { "Down" }, down.played);
		Assert.Equal(new[] { "default" }, door.played);
		Assert.True(bridge.activeSelf);
		Play.Lines("wait 1");
		// The moving platform that the plate activated has started to rise.
		Assert.True(platform.transform.position.y > 1);
		NoErrors();
	}

	[Fact]
	public void MovingPlatformCarriesItsObjectsToItsEndAndLoops()
	{
		Managers managers = Level(out Player one, out Player two);
		MovingPlatform platform = Platform(), looping = Platform();
		looping.loop = true;
		// The looping platform sits under a parent at x 10, so its checks read local coordinates.
		looping.transform.parent = new GameObject("Parent").transform;
		looping.transform.parent.position = new Vector3(10, 0, 0);
		looping.transform.localPosition = new Vector3(0, 1, 10);
		GameObject crate = Child("Crate", platform.transform);
		crate.transform.localPosition = new Vector3(0, 1, 0);
		Rigidbody body = crate.AddComponent<Rigidbody>();
		// The crate is registered as resting on the platform before Activate.
		platform.restingObjects.Add(crate);
		Play.Lines("wait 1");
		platform.Activate();
		looping.Activate();
		// The crate is pushed off its spot; one frame later it is back at local (0,1,0) and
		// kinematic, held by the platform.
		crate.transform.localPosition = new Vector3(1, 1, 0);
		Play.Lines("wait 1");
		Assert.True(managers.audioManager.isPlayingAudio(AudioManager.Audio.StonePlatform, platform.transform));
		Assert.True(platform.transform.position.y > 1);
		Assert.Equal(new Vector3(0, 1, 0), crate.transform.localPosition);
		Assert.True(body.isKinematic && !body.useGravity);

		Play.Lines("wait 60");
		// After about 61 frames the platform is at its end. Its sound stops and the crate gets
		// physics back.
		Assert.InRange(platform.transform.position.y, 2.9f, 3f);
		Assert.False(managers.audioManager.isPlayingAudio(AudioManager.Audio.StonePlatform, platform.transform));
		Assert.True(!body.isKinematic && body.useGravity);
		// The looping one takes about 360 frames each way.
		Play.Lines("wait 300");
		Assert.InRange(platform.transform.position.y, 2.9f, 3f);
		// After 362 frames the looping platform is near its top; 340 frames later it is back near
		// its start. Local x stays at 0, so its path is in the parent's space.
		Assert.InRange(looping.transform.localPosition.y, 2.8f, 3f);
		Play.Lines("wait 340");
		Assert.InRange(looping.transform.localPosition.y, 1f, 1.2f);
		Assert.InRange(looping.transform.localPosition.x, 0f, 0.1f);
		NoErrors();
	}

	[Fact]
	public void LevelEndOpensWinOnlyWithBothPlayersInside()
	{
		Managers managers = Level(out Player one, out Player two);
		GameObject end = new GameObject("LevelEnd");
		end.AddComponent<LevelEnd>();
		Play.Lines("wait 1");
		// One enters twice, leaves once, then two enters: the window stays IN_GAME. The duplicate
		// enter did not count player one twice.
		end.SendMessage("OnTriggerEnter", one.collider);
		end.SendMessage("OnTriggerEnter", one.collider);
		end.SendMessage("OnTriggerExit", one.collider);
		end.SendMessage("OnTriggerEnter", two.collider);
		Play.Lines("wait 1");
		Assert.Equal(Animating_Window.WindowType.IN_GAME, Play.Window(managers));
		Play.Lines("A_1");
		end.SendMessage("OnTriggerEnter", one.collider);
		Play.Lines("wait 1");
		Assert.Equal(Animating_Window.WindowType.WIN, Play.Window(managers));
		// The jump A started as the window opened lands and is not repeated.
		Play.Lines("wait 45");
		Assert.Equal(1.5f, one.transform.position.y);
		// Winning chirped each player exactly once.
		Assert.Equal(1, one.chirpBurstPrefab.playCount);
		Assert.Equal(1, two.chirpBurstPrefab.playCount);
		NoErrors();
	}

	[Fact]
	public void RespawnerReturnsPlayersAndObjectsAndUntunnelerLiftsThem()
	{
		Managers managers = Level(out Player one, out Player two);
		CubeSphere shape = Shape(new Vector3(-2, 2.3f, 2));
		GameObject respawner = new GameObject("Respawner");
		respawner.AddComponent<Respawner>();
		// Player one picks up the shape, then turns and walks for 11 frames before falling.
		Play.Lines("wait 1", "X_1", "R_XAxis_1 1", "L_YAxis_1 1", "wait 10", "R_XAxis_1 0", "L_YAxis_1 0");
		Assert.Same(shape, one.possessedObject);
		// A respawn puts the player back at its spawn with no rotation and takes one life, 3 to 2.
		// It chirps, releases the held object and returns it to its start.
		respawner.SendMessage("OnTriggerEnter", one.collider);
		Assert.Equal(new Vector3(-2, 1.5f, 0), one.transform.position);
		Assert.True(one.transform.rotation == Quaternion.identity);
		Assert.Equal(2, managers.livesRemaining);
		Assert.Equal(1, one.chirpBurstPrefab.playCount);
		Assert.Null(one.possessedObject);
		Assert.Null(shape.transform.parent);
		Assert.Equal(new Vector3(-2, 2.3f, 2), shape.transform.position);

		shape.transform.position = new Vector3(5, 5, 5);
		// The shape's own collider also sends it back to its start.
		respawner.SendMessage("OnTriggerEnter", shape.cube.collider);
		Assert.Equal(new Vector3(-2, 2.3f, 2), shape.transform.position);
		GameObject untunneler = new GameObject("Untunneler");
		untunneler.AddComponent<Untunneler>();
		shape.transform.rotation = Quaternion.Euler(0, 0, 180);
		// The untunneler lifts the upside-down shape 0.2 above its start.
		untunneler.SendMessage("OnTriggerEnter", shape.sphere.collider);
		Play.Near(new Vector3(-2, 2.5f, 2), shape.transform.position);

		// Lives go 1, then 0, without pausing; only the next respawn, below zero, pauses the game
		// and a frame later shows LOSE.
		respawner.SendMessage("OnTriggerEnter", one.collider);
		respawner.SendMessage("OnTriggerEnter", one.collider);
		Assert.False(managers.gameplayManager.GetIsPaused());
		respawner.SendMessage("OnTriggerEnter", one.collider);
		Play.Lines("wait 1");
		Assert.True(managers.gameplayManager.GetIsPaused());
		Assert.Equal(Animating_Window.WindowType.LOSE, Play.Window(managers));
		NoErrors();
	}
}
