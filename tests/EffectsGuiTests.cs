using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EffectsGuiTests
{
	// Runs the given code in Update and OnGUI each frame, as a script in the scene would.
	class Driver : MonoBehaviour
	{
		public Action update, gui;
		void Update() { if (update != null) update(); }
		void OnGUI() { if (gui != null) gui(); }
	}

	// A script on a new object in the scene, its fields set before it wakes.
	static T Place<T>(Action<T> set, Vector3 position = new Vector3()) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		go.transform.position = position;
		T script = go.AddComponent<T>();
		set(script);
		go.SetActive(true);
		return script;
	}

	// One value read after each of that many frames.
	static List<float> Track(int frames, Func<float> read)
	{
		var values = new List<float>();
		for (int i = 0; i < frames; i++)
		{
			Host.Frame();
			values.Add(read());
		}
		return values;
	}

	// The values reach the top, then come back to the bottom, staying between the two.
	static void SwingsBetween(float bottom, float top, List<float> values)
	{
		int peak = values.FindIndex(v => v > top - 0.1f);
		Assert.True(peak >= 0 && values.Skip(peak).Any(v => v < bottom + 0.1f), string.Join(" ", values));
		Assert.True(values.All(v => v > bottom - 0.01f && v < top + 0.01f), string.Join(" ", values));
	}

	static void Near(Quaternion expected, Quaternion actual)
	{
		Assert.True(Quaternion.Angle(expected, actual) < 0.5f, expected.eulerAngles + " != " + actual.eulerAngles);
	}

	static void Near(Vector3 expected, Vector3 actual, float within)
	{
		Assert.True(Vector3.Distance(expected, actual) < within, expected + " != " + actual);
	}

	[Fact]
	public void MotionEffectsTurnSwingBobAndMoveToTheirTargets()
	{
		Play.Start();
		UnityEngine.Random.seed = 6;
		Effects_Rotation spin = Place<Effects_Rotation>(e => { e.RotationSpeed = new Vector3(-45, 0, 90); e.transform.rotation = Quaternion.Euler(0, 90, 0); });
		RotateAround around = Place<RotateAround>(r => r.rotationSpeed = new Vector3(0, 90, 0), new Vector3(3, 0, 0));
		Host.Frames(60);
		Near(Quaternion.AngleAxis(90, Vector3.forward) * Quaternion.Euler(0, 90, 0), spin.transform.rotation);
		Near(Quaternion.Euler(0, 90, 0), around.transform.rotation);
		Near(new Vector3(3, 0, 0), around.transform.position, 0.001f);

		RotatePingPong swing = Place<RotatePingPong>(r => { r.speed = 6; r.eulerAngleOffset = new Vector3(0, 90, 0); });
		SwingsBetween(0, 90, Track(300, () => Quaternion.Angle(Quaternion.identity, swing.transform.localRotation)));
		ObjectBob bob = Place<ObjectBob>(b => b.bobVector = new Vector3(0, 2, 0));
		SwingsBetween(0, 2, Track(300, () => bob.transform.localPosition.y));

		MoveObjectTowards mover = Place<MoveObjectTowards>(m => m.speed = 5, new Vector3(1, 2, 3));
		Host.Frames(10);
		Assert.Equal(new Vector3(1, 2, 3), mover.transform.position);
		mover.targetVector = new Vector3(4, 2, 3);
		Host.Frames(120);
		Assert.Equal(new Vector3(4, 2, 3), mover.transform.position);

		Transform start = new GameObject("start").transform, end = new GameObject("end").transform;
		start.position = new Vector3(1, 1, 1);
		end.position = new Vector3(1, 1, 11);
		end.rotation = Quaternion.Euler(0, 90, 0);
		Transform moved = new GameObject("moved").transform;
		moved.position = new Vector3(5, 5, 5);
		WaypointAnimation way = Place<WaypointAnimation>(w => { w.animationSpeed = 4; w.startTransform = start; w.endTransform = end; w.objectToMove = moved; });
		Host.Frame();
		Assert.Equal(start.position, moved.position);
		foreach (Transform target in new[] { end, start })
		{
			way.StartAnimating(target == end ? 1 : -1);
			Host.Frames(200);
			Near(target.position, moved.position, 0.1f);
			Near(target.rotation, moved.rotation);
			Vector3 stopped = moved.position;
			Host.Frame();
			Assert.Equal(stopped, moved.position);
		}
	}

	[Fact]
	public void FadeTimedDestructionAndFocusTriggerRunOutOrLatchOnTime()
	{
		Play.Start();
		GameObject faded = new GameObject("faded");
		Renderer look = faded.AddComponent<Renderer>();
		faded.AddComponent<AlphaFade>().speed = 2;
		GameObject timed = Place<TimedDestruction>(t => t.cooldownLength = 0.5f).gameObject;
		GameObject kept = Place<TimedDestruction>(t => t.cooldownLength = 0).gameObject;
		List<float> alphas = Track(29, () => look.material.color.a);
		Assert.Equal(1 / 30f, alphas[0], 3);
		Assert.True(alphas.Zip(alphas.Skip(1), (a, b) => a < b).All(up => up) && alphas.Last() < 1);
		Assert.True(timed);
		Host.Frames(3);
		Assert.True(look.material.color.a >= 1 && faded.GetComponent<AlphaFade>() == null && faded);
		Assert.False(timed);
		Host.Frames(120);
		Assert.True(kept);

		Camera eye = Place<Camera>(c => { });
		PlayerFocusTrigger trigger = Place<PlayerFocusTrigger>(t => { t.playerCamera = eye; t.lookHoldTime = 0.5f; }, new Vector3(1, 0, 10));
		Host.Frames(20);
		Assert.True(trigger.GetIsPlayerLooking() && !trigger.GetPlayerLooked());
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		Assert.False(trigger.GetIsPlayerLooking());
		eye.transform.rotation = Quaternion.identity;
		Host.Frames(20);
		Assert.False(trigger.GetPlayerLooked());
		Host.Frames(11);
		Assert.True(trigger.GetPlayerLooked());
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		Assert.True(trigger.GetPlayerLooked() && trigger.GetIsPlayerLooking());
	}

	[Fact]
	public void ListenerFollowsBothPlayersAndAnimatorsTakeTheirParameters()
	{
		Managers managers = Play.Start();
		Play.ToLevel(1);
		SSAudioListener listener = Place<SSAudioListener>(l => { });
		Player one = managers.playerManager.player1, two = managers.playerManager.player2;
		two.transform.position += new Vector3(0, 4, 6);
		Host.Frame();
		Near((one.playerCamera.transform.position + two.playerCamera.transform.position) / 2, listener.transform.position, 0.001f);

		Player_AnimationControl mood = one.GetComponentInChildren<Player_AnimationControl>();
		Animator moodAnimator = mood.GetComponent<Animator>();
		mood.BeHappy();
		Assert.True(moodAnimator.GetBool("isHappy") && !moodAnimator.GetBool("isScared") && mood.IsHappy());
		mood.BeScared();
		Assert.True(!moodAnimator.GetBool("isHappy") && moodAnimator.GetBool("isScared") && mood.IsScared() && !mood.IsHappy());
		mood.BeNeutral();
		Assert.False(moodAnimator.GetBool("isHappy") || moodAnimator.GetBool("isScared") || mood.IsScared());

		Animator animator = Place<Animator>(a => { });
		PickupAnimControl pickup = animator.gameObject.AddComponent<PickupAnimControl>();
		pickup.SetReady();
		Assert.True(animator.GetBool("Ready") && pickup.GetReadiness());
		pickup.SetReady();
		Assert.False(animator.GetBool("Ready") || pickup.GetReadiness());
		pickup.SetUse(true);
		Assert.True(animator.GetBool("InUse") && pickup.GetUse());
		animator.SetFloat("Fire", 1);
		animator.SetFloat("Fire2", 0.99f);
		Assert.False(pickup.GetFireEvent());
		pickup.hasEvent = true;
		Assert.True(pickup.GetFireEvent() && !pickup.GetFire2Event());
		animator.SetFloat("Fire2", 2);
		Assert.True(pickup.GetFire2Event());
	}

	[Fact]
	public void ScreenCopyFollowsDeferredTargetAndMeshCopiesAreNew()
	{
		Play.Start();
		StringWriter log = new StringWriter();
		TextWriter console = Console.Error;
		Console.SetError(log);
		try
		{
			Camera camera = Place<Camera>(c => c.actualRenderingPath = RenderingPath.DeferredLighting);
			camera.gameObject.AddComponent<CopyToScreenRT>();
			RenderTexture screen = new RenderTexture(), src = new RenderTexture { contents = "image" }, dest = new RenderTexture();
			foreach (RenderTextureFormat format in new[] { RenderTextureFormat.ARGB32, RenderTextureFormat.ARGBHalf })
			{
				screen.format = format;
				RenderTexture.active = screen;
				camera.gameObject.SendMessage("OnPreRender");
				RenderTexture.active = src;
				camera.gameObject.SendMessage("OnRenderImage", new object[] { src, dest });
				Assert.Equal(src.contents, dest.contents);
				src.contents = "next";
			}
			Assert.Equal("image", screen.contents);
			Assert.Contains("Warning: Cant resolve texture, because of different formats!", log.ToString());

			camera.actualRenderingPath = RenderingPath.Forward;
			screen.format = RenderTextureFormat.ARGB32;
			RenderTexture.active = screen;
			camera.gameObject.SendMessage("OnPreRender");
			src.contents = "last";
			camera.gameObject.SendMessage("OnRenderImage", new object[] { src, dest });
			Assert.Equal("last", dest.contents);
			Assert.Equal("image", screen.contents);

			Mesh original = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
			StaticObjectMesh holder = Place<StaticObjectMesh>(h => h.originalMesh = original);
			Mesh first = holder.GetOriginalMesh(), second = holder.GetOriginalMesh();
			Assert.NotSame(first, second);
			Assert.Equal(original.vertices, second.vertices);
			Assert.Equal(new[] { 0, 1, 2 }, first.triangles);
			holder.originalMesh = null;
			Assert.Null(holder.GetOriginalMesh());
			Assert.Contains("Error: StaticObjectMesh on StaticObjectMesh (GameObject) has no originalMesh assigned!", log.ToString());
		}
		finally
		{
			Console.SetError(console);
		}
	}
}
