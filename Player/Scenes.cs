/*
 * Turns a scene name into its objects: Build, registered by the host as the engine's scene loader,
 * picks a builder, and Level lives in the Board part of this class. The helpers below make named,
 * tagged objects and blank assets, and Prefab marks inactive templates that the engine clones into
 * active objects. The menu, level and winner scenes each add an audio master and the two button
 * sound sources.
 */
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The scene builders. They create only what the scripts look up or are wired to in the inspector:
/// names, tags and layers come from the code, and inspector fields get blank assets.
/// </summary>
public static partial class Scenes
{
	public static void Build(string name)
	{
		switch (name)
		{
			case "00_splashScreen": Splash(); break;
			case "01_gameTitleScreen": Title(); break;
			case "02_menues": Menu(); break;
			case "04_loadingScreen": Add<guiLoadingScreen>(Obj("loadingScreen")).guiSkin = Skin(); break;
			case "03_levelWinnerScreen": Winner(); break;
			default:
				// Levels are S1 to S3 with L1 to L18: S2L10 builds a level, while S1L19, S4L1 or
				// S1L0 give an empty scene and a log line.
				if (Regex.IsMatch(name, @"^S[1-3]L([1-9]|1[0-8])$")) Level(name);
				else Debug.Log("No scene named " + name + ": the scene is empty");
				break;
		}
	}

	// ---- helpers ----
	static GameObject Obj(string name, string tag = "Untagged", Transform parent = null, Vector3 position = default)
	{
		var go = new GameObject(name) { tag = tag };
		// The parent is set before the local position, so the position is relative to the parent,
		// or a world position when there is none.
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}
	static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();
	/// <summary>
	/// Each call makes a new skin, so no two scripts share one; all carry the same name.
	/// </summary>
	static GUISkin Skin() => new GUISkin { name = "guiSkin" };
	static Font Font(string name) => new Font { name = name };
	static Texture2D Tex(string name) => new Texture2D { name = name };
	static AudioClip Clip(string name, float length = 0.5f) => new AudioClip(name, length);

	/// <summary>A prefab: an inactive object whose clones start active.</summary>
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		var go = Obj(name, tag);
		// Inactive, so its scripts don't wake when the scene loads; Engine.Instantiate makes the
		// clones of an isPrefab object active.
		go.SetActive(false);
		go.isPrefab = true;
		return go;
	}

	static AudioSource Source(GameObject go, string clip, float length, bool playOnAwake, _audioSourceVolume.whoAmI type)
	{
		var s = Add<AudioSource>(go);
		s.clip = Clip(clip, length);
		s.playOnAwake = playOnAwake;
		Add<_audioSourceVolume>(go).sourceType = type;
		return s;
	}

	/// <summary>A sound object that plays once and removes itself.</summary>
	static GameObject SoundPrefab(string name, float length = 0.5f)
	{
		var go = Prefab(name);
		// The source plays on awake, so each clone sounds as soon as it wakes; its clip carries
		// the prefab's name.
		Source(go, name, length, true, _audioSourceVolume.whoAmI.sfx);
		Add<_audioDestroyOnPlayed>(go);
		return go;
	}

	static void AudioMaster() => Add<_audioMaster>(Obj("_audioMaster", "AudioMaster"));

	static void ButtonSounds()
	{
		Source(Obj("_buttonSoundType_1"), "buttonClick_1", 0.2f, false, _audioSourceVolume.whoAmI.sfx);
		// Both button sources have 0.2 second clips and don't play on awake.
		Source(Obj("_buttonSoundType_2"), "buttonClick_2", 0.2f, false, _audioSourceVolume.whoAmI.sfx);
	}

	// ---- scenes ----
	static void Splash()
	{
		var sprite = Obj("splashScreen");
		Add<MeshRenderer>(sprite).material = new Material("splashScreen");
		Add<_splashScreen>(sprite);
		Add<_splashLoading>(Obj("loadingSpinner"));
	}

	static void Title()
	{
		Add<_splashWaitForSeconds>(Obj("_splashWaitForSeconds"));
		var title = Obj("gameTitle");
		var cam = Obj("Main Camera", "MainCamera", null, new Vector3(0, 2, -10));
		Add<Camera>(cam);
		// The camera starts 2 up and 10 back and turns about the title object.
		Add<CFX_Demo_RotateCamera>(cam).rotationCenter = title.transform;
	}

	static void Menu()
	{
		var menu = Obj("menu");
		Add<_guiMenuManager>(menu);
		Add<guiMenuBackground>(menu).guiSkin = Skin();
		Add<guiMenuBackgroundFoilage>(menu);
		Add<guiMenuMain>(menu).guiSkin = Skin();
		Add<guiMenuOptions>(menu).guiSkin = Skin();
		var shop = Add<guiMenuShop>(menu);
		shop.guiSkin = Skin();
		shop.guiSkinPromo = Skin();
		shop.fontJelly = Font("jelly");
		shop.fontRockwell = Font("rockwell");
		var levels = Add<guiMenuLevelSelect>(menu);
		levels.guiSkin = Skin();
		levels.fontJelly = Font("jelly");
		levels.fontRockwell = Font("rockwell");
		Add<guiMenuRequester>(menu).guiSkin = Skin();
		var about = Add<guiAbout>(menu);
		about.tex_about = Tex("el_menu_about");
		about.go_soundDown = SoundPrefab("sound_aboutDown");
		about.go_soundUp = SoundPrefab("sound_aboutUp");

		var settings = Obj("settings");
		Add<appType>(settings);
		Add<gameType>(settings);
		Add<guiTextLocalisazion>(settings);
		Add<apsalarLogicMenues>(settings);
		Add<rateMeAndroid>(settings);
		Add<guiMenuLevelUnlockerFix>(settings);
		Add<guiValueReset>(settings);
		Add<promoCodeParser>(settings);

		AudioMaster();
		var music = Obj("_musicMenu");
		Source(music, "music_menu", 60f, true, _audioSourceVolume.whoAmI.music);
		Add<_audioEnableLoopsMenu>(music);
		ButtonSounds();
	}

	static void Winner()
	{
		var winner = Obj("winnerScreen");
		// This source gets no clip; the screen's clips go to guiWinnerScreen fields instead.
		Add<AudioSource>(winner).playOnAwake = false;
		var gui = Add<guiWinnerScreen>(winner);
		gui.guiSkin = Skin();
		gui.soundCounter = Clip("counter", 0.1f);
		gui.soundStar = Clip("star");
		gui.soundAwsome = Clip("awesome", 1f);
		gui.soundTryAgain = Clip("tryAgain", 1f);
		gui.soundWellDone = Clip("wellDone", 1f);
		gui.soundWoohoo = Clip("woohoo", 1f);
		Add<apsalarLogicWinnerScreen>(winner);
		AudioMaster();
		ButtonSounds();
	}
}
