using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part for the game's scripts. It reads commands from standard input, one
/// a line (names with spaces in double quotes), and prints what the game logs:
/// scene menu|salon, frames N, tap X Y, drag X Y1 Y2, send OBJECT METHOD [ARG], pause, resume,
/// show OBJECT, prefs. Game time and clock time agree: each frame takes its deltaTime.
/// </summary>
public static class Program
{
	public static void Main()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
			if (w.Length == 0) continue;
			Console.WriteLine("> " + line);
			try
			{
				Run(w);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "scene": Engine.LoadScene(w[1] == "menu" ? Scenes.Menu : Scenes.Salon); break;
			case "frames": Frames(int.Parse(w[1]), true); break;
			case "tap": Tap(float.Parse(w[1]), float.Parse(w[2])); break;
			case "drag": Drag(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
			case "send": GameObject.Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			case "show": Show(GameObject.Find(w[1]).transform, ""); break;
			case "prefs": Console.WriteLine(File.ReadAllText(PlayerPrefs.path)); break;
			default: Console.WriteLine("unknown command " + w[0]); break;
		}
	}

	public static void Frames(int count, bool clockTime = false)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
			if (clockTime) Thread.Sleep((int)(Time.deltaTime * 1000));
		}
	}

	static void Mouse(bool held, float x, float y)
	{
		Input.mouseHeld = held;
		Input.mousePosition = new Vector3(x, y, 0);
		Frames(1);
	}

	/// <summary>Press and release at one point of the screen, in pixels from its bottom left.</summary>
	public static void Tap(float x, float y)
	{
		Mouse(true, x, y);
		Mouse(false, x, y);
	}

	/// <summary>Press at y1, move to y2 over ten frames, release.</summary>
	public static void Drag(float x, float y1, float y2)
	{
		for (int i = 0; i <= 10; i++) Mouse(true, x, y1 + (y2 - y1) * i / 10);
		Mouse(false, x, y2);
	}

	static void Show(Transform t, string indent)
	{
		string line = indent + t.name + " " + t.position + (t.gameObject.activeSelf ? "" : " inactive");
		if (t.GetComponent<TextMesh>() != null) line += " text \"" + t.GetComponent<TextMesh>().text + "\"";
		if (t.GetComponent<SpriteRenderer>() != null && t.GetComponent<SpriteRenderer>().sprite != null) line += " sprite " + t.GetComponent<SpriteRenderer>().sprite.name;
		if (t.GetComponent<Renderer>() != null) line += " material " + t.GetComponent<Renderer>().material;
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}
}
