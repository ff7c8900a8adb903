using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts' statics are shared, as in one process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a fresh start would, with the saved texts in a folder of its own, and reads what they print.
/// </summary>
public abstract class Playing : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected Playing()
	{
		Console.SetOut(output);
		Application.persistentDataPath = folder;
		Screen.width = 1280;
		Screen.height = 720;
		Menu.first = true;
		Menu.language = 0;
		Menu.customize = false;
		Menu.texts1 = new[] { " ", " ", " ", " ", " ", " " };
		Menu.texts2 = new[] { " ", " ", " ", " ", " ", " " };
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Runs the commands and returns what was printed since the last call.
	/// </summary>
	protected string Play(params string[] commands)
	{
		foreach (string command in commands) Game.Run(command);
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	protected static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	protected static string Face(string die, int side) => (Find(die).transform.FindChild("text" + side).GetComponent(typeof(TextMesh)) as TextMesh).text;

	protected static GUITexture Background() => Find("camera").GetComponent(typeof(GUITexture)) as GUITexture;

	protected static bool Drawn(string content) => GUI.drawn.Any(control => control.content == content);

	protected static int Count(string printed, string line) => printed.Split('\n').Count(l => l.Contains(line));

	protected static void SessionFollowsPauseResumeAndQuit()
	{
		Game.Run("pause");
		Assert.False(FlurryAgent.Instance.sessionOpen);
		Game.Run("resume");
		Assert.True(FlurryAgent.Instance.sessionOpen);
		Game.Quit();
		Assert.False(FlurryAgent.Instance.sessionOpen);
	}
}
