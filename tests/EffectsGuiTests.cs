/*
 * Drives the game's effect scripts and animating GUI elements through whole frames of the stubbed
 * engine, checking their motion, timing, animator parameters, render-texture hand-offs, layout and
 * input. Each test begins with Play.Start, whose Managers the GUI tests draw their windows and
 * skins from. Scripts go into the scene through Place, so their fields are set before they wake.
 * Time moves through Host.Frame, Host.Frames or the input-and-wait lines given to Play.Lines.
 * Driver lets an element's Update and Draw run inside a frame's Update and OnGUI, and drawn output
 * is read back from GUI.drawn and Play.Drawn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsGuiTests
{
	// Runs the given code in Update and OnGUI each frame, as a script in the scene would.
	class Driver : MonoBehaviour
	{
		/// <summary>
		/// Either may be null, and a test may swap them between frames, as the fade, move and scale
		/// test does for each new label.
		/// </summary>
		public Action update, gui;
		void Update() { if (update != null) update(); }
		void OnGUI() { if (gui != null) gui(); }
	}

	// A script on a new object in the scene, its fields set before it wakes.
	static T Place<T>(Action<T> set, Vector3 position = new Vector3()) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		// The object stays inactive while the component is added and set, so the waking that
		// AddComponent asks of Host.Activate is held back until SetActive(true) below, after set
		// has run.
		go.SetActive(false);
		// The position is in place before the script exists, so a script that reads where it
		// starts sees it; MoveObjectTowards placed at (1, 2, 3) is then expected to stay there.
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
		// Each value is read after its frame has run, so values[0] already reflects one frame of
		// change.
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
		// peak is the first value within 0.1 of top; a later value must come within 0.1 of bottom.
		// For bottom 0 and top 90 that means some value above 89.9, then one below 0.1.
		int peak = values.FindIndex(v => v > top - 0.1f);
		Assert.True(peak >= 0 && values.Skip(peak).Any(v => v < bottom + 0.1f), string.Join(" ", values));
		// Every value must also stay within 0.01 of the range, so for 0 to 2 anything outside
		// -0.01 to 2.01 fails; the joined values show up in the failure message.
		Assert.True(values.All(v => v > bottom - 0.01f && v < top + 0.01f), string.Join(" ", values));
	}

	static void Near(Quaternion expected, Quaternion actual)
	{
		// Rotations count as equal within half a degree, and the message shows both as Euler
		// angles.
		Assert.True(Quaternion.Angle(expected, actual) < 0.5f, expected.eulerAngles + " != " + actual.eulerAngles);
	}

	[Fact]
	public void MotionEffectsTurnSwingBobAndMoveToTheirTargets()
	{
		Play.Start();
		// A fixed seed makes any use of Random in the placed scripts give the same values on every
		// run.
		UnityEngine.Random.seed = 6;
		Effects_Rotation spin = Place<Effects_Rotation>(e => { e.RotationSpeed = new Vector3(-45, 0, 90); e.transform.rotation = Quaternion.Euler(0, 90, 0); });
		RotateAround around = Place<RotateAround>(r => r.rotationSpeed = new Vector3(0, 90, 0), new Vector3(3, 0, 0));
		Host.Frames(60);
		// After 60 frames the expected rotation is the start, Euler(0, 90, 0), turned a quarter
		// turn about the world z axis, the turn standing on the left of the product.
		Near(Quaternion.AngleAxis(90, Vector3.forward) * Quaternion.Euler(0, 90, 0), spin.transform.rotation);
		Near(Quaternion.Euler(0, 90, 0), around.transform.rotation);
		// The object turns a quarter turn about y yet stays at (3, 0, 0), so it is expected to
		// turn about its own position.
		Play.Near(new Vector3(3, 0, 0), around.transform.position, 0.001f);

		RotatePingPong swing = Place<RotatePingPong>(r => { r.speed = 6; r.eulerAngleOffset = new Vector3(0, 90, 0); });
		// The angle between localRotation and identity is measured, so with a 90-degree offset
		// about y it must sweep up to 90 and back to 0 within 300 frames.
		SwingsBetween(0, 90, Track(300, () => Quaternion.Angle(Quaternion.identity, swing.transform.localRotation)));
		ObjectBob bob = Place<ObjectBob>(b => b.bobVector = new Vector3(0, 2, 0));
		SwingsBetween(0, 2, Track(300, () => bob.transform.localPosition.y));

		MoveObjectTowards mover = Place<MoveObjectTowards>(m => m.speed = 5, new Vector3(1, 2, 3));
		Host.Frames(10);
		// Before targetVector is changed, ten frames leave the mover exactly where Place put it.
		Assert.Equal(new Vector3(1, 2, 3), mover.transform.position);
		mover.targetVector = new Vector3(4, 2, 3);
		// Each distance is from the mover to the point sharing its x on the line y = 2, z = 3, so
		// every frame it may move only along x, and it must arrive exactly at (4, 2, 3).
		Assert.All(Track(120, () => Vector3.Distance(new Vector3(mover.transform.position.x, 2, 3), mover.transform.position)), d => Assert.True(d < 0.001f));
		Assert.Equal(new Vector3(4, 2, 3), mover.transform.position);

		Transform start = new GameObject("start").transform, end = new GameObject("end").transform;
		start.position = new Vector3(1, 1, 1);
		end.position = new Vector3(1, 1, 11);
		end.rotation = Quaternion.Euler(0, 90, 0);
		Transform moved = new GameObject("moved").transform;
		moved.position = new Vector3(5, 5, 5);
		WaypointAnimation way = Place<WaypointAnimation>(w => { w.animationSpeed = 4; w.startTransform = start; w.endTransform = end; w.objectToMove = moved; });
		// One frame is enough to snap the moved object from (5, 5, 5) onto the start transform's
		// position.
		Host.Frame();
		Assert.Equal(start.position, moved.position);
		foreach (Transform target in new[] { end, start })
		{
			// 1 runs toward end and -1 back toward start; start and end differ only in z (1 and
			// 11) and in end's quarter turn about y.
			way.StartAnimating(target == end ? 1 : -1);
			// Measured against the point (1, 1, z), the object must keep x and y at 1 and travel
			// only along z.
			Assert.All(Track(200, () => Vector3.Distance(new Vector3(1, 1, moved.position.z), moved.position)), d => Assert.True(d < 0.001f));
			Play.Near(target.position, moved.position, 0.1f);
			Near(target.rotation, moved.rotation);
			Vector3 stopped = moved.position;
			// Once the target is reached, another frame must leave the object still.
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
		// AlphaFade's speed is 2, and the first frame must bring alpha to 1/30; the 29 readings
		// must rise strictly and stay below 1 (29/30 is about 0.967).
		List<float> alphas = Track(29, () => look.material.color.a);
		// Compared after rounding both to 3 decimal places.
		Assert.Equal(1 / 30f, alphas[0], 3);
		Assert.True(alphas.Zip(alphas.Skip(1), (a, b) => a < b).All(up => up) && alphas.Last() < 1);
		// The implicit bool conversion is what is tested: a destroyed object turns false, so
		// timed, with a 0.5 s cooldown, must still exist after 29 frames.
		Assert.True(timed);
		Host.Frames(3);
		// Three more frames (32/30 of the way) must bring alpha to at least 1 and remove the
		// AlphaFade component while the object itself stays.
		Assert.True(look.material.color.a >= 1 && faded.GetComponent<AlphaFade>() == null && faded);
		Assert.False(timed);
		Host.Frames(120);
		// A zero cooldown must never destroy: kept survives these 152 frames.
		Assert.True(kept);

		Camera eye = Place<Camera>(c => { });
		// The target at (1, 0, 10) sits nearly straight ahead of a camera at the origin with no
		// rotation, and the look must be held for 0.5 s before it latches.
		PlayerFocusTrigger trigger = Place<PlayerFocusTrigger>(t => { t.playerCamera = eye; t.lookHoldTime = 0.5f; }, new Vector3(1, 0, 10));
		Host.Frames(20);
		Assert.True(trigger.GetIsPlayerLooking() && !trigger.GetPlayerLooked());
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		// Turning the camera a quarter turn about y takes the target out of view within one frame.
		Assert.False(trigger.GetIsPlayerLooking());
		eye.transform.rotation = Quaternion.identity;
		Host.Frames(20);
		// Twenty frames after turning back there is still no latch, even though 40 looking frames
		// have run in all, so turning away must start the hold over.
		Assert.False(trigger.GetPlayerLooked());
		Host.Frames(11);
		// Eleven more make 31 frames of looking, past the 30 that fill 0.5 s at the frame rate
		// these counts assume.
		Assert.True(trigger.GetPlayerLooked());
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		// Once latched, both answers stay true even with the camera turned away.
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
		// After one frame the listener must sit midway between the two player cameras, here after
		// the second player was moved by (0, 4, 6).
		Play.Near((one.playerCamera.transform.position + two.playerCamera.transform.position) / 2, listener.transform.position, 0.001f);

		Player_AnimationControl mood = one.GetComponentInChildren<Player_AnimationControl>();
		Animator moodAnimator = mood.GetComponent<Animator>();
		mood.BeHappy();
		Assert.True(moodAnimator.GetBool("isHappy") && !moodAnimator.GetBool("isScared") && mood.IsHappy());
		mood.BeScared();
		Assert.True(!moodAnimator.GetBool("isHappy") && moodAnimator.GetBool("isScared") && mood.IsScared() && !mood.IsHappy());
		mood.BeNeutral();
		// BeNeutral clears both animator bools and both of the control's own answers.
		Assert.False(moodAnimator.GetBool("isHappy") || moodAnimator.GetBool("isScared") || mood.IsScared());

		Animator animator = Place<Animator>(a => { });
		PickupAnimControl pickup = animator.gameObject.AddComponent<PickupAnimControl>();
		pickup.SetReady();
		Assert.True(animator.GetBool("Ready") && pickup.GetReadiness());
		// SetReady flips the state: a second call turns both the animator's Ready and GetReadiness
		// back off.
		pickup.SetReady();
		Assert.False(animator.GetBool("Ready") || pickup.GetReadiness());
		pickup.SetUse(true);
		Assert.True(animator.GetBool("InUse") && pickup.GetUse());
		animator.SetFloat("Fire", 1);
		animator.SetFloat("Fire2", 0.99f);
		// With hasEvent unset, GetFireEvent answers false even though Fire is 1.
		Assert.False(pickup.GetFireEvent());
		pickup.hasEvent = true;
		// With hasEvent set, a Fire value of 1 counts as an event and a Fire2 value of 0.99 does
		// not; raising Fire2 to 2 makes it count.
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
		// Debug writes to Console.Error, so swapping it in collects the warnings this test looks
		// for; the finally block restores it even when an assertion fails.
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
				// Both textures travel as the single value, packed in an object array.
				camera.gameObject.SendMessage("OnRenderImage", new object[] { src, dest });
				Assert.Equal(src.contents, dest.contents);
				src.contents = "next";
			}
			// The screen keeps "image" from the ARGB32 pass rather than "next", so the ARGBHalf
			// pass only logged the format warning and left the screen as it was.
			Assert.Equal("image", screen.contents);
			Assert.Contains("Warning: Cant resolve texture, because of different formats!", log.ToString());

			camera.actualRenderingPath = RenderingPath.Forward;
			screen.format = RenderTextureFormat.ARGB32;
			RenderTexture.active = screen;
			camera.gameObject.SendMessage("OnPreRender");
			src.contents = "last";
			camera.gameObject.SendMessage("OnRenderImage", new object[] { src, dest });
			Assert.Equal("last", dest.contents);
			// With the forward path, dest still receives the source, but the screen is left as it
			// was.
			Assert.Equal("image", screen.contents);

			Mesh original = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
			StaticObjectMesh holder = Place<StaticObjectMesh>(h => h.originalMesh = original);
			Mesh first = holder.GetOriginalMesh(), second = holder.GetOriginalMesh();
			// Each call must return a new mesh, distinct from the original and from the one
			// before, holding the same vertices and triangles.
			Assert.True(first != second && first != original);
			Assert.Equal(original.vertices, second.vertices);
			Assert.Equal(new[] { 0, 1, 2 }, first.triangles);
			holder.originalMesh = null;
			// A missing originalMesh gives null and writes a message naming the problem.
			Assert.Null(holder.GetOriginalMesh());
			Assert.Contains("has no originalMesh assigned!", log.ToString());
		}
		finally
		{
			Console.SetError(console);
		}
	}

	static Animating_Window Window(Managers managers)
	{
		// The current window of the GUI manager's current state, which the tests use as a parent.
		return managers.guiManager.currentState.GetCurrentWindow();
	}

	static Driver Drive(Action update, Action gui)
	{
		return Place<Driver>(d => { d.update = update; d.gui = gui; });
	}

	static Animating_Label Label(Managers managers, AnimatingGUIElement parent, bool fading, bool moving, bool scaling, float openDelay, float closeDelay)
	{
		// Centre-anchored in a 1280 by 720 screen, so the end rect (100, 50, 200, 100) lands at
		// (740, 410) and the start offset (-300, -200) at (340, 160).
		return new Animating_Label(managers, parent, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Hi", new Rect(-300, -200, 20, 10), new Rect(100, 50, 200, 100), fading, moving, scaling, openDelay, closeDelay, 5, null);
	}

	[Fact]
	public void AnchorsPlaceAnElementAgainstItsParentForEachAnchorAndFill()
	{
		Managers managers = Play.Start();
		Animating_Box parent = new Animating_Box(managers, Window(managers), ScaleFillTypes.NONE, AnchorPoints.CENTRE, "", new Rect(-200, -150, 400, 300), null);
		// Centre anchor in 1280 by 720: 640 - 200 = 440 and 360 - 150 = 210.
		Assert.Equal(new Rect(440, 210, 400, 300), parent.GetRect());
		// Indexed by anchor enum value. Each anchor adds 0, half or all of the parent's 400 by 300
		// to the offset (-10, -20), in the parent's own coordinates; value 3 gives (-10 + 400, -20
		// + 300) = (390, 280).
		float[] xs = { -10, 390, -10, 390, 190, -10, 390, 190, 190 }, ys = { -20, -20, 280, 280, 130, 130, 130, -20, 280 };
		foreach (AnchorPoints anchor in Enum.GetValues(typeof(AnchorPoints)))
		{
			Animating_Label label = new Animating_Label(managers, parent, ScaleFillTypes.NONE, anchor, "", new Rect(-10, -20, 100, 50), null);
			Assert.Equal(new Rect(xs[(int)anchor], ys[(int)anchor], 100, 50), label.GetRect());
		}
		// By fill enum value: 0 takes the parent's width, 1 its height, 2 both, and 3 keeps 100 by
		// 50; the offset is unchanged in every case.
		float[] widths = { 400, 100, 400, 100 }, heights = { 50, 300, 300, 50 };
		foreach (ScaleFillTypes fill in Enum.GetValues(typeof(ScaleFillTypes)))
		{
			Animating_Label label = new Animating_Label(managers, parent, fill, AnchorPoints.TOP_LEFT, "", new Rect(-10, -20, 100, 50), null);
			Assert.Equal(new Rect(-10, -20, widths[(int)fill], heights[(int)fill]), label.GetRect());
		}
	}

	[Fact]
	public void FadingMovingOrScalingElementOpensToItsEndRectAndClosesBack()
	{
		Managers managers = Play.Start();
		Driver driver = Drive(null, null);
		// Each triple turns on exactly one of fading, moving and scaling.
		foreach (bool[] kind in new[] { new[] { true, false, false }, new[] { false, true, false }, new[] { false, false, true } })
		{
			Animating_Label label = Label(managers, Window(managers), kind[0], kind[1], kind[2], 0, 0);
			driver.update = label.Update;
			driver.gui = label.Draw;
			label.Open(false);
			// Drawn once before any frame runs, to read the opening state: alpha 0 only when
			// fading, position (340, 160) only when moving, size 20 by 10 only when scaling,
			// otherwise the end values.
			label.Draw();
			GUI.Drawn start = GUI.drawn.Last();
			Assert.Equal(kind[0] ? 0 : 1, start.alpha);
			Assert.Equal(new Rect(kind[1] ? 340 : 740, kind[1] ? 160 : 410, kind[2] ? 20 : 200, kind[2] ? 10 : 100), start.rect);
			Assert.Equal(AnimatingGUIElement.AnimationStages.OPENING, label.GetAnimationStage());
			// Ninety frames are enough for every kind to finish opening.
			Host.Frames(90);
			Assert.Equal(AnimatingGUIElement.AnimationStages.ON, label.GetAnimationStage());
			Assert.Equal(new Rect(740, 410, 200, 100), Play.Drawn("Hi").rect);
			Assert.Equal(1, Play.Drawn("Hi").alpha);
			label.Close(false);
			Assert.Equal(AnimatingGUIElement.AnimationStages.CLOSING, label.GetAnimationStage());
			Host.Frames(90);
			Assert.Equal(AnimatingGUIElement.AnimationStages.OFF, label.GetAnimationStage());
			Assert.Null(Play.Drawn("Hi"));
			// After closing, nothing labelled "Hi" is drawn and the rect is back at the start rect
			// read before opening.
			Assert.Equal(start.rect, label.GetRect());
		}
	}

	[Fact]
	public void DelaysWaitThroughCoroutineManagerAndCountFramesWhilePaused()
	{
		Managers managers = Play.Start();
		Animating_Label label = Label(managers, Window(managers), true, false, false, 0.5f, 0.25f);
		Drive(label.Update, null);
		label.Open(false);
		Host.Frames(29);
		// With a 0.5 s open delay, 29 frames still fall short: the element reports 1 for an open
		// delay and draws nothing, while 31 frames are past it.
		Assert.True(label.IsWaitingOnDelay() == 1 && !label.GetIsDrawing());
		Host.Frames(2);
		Assert.True(label.GetIsDrawing() && label.GetAnimationStage() == AnimatingGUIElement.AnimationStages.OPENING);
		Host.Frames(90);
		label.Close(false);
		Host.Frames(14);
		// With a 0.25 s close delay, after 14 frames it reports -1 for a close delay, is already
		// disabled and CLOSING, yet is still drawn.
		Assert.True(label.IsWaitingOnDelay() == -1 && label.GetAnimationStage() == AnimatingGUIElement.AnimationStages.CLOSING && label.GetIsDrawing() && !label.GetIsEnabled());
		Host.Frames(90);
		Assert.False(label.GetIsDrawing());

		Play.ToLevel(1);
		Play.Lines("Start_1");
		Assert.Equal(Animating_Window.WindowType.PAUSE, Play.Window(managers));
		// Pressing Start_1 in level 1 opens the pause window, and timeScale is 0, so
		// Time.deltaTime is 0 from here on.
		Assert.Equal(0, Time.timeScale);
		Animating_Label paused = Label(managers, Window(managers), true, false, false, 0.5f, 0);
		paused.Open(false);
		Play.Lines("wait 28");
		Assert.False(paused.GetIsDrawing());
		Play.Lines("wait 2");
		// The 0.5 s delay still ends after about 30 frames while timeScale is 0, so it counts
		// frames rather than scaled time.
		Assert.True(paused.GetIsDrawing());
	}

	[Fact]
	public void ClosingAWindowClosesItsElements()
	{
		Managers managers = Play.Start();
		Animating_Window menu = Window(managers);
		Animating_Label fading = Label(managers, menu, true, false, false, 0, 0);
		Animating_Label still = new Animating_Label(managers, menu, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "Still", new Rect(0, 0, 50, 20), null);
		// Only listed elements are reached when the window closes, so both labels are added here.
		menu.GetContainedElements().AddRange(new[] { fading, still });
		fading.Open(true);
		still.Open(true);
		Drive(fading.Update, null);
		Host.Frames(90);
		// Opened with a 0.5 s delay right before the window closes, so it is still waiting when
		// A_1 switches windows.
		Animating_Label late = Label(managers, menu, true, false, false, 0.5f, 0);
		late.Open(false);
		Play.Lines("A_1");
		Assert.Equal(Animating_Window.WindowType.LEVEL_SELECT, Play.Window(managers));
		Assert.Equal(AnimatingGUIElement.AnimationStages.CLOSING, fading.GetAnimationStage());
		Assert.False(still.GetIsEnabled());
		Host.Frames(90);
		Assert.Equal(AnimatingGUIElement.AnimationStages.OFF, fading.GetAnimationStage());
		// Closing the window finishes the fading label and keeps the still-waiting label from ever
		// drawing.
		Assert.False(fading.GetIsDrawing() || late.GetIsDrawing());
	}

	[Fact]
	public void TextElementsDrawTheirContentAndHandInputBack()
	{
		Managers managers = Play.Start();
		Animating_Window window = Window(managers);
		Texture picture = new Texture { name = "picture" };
		Animating_Label label = new Animating_Label(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "Label", new Rect(10, 10, 100, 20), null);
		Animating_Box box = new Animating_Box(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "Box", new Rect(10, 40, 100, 20), null);
		Animating_Texture texture = new Animating_Texture(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, picture, new Rect(10, 70, 64, 64));
		Animating_TextField field = new Animating_TextField(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "", new Rect(10, 140, 100, 20), null);
		Animating_TextArea area = new Animating_TextArea(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "", new Rect(10, 170, 100, 60), null);
		string fieldBack = null, areaBack = null;
		Drive(null, () => { label.Draw(); box.Draw(); texture.Draw(); fieldBack = field.Draw("typed"); areaBack = area.Draw("two\nlines"); });
		foreach (Animating_Element element in new Animating_Element[] { label, box, texture, field, area }) element.Open(false);
		Host.Frame();
		Assert.Equal(new Rect(10, 10, 100, 20), Play.Drawn("Label").rect);
		Assert.Equal("Box", Play.Drawn("Box").kind);
		Assert.Same(picture, Play.Drawn("picture").texture);
		Assert.Equal("TextField", Play.Drawn("typed").kind);
		Assert.Equal("TextArea", Play.Drawn("two\nlines").kind);
		// While enabled, the field and the area hand back the text they were drawn with.
		Assert.True(fieldBack == "typed" && areaBack == "two\nlines");
		field.SetIsEnabled(false);
		area.SetIsEnabled(false);
		Host.Frame();
		Assert.True(fieldBack == "typed" && areaBack == "two\nlines");
		Assert.Same(managers.resourceManager.generalSkin.textField, Play.Drawn("typed").style);
		// Disabled, they still return that text; the field keeps the general skin's textField
		// style, and the area is drawn as a Label.
		Assert.Equal("Label", Play.Drawn("two\nlines").kind);
	}

	static int Clicks(Managers managers)
	{
		// The Managers' direct children named MenuButtonClick are counted.
		return managers.transform.Cast<Transform>().Count(t => t.gameObject.name == "MenuButtonClick");
	}

	[Fact]
	public void ButtonToggleAndSliderAnswerClicksActivateAndStick()
	{
		Managers managers = Play.Start();
		Animating_Window window = Window(managers);
		Animating_Button button = new Animating_Button(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "Press", new Rect(20, 20, 100, 40));
		Animating_Toggle toggle = new Animating_Toggle(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "Flip", new Rect(20, 80, 100, 40), null);
		Animating_HorizontalSlider slider = new Animating_HorizontalSlider(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, 1, 0, new Rect(20, 140, 200, 20), null, null);
		int presses = 0;
		bool on = false;
		float value = 0.5f;
		// The button reports a press by returning true; the toggle and the slider take the current
		// value and return the new one, which is stored for the next frame.
		Drive(null, () => { if (button.Draw()) presses++; on = toggle.Draw(on); value = slider.Draw(value); });
		foreach (Animating_Element element in new Animating_Element[] { button, toggle, slider }) element.Open(false);
		// In GUI coordinates (50, 40) lies inside the button's rect, which spans x 20 to 120 and y
		// 20 to 60.
		Play.Lines("mouse 50 40", "click");
		Assert.Equal(1, presses);
		button.Activate();
		Play.Lines("wait 2");
		Assert.Equal(2, presses);
		int clicks = Clicks(managers);
		// Activating the toggle must turn it on and add one MenuButtonClick child.
		toggle.Activate();
		Play.Lines("wait 2");
		Assert.True(on);
		Assert.Equal(clicks + 1, Clicks(managers));
		// (50, 100) lies inside the toggle's rect (20, 80, 100, 40), so the click turns it back
		// off.
		Play.Lines("mouse 50 100", "click");
		Assert.False(on);

		slider.SelectElement(true, false);
		Play.Lines("L_XAxis_1 1", "wait 14");
		// Held fully right, the stick moves the value from 0.5 to 0.75 over these frames.
		Assert.Equal(0.75f, value, 3);
		Play.Lines("wait 30");
		// Further holding stops at 1 rather than passing it, and 90 frames fully left reach 0; the
		// slider's drawn text then reads "0".
		Assert.Equal(1, value);
		Play.Lines("L_XAxis_1 -1", "wait 90");
		Assert.Equal(0, value);
		Assert.Equal("0", GUI.drawn.Last(d => d.kind == "HorizontalSlider").text);

		// A button with no parent window, placed at (600, 600) with nothing else in its way.
		Animating_Button loose = new Animating_Button(managers, null, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "Loose", new Rect(600, 600, 100, 40));
		loose.Open(false);
		Drive(loose.Update, null);
		Play.Lines("mouse 650 620", "wait 1");
		// Hovering with no click is enough to select it and make it the GUI manager's selected
		// element.
		Assert.True(loose.GetIsSelected());
		Assert.Same(loose, managers.guiManager.selectedElement);
	}

	[Fact]
	public void SelectingAScrollBoxChildByStickScrollsItIntoView()
	{
		Managers managers = Play.Start();
		Animating_Window window = Window(managers);
		Animating_ScrollBox box = new Animating_ScrollBox(managers, window, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "", new Rect(100, 100, 400, 300), null);
		foreach (float y in new[] { 400f, 50f, 100f })
		{
			Animating_Button row = new Animating_Button(managers, box, ScaleFillTypes.NONE, AnchorPoints.TOP_LEFT, "Row", new Rect(0, y, 300, 40));
			row.Open(true);
			window.GetContainedElements().Add(row);
		}
		// The vertical scroll expected after each selection step, in order; the box spans (100,
		// 100, 400, 300) and its rows sit at y 400, 50 and 100.
		float[] scrolls = { 0, 0, 170, 20, 20 };
		foreach (float scroll in scrolls)
		{
			// Pushing the left stick's y axis to -1 and back to 0 makes one selection step.
			Play.Lines("L_YAxis_1 -1", "L_YAxis_1 0");
			Assert.Equal(scroll, box.scrollPosition.y);
		}
	}
}
