using System;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part of a player's session: frames at 60 per second of game time, and clicks,
/// hovers and touches turned into the messages the engine would send.
/// </summary>
public static class Game
{
	public const float Step = 1f / 60f;

	/// <summary>A fresh engine with the game's scenes and prefabs, at the language scene.</summary>
	public static void Start(string playerPrefsPath)
	{
		Engine.Reset();
		PlayerPrefs.path = playerPrefsPath;
		Scenes.Register();
		Load(Scenes.Language);
	}

	/// <summary>Loads a level as the engine does, then runs its first frame.</summary>
	public static void Load(string level)
	{
		Application.LoadLevel(level);
		Engine.Frame(Step);
		Engine.Frame(Step);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0, n = (int)Math.Round(seconds / Step); i < n && !Engine.quit; i++) Engine.Frame(Step);
	}

	/// <summary>A left press on the object for one frame, then the release.</summary>
	public static void Click(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null || g.collider == null || !g.collider.enabled) { Console.WriteLine(name + " cannot be clicked"); return; }
		Input.SetMouseButton(0, true);
		Engine.Frame(Step, () => g.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver));
		Input.SetMouseButton(0, false);
	}

	public static void Hover(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) return;
		Engine.Frame(Step, () =>
		{
			g.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			g.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
		});
	}

	public static void Leave(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g != null) Engine.Frame(Step, () => g.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver));
	}

	/// <summary>A touch that begins, then ends, at a screen pixel.</summary>
	public static void Touch(float x, float y)
	{
		var t = new UnityEngine.Touch { position = new Vector2(x, y), phase = TouchPhase.Began };
		Input.SetTouches(t);
		Engine.Frame(Step);
		t.phase = TouchPhase.Ended;
		Input.SetTouches(t);
		Engine.Frame(Step);
		Input.SetTouches();
	}

	/// <summary>What a player would see and hear now.</summary>
	public static string Show()
	{
		var s = new StringBuilder();
		s.AppendLine("level: " + Application.loadedLevelName);
		foreach (GameObject g in Engine.Objects())
		{
			if (!g.activeInHierarchy || g.renderer == null || !g.renderer.enabled) continue;
			TextMesh text = g.GetComponent<TextMesh>();
			s.AppendLine("  " + g.name + " " + g.transform.position + (text != null ? " \"" + text.text + "\"" : ""));
		}
		foreach (string d in Engine.drawn) s.AppendLine("  GUI " + d);
		foreach (string p in Engine.played) s.AppendLine("  played " + p);
		Engine.played.Clear();
		s.AppendLine("timeScale: " + Time.timeScale + (Engine.quit ? ", the game has quit" : ""));
		return s.ToString();
	}

	/// <summary>A field of a script on the named object.</summary>
	public static object Get(string name, string field)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) return "no object " + name;
		foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
		{
			FieldInfo f = mb.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) return f.GetValue(mb);
		}
		return "no field " + field;
	}
}
