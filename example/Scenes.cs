// The host's part: builds the scenes as the game's Unity scenes would hold them (scenes and art
// are not part of this project; textures and clips are blank placeholders). The example and the
// tests both start the game through here.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	// A fresh engine with the MainMenu scene loaded and two pads plugged in.
	public static Managers Start()
	{
		Host.Reset();
		Host.scenes.Add(new KeyValuePair<string, Action>("MainMenu", BuildMainMenu));
		for (int i = 1; i <= 8; i++)
			Host.scenes.Add(new KeyValuePair<string, Action>("Level" + i, BuildLevel));
		Host.LoadLevelNow(0);
		return Object.FindObjectOfType(typeof(Managers)) as Managers;
	}

	// "Managers" is built inactive so its inspector links are in place before Awake, as a
	// loaded scene has them.
	public static void BuildMainMenu()
	{
		GameObject root = new GameObject("Managers");
		root.SetActive(false);
		ResourceManager resources = root.AddComponent<ResourceManager>();
		CoroutineManager coroutines = root.AddComponent<CoroutineManager>();
		Managers managers = root.AddComponent<Managers>();
		managers.resourceManager = resources;
		managers.coroutineManager = coroutines;
		resources.managers = managers;
		coroutines.managers = managers;

		resources.generalSkin = Skin("GeneralSkin");
		resources.selectedSkin = Skin("SelectedSkin");
		resources.crosshair = new Texture { name = "crosshair" };
		resources.titleImage = new Texture { name = "titleImage" };
		resources.heart = new Texture { name = "heart" };
		resources.controls = new Texture { name = "controls" };
		resources.menuMusic = Clip("menuMusic");
		resources.menuButton = Clip("menuButton");
		resources.pickUp = Clip("pickUp");
		resources.drop = Clip("drop");
		resources.jump = Clip("jump");
		resources.button = Clip("button");
		resources.idle1 = Clip("idle1");
		resources.idle2 = Clip("idle2");
		resources.signal1 = Clip("signal1");
		resources.signal2 = Clip("signal2");
		resources.stonePlatform = Clip("stonePlatform");
		resources.toss = Clip("toss");

		GameObject source = Host.Prefab("AudioSource");
		source.AddComponent<AudioSource>();
		source.AddComponent<TimedDestruction>();
		resources.audioSourcePrefab = source.AddComponent<AudioSourceScript>();

		root.SetActive(true);
	}

	static GUISkin Skin(string name)
	{
		GUISkin skin = new GUISkin { name = name };
		skin.customStyles = new[] { new GUIStyle("CenterText"), new GUIStyle("Title") };
		return skin;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name, length = 1f };
	}

	// Both players stand on a floor collider, facing +z.
	public static void BuildLevel()
	{
		GameObject floor = new GameObject("Floor");
		floor.AddComponent<Collider>().size = new Vector3(100, 1, 100);
		BuildPlayer("Player 1", Player.PlayerNumbers.Player_One, new Vector3(-2, 1.5f, 0));
		BuildPlayer("Player 2", Player.PlayerNumbers.Player_Two, new Vector3(2, 1.5f, 0));
	}

	static Player BuildPlayer(string name, Player.PlayerNumbers number, Vector3 position)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		root.transform.position = position;
		root.AddComponent<Collider>().size = new Vector3(1, 2, 1);
		Player player = root.AddComponent<Player>();
		root.AddComponent<CharacterMotor>();
		root.AddComponent<RespawningObject>();
		player.playerNumber = number;

		GameObject eye = Child("Camera", root.transform, new Vector3(0, 0.8f, 0));
		player.playerCamera = eye.AddComponent<Camera>();
		player.objectSnapPoint = Child("ObjectSnapPoint", eye.transform, new Vector3(0, -0.3f, 1));
		GameObject model = Child("Model", root.transform, Vector3.zero);
		model.AddComponent<Animator>();
		model.AddComponent<Player_AnimationControl>();
		player.chirpBurstPrefab = Child("ChirpBurst", root.transform, Vector3.zero).AddComponent<ParticleSystem>();

		player.focusIndicatorPrefab = Host.Prefab("FocusIndicator");
		player.positionIndicatorPrefab = Host.Prefab("PositionIndicator").AddComponent<ObjectLabel>();
		root.SetActive(true);
		return player;
	}

	static GameObject Child(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}
}
