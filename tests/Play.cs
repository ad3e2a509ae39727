using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game with an empty PlayerPrefs store, started through the example at the language scene.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	/// <summary>The level in English, where most tests play.</summary>
	protected const string Eng = "Micro1_mobile_eng";

	protected Play() { Game.Start(prefs); }

	public void Dispose() { File.Delete(prefs); }

	/// <summary>Starts the game again, as a second run that reads what the first one saved.</summary>
	protected void Restart() { Game.Start(prefs); }

	/// <summary>Saves the given preferences, then loads the level as the menu does.</summary>
	protected static void Level(string name, int lastLevelPlayed = 1, string language = "eng")
	{
		PlayerPrefs.SetString("language", language);
		PlayerPrefs.SetInt("lastLevelPlayed", lastLevelPlayed);
		Game.Load(name);
	}

	protected static sceneController Sc { get { return Script<sceneController>("sceneController"); } }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Script<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static bool Visible(string name)
	{
		GameObject g = GameObject.Find(name);
		return g != null && g.renderer.enabled;
	}
}
