// One run of the game as host/ starts it, with its own saved data, its output kept for the test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public GameRun(string dataPath = null)
	{
		World.Reset();
		Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory("drift").FullName;
		AndroidActivity.current = new AndroidActivity();
		Console.SetOut(output);
		Host.Program.Start();
	}

	// Runs the commands; returns what they printed.
	public string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands) Host.Program.Run(command);
		return output.ToString().Substring(from);
	}

	// Starts level n from the start page and waits out the countdown.
	public string Level(int n) { return Run("wait 4", "Notification OnClickStart", "Notification OnLevel " + n, "wait 2"); }

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static Model SceneModel { get { return Get<Model>("Model"); } }

	public static bool Active(string name) { return GameObject.Find(name) != null; }

	public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

	public static string Tip { get { return Text("txt_tipsInfo"); } }

	public static int Coins { get { return PlayerPrefs.GetInt("S_Coins"); } }

	// Saved data made before the game starts.
	public static string Saved(string key, int value)
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory("drift").FullName;
		PlayerPrefs.SetInt(key, value);
		return Application.persistentDataPath;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(World.Errors);
		World.Reset();
	}
}
