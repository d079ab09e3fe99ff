using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a first launch of the game on its own PlayerPrefs file, through the example's
/// scenes and input; the game's log is kept for the test to read.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		FB.LogOut();
		Launch();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	/// <summary>A new run of the program: only the saved PlayerPrefs and the kept login are left of the last one.</summary>
	protected void Launch(int frames = 3)
	{
		Engine.Reset();
		FB.IsInitialized = false;
		FB.photos.Clear();
		PlayerPrefs.path = prefs;
		Engine.LoadScene(Scenes.Menu);
		Program.Frames(frames);
	}

	protected static void Salon()
	{
		Engine.LoadScene(Scenes.Salon);
		Program.Frames(3);
	}

	/// <summary>A button press, and the frames that its answers take to arrive.</summary>
	protected static void Send(string name, string method, string arg = null)
	{
		GameObject.Find(name).SendMessage(method, arg);
		Program.Frames(10);
	}

	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<TextMesh>(name).text; }
	protected int Count(string text) { return log.ToString().Split(text).Length - 1; }
}
