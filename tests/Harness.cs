using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from empty PlayerPrefs and a fresh scene, with the logs kept.</summary>
public abstract class Harness
{
	protected readonly List<string> Logs = new List<string>();

	protected Harness()
	{
		PlayerPrefs.DeleteAll();
		Apsalar.Events.Clear();
		Engine.Log = Logs.Add;
		Engine.QuitRequested = false;
		Input.SetMouse(0, 0, false);
	}

	/// <summary>Loads a scene of one object holding the given scripts, set up by configure before they wake.</summary>
	protected GameObject Load(Action<GameObject> configure, params Type[] scripts)
	{
		GameObject go = null;
		Engine.SceneLoader = _ =>
		{
			go = new GameObject("test");
			foreach (var t in scripts) go.AddComponent(t);
			configure?.Invoke(go);
		};
		Engine.LoadScene("test");
		return go;
	}
}
