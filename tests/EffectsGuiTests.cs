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
}
