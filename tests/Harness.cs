using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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
		Engine.Restart();
		Screen.width = 1280;
		Screen.height = 720;
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
	}

	/// <summary>Loads a scene from the Player's builders; adjust runs on the built objects before they wake.</summary>
	protected void Play(string scene, Action adjust = null)
	{
		Engine.SceneLoader = name => { Scenes.Build(name); if (name == scene) adjust?.Invoke(); };
		Engine.LoadScene(scene);
	}

	/// <summary>Player commands, one a line, as typed on standard input.</summary>
	protected void Do(params string[] commands)
	{
		foreach (var c in commands) Program.Run(c);
	}

	protected static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

	/// <summary>The last frame's draw of the given texture or text, or null.</summary>
	protected static GUI.Draw Drawn(string content) => GUI.Drawn.LastOrDefault(d => d.content == content || d.content == "\"" + content + "\"");

	/// <summary>Clicks the middle of what was drawn last frame with the given texture or text.</summary>
	protected void ClickOn(string content, int nth = 0)
	{
		var d = GUI.Drawn.Where(x => x.content == content || x.content == "\"" + content + "\"").ElementAtOrDefault(nth)
			?? throw new InvalidOperationException(content + " is not on the screen");
		Do($"click {d.rect.center.x.ToString(CultureInfo.InvariantCulture)} {d.rect.center.y.ToString(CultureInfo.InvariantCulture)}");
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
