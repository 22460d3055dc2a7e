using UnityEngine;

/// <summary>
/// Starts the game as the editor's play mode would, on one scene, and runs it from commands read
/// one a line from standard input until quit, the end of input or Application.Quit.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Application.isEditor = true;
		string scene = args.Length > 0 ? args[0] : "holodeck";
		if (!Scenes.Build(scene)) {
			System.Console.WriteLine("no scene " + scene + "; the scenes: " + string.Join(" ", Scenes.names));
			return;
		}
		string line;
		while (!PlayerLoop.quitting && (line = System.Console.ReadLine()) != null && line.Trim() != "quit") {
			string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && !Run(words)) {
				System.Console.WriteLine("unknown command: " + line.Trim());
			}
		}
		// The engine saves the preferences on quitting.
		PlayerPrefs.Save();
	}

	static bool Run(string[] words) {
		KeyCode key;
		float[] values = new float[3];
		bool numbers = words.Length >= 3;
		for (int i = 2; i < words.Length && i < 5; i++) {
			numbers &= float.TryParse(words[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out values[i - 2]);
		}
		float seconds;
		switch (words[0] + " " + words.Length) {
			case "scene 2":
				if (!Scenes.Build(words[1])) {
					System.Console.WriteLine("no scene " + words[1] + "; the scenes: " + string.Join(" ", Scenes.names));
				}
				return true;
			case "wait 2":
				if (!float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) {
					return false;
				}
				Scenes.Wait(seconds);
				return true;
			case "hold 2":
			case "release 2":
				if (!System.Enum.TryParse(words[1], out key)) {
					System.Console.WriteLine("no key " + words[1] + "; the keys: " + string.Join(" ", System.Enum.GetNames(typeof(KeyCode))));
				} else if (words[0] == "hold") {
					Input.held.Add(key);
				} else {
					Input.held.Remove(key);
				}
				return true;
			case "axis 3":
				if (!numbers) {
					return false;
				}
				Input.axes[words[1]] = values[0];
				return true;
			case "touch 3":
				GameObject a = Named(words[1]), b = Named(words[2]);
				if (a != null && b != null) {
					Scenes.Touch(a, b);
				}
				return true;
			case "move 5":
			case "turn 5":
			case "show 2":
				if (words.Length == 5 && !numbers) {
					return false;
				}
				GameObject go = Named(words[1]);
				if (go == null) {
					return true;
				}
				Vector3 place = new Vector3(values[0], values[1], values[2]);
				if (words[0] == "move") {
					go.transform.position = place;
				} else if (words[0] == "turn") {
					go.transform.eulerAngles = place;
				} else {
					System.Console.WriteLine(go.name + " at " + go.transform.position + ", turned " + go.transform.eulerAngles + (go.activeSelf ? ", active" : ", inactive"));
				}
				return true;
		}
		return false;
	}

	/// <summary>An object of the running scene, active or not; a line says so when there is none.</summary>
	static GameObject Named(string name) {
		GameObject go = PlayerLoop.objects.Find(o => o.name == name);
		if (go == null) {
			System.Console.WriteLine("no object " + name + " in the scene");
		}
		return go;
	}
}
