using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Play in Level1, loaded from the level select; the host delivers physics messages through
// SendMessage, as Unity's physics would.
public class LevelPlayTests
{
	static StringWriter errors;

	// Level1 with both players found by PlayerManager; script errors the host logs are collected.
	static Managers Level(out Player one, out Player two)
	{
		Managers managers = Play.Start();
		Play.ToLevel(1);
		errors = new StringWriter();
		System.Console.SetError(errors);
		one = managers.playerManager.player1;
		two = managers.playerManager.player2;
		return managers;
	}

	static void NoErrors()
	{
		Assert.DoesNotContain("Error", errors.ToString());
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	// An interactive CubeSphere with a cube child and a sphere child, each with a collider.
	static CubeSphere Shape(Vector3 position)
	{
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
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static Player_AnimationControl Mood(Player player)
	{
		return player.GetComponentInChildren<Player_AnimationControl>();
	}

	[Fact]
	public void PlayerWalksLooksJumpsChirpsAndSwapsPads()
	{
		Managers managers = Level(out Player one, out Player two);

		Play.Lines("L_YAxis_1 0.5", "wait 59", "L_YAxis_1 0");
		Near(new Vector3(-2, 1.5f, 1.5f), one.transform.position);

		Play.Lines("Y_1");
		Assert.True(managers.audioManager.isPlayingAudio(AudioManager.Audio.Signal1, managers.transform));
		Assert.Equal(1, one.chirpBurstPrefab.playCount);
		ObjectLabel label = Object.FindObjectOfType(typeof(ObjectLabel)) as ObjectLabel;
		Assert.Same(one.transform, label.target);
		Assert.Same(two.playerCamera, label.cameraToUse);

		Play.Lines("R_XAxis_1 1", "wait 55");
		Assert.True(Mood(one).IsHappy());
		Play.Lines("wait 4", "R_XAxis_1 0");
		Assert.False(Mood(one).IsHappy());
		Vector3 start = one.transform.position;
		Play.Lines("L_YAxis_1 1", "wait 9", "L_YAxis_1 0");
		Near(start + Quaternion.Euler(0, 130, 0) * Vector3.forward, one.transform.position);
		Near(two.playerCamera.WorldToViewportPoint(one.transform.position), label.transform.position);

		Play.Lines("R_YAxis_1 1", "wait 60");
		Assert.InRange(Vector3.Angle(one.playerCamera.transform.forward, Vector3.down), 27f, 30f);
		Play.Lines("R_YAxis_1 -1", "wait 120", "R_YAxis_1 0");
		Assert.InRange(Vector3.Angle(one.playerCamera.transform.forward, Vector3.up), 27f, 30f);

		Play.Lines("A_1", "wait 10");
		Assert.True(one.transform.position.y > 1.9f);
		Play.Lines("wait 30");
		Assert.Equal(1.5f, one.transform.position.y);

		Play.Lines("Start_1", "L_YAxis_1 1", "Y_1");
		Assert.Equal(Vector3.zero, one.GetComponent<CharacterMotor>().inputMoveDirection);
		Assert.Equal(1, one.chirpBurstPrefab.playCount);
		Play.Lines("L_YAxis_1 0", "Start_1");

		managers.playerManager.SwapControllers();
		Play.Lines("L_YAxis_2 1", "Y_1", "L_YAxis_2 0");
		Near(start + Quaternion.Euler(0, 130, 0) * Vector3.forward * 1.2f, one.transform.position);
		Assert.Equal(new Vector3(2, 1.5f, 0), two.transform.position);
		Assert.Equal(1, two.chirpBurstPrefab.playCount);
		NoErrors();
	}

	[Fact]
	public void MoodFollowsTheGroundBelow()
	{
		Level(out Player one, out Player two);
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
}
