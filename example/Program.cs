using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game as the editor's play mode would, or as the built game with a second argument
/// build, on one scene, and runs it from commands read one a line from standard input until quit,
/// the end of input or Application.Quit.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Application.isEditor = !(args.Length > 1 && args[1] == "build");
		if (!Scene(args.Length > 0 ? args[0] : "holodeck")) {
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

	/// <summary>Carries out one command; false when it is not one it knows.</summary>
	static bool Run(string[] words) {
		float x = 0f, y = 0f, z = 0f;
		switch (words[0] + " " + words.Length) {
			case "scene 2":
				Scene(words[1]);
				return true;
			case "wait 2":
				if (!Number(words[1], out x)) {
					return false;
				}
				Scenes.Wait(x);
				return true;
			case "hold 2":
			case "release 2":
				KeyCode key;
				if (!System.Enum.TryParse(words[1], out key)) {
					System.Console.WriteLine("no key " + words[1] + "; the keys: " + string.Join(" ", System.Enum.GetNames(typeof(KeyCode))));
				} else if (words[0] == "hold") {
					Input.held.Add(key);
				} else {
					Input.held.Remove(key);
				}
				return true;
			case "axis 3":
				if (!Number(words[2], out x)) {
					return false;
				}
				Input.axes[words[1]] = x;
				return true;
			case "touch 3":
				GameObject a = Named(words[1]), b = Named(words[2]);
				if (a != null && b != null) {
					Scenes.Touch(a, b);
				}
				return true;
			case "show 2":
			case "move 5":
			case "turn 5":
				if (words.Length == 5 && !(Number(words[2], out x) && Number(words[3], out y) && Number(words[4], out z))) {
					return false;
				}
				GameObject go = Named(words[1]);
				if (go == null) {
					return true;
				}
				if (words[0] == "move") {
					go.transform.position = new Vector3(x, y, z);
				} else if (words[0] == "turn") {
					go.transform.eulerAngles = new Vector3(x, y, z);
				} else {
					System.Console.WriteLine(go.name + " at " + go.transform.position + ", turned " + go.transform.eulerAngles + (go.activeSelf ? ", active" : ", inactive") + Shown(go));
				}
				return true;
		}
		return false;
	}

	static bool Scene(string name) {
		if (!Scenes.Build(name)) {
			System.Console.WriteLine("no scene " + name + "; the scenes: " + string.Join(" ", Scenes.names));
			return false;
		}
		return true;
	}

	/// <summary>
	/// What show adds, where the object has them: its sound, its GUI texture, its renderer's first
	/// material, its animator's head look.
	/// </summary>
	static string Shown(GameObject go) {
		string shown = "";
		if (go.audio != null) {
			shown += string.Format(", volume {0:0.00}, pitch {1:0.00}", go.audio.volume, go.audio.pitch);
		}
		if (go.guiTexture != null) {
			shown += string.Format(", alpha {0:0.00}", go.guiTexture.color.a);
		}
		if (go.renderer != null) {
			shown += ", material " + go.renderer.materials[0].name;
		}
		Animator animator = go.GetComponent<Animator>();
		if (animator != null) {
			shown += string.Format(", looks at {0} with weight {1:0.00}", animator.lookAtPosition, animator.lookAtWeight);
		}
		return shown;
	}

	static bool Number(string word, out float value) {
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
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
