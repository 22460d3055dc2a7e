using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty save at quality level 3, in the editor's play mode, on a scene
/// that the example's builders make, and reads the lines that the game prints.
/// </summary>
public abstract class GameTest : System.IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = System.Console.Out;

	protected GameTest() {
		Application.isEditor = true;
		PlayerPrefs.DeleteAll();
		QualitySettings.SetQualityLevel(3, false);
		System.Console.SetOut(output);
	}

	public void Dispose() {
		System.Console.SetOut(console);
	}

	protected string Log { get { return output.ToString(); } }

	protected static void Build(string scene) {
		Assert.True(Scenes.Build(scene));
	}

	protected static GameObject Find(string name) {
		return PlayerLoop.objects.Find(go => go.name == name);
	}

	protected static T Script<T>(string name) where T : Component {
		return Find(name).GetComponent<T>();
	}

	/// <summary>Runs frames until the line is printed the given number of times, or 1000 s have run; returns the time.</summary>
	protected float WaitFor(string line, int times = 1) {
		while (Count(line) < times && Time.time < 1000f) {
			PlayerLoop.Frame(0.02f);
		}
		return Time.time;
	}

	/// <summary>R resets the head's orientation and Escape quits, on the ride and in the fall alike.</summary>
	protected void HoldRAndEscape() {
		Input.held.Add(KeyCode.R);
		Input.held.Add(KeyCode.Escape);
		Scenes.Wait(1f);
		Assert.Contains("Head orientation reset", Log);
		Assert.True(PlayerLoop.quitting);
	}

	protected int Count(string line) {
		return Log.Split(line).Length - 1;
	}
}
