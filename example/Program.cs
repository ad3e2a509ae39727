using System;

// Starts the game at the language scene and plays the commands typed on standard input.
public static class Program
{
	public static void Main()
	{
		string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS");
		Game.Start(string.IsNullOrEmpty(prefs) ? "playerprefs.txt" : prefs);
		string line;
		while (!UnityEngine.Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			switch (w[0])
			{
				case "click": Game.Click(w[1]); break;
				case "hover": Game.Hover(w[1]); break;
				case "leave": Game.Leave(w[1]); break;
				case "touch": Game.Touch(float.Parse(w[1]), float.Parse(w[2])); break;
				case "wait": Game.Wait(float.Parse(w[1])); break;
				case "show": Console.Write(Game.Show()); break;
				case "get": Console.WriteLine(w[1] + "." + w[2] + " = " + Text(Game.Get(w[1], w[2]))); break;
				case "seed": UnityEngine.Random.seed = int.Parse(w[1]); break;
				default: Console.WriteLine("commands: click NAME, hover NAME, leave NAME, touch X Y, wait SECONDS, show, get NAME FIELD, seed N"); break;
			}
		}
		if (UnityEngine.Engine.quit) Console.WriteLine("the game has quit");
	}

	static string Text(object value)
	{
		if (!(value is Array a)) return "" + value;
		var items = new string[a.Length];
		for (int i = 0; i < a.Length; i++) items[i] = "" + a.GetValue(i);
		return "[" + string.Join(", ", items) + "]";
	}
}
