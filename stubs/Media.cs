// A stand-in for the Unity engine, not the engine: sound, animation, GUI textures, renderers and
// colliders. Nothing is drawn or heard: each sound played, each animator bool that changes and each
// animation started or stopped is printed as one line.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float volumeKept = 1f;
		public float pitch = 1f;

		/// <summary>Kept within 0 to 1, as the engine keeps it.</summary>
		public float volume { get { return volumeKept; } set { volumeKept = System.Math.Clamp(value, 0f, 1f); } }

		public void Play() {
			Debug.Log(name + " plays " + (clip == null ? "no clip" : clip.name));
		}

		public void PlayOneShot(AudioClip clip) {
			Debug.Log(name + " plays " + clip.name);
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string paramName, bool value) {
			if (GetBool(paramName) != value) {
				Debug.Log(name + " " + paramName + " " + (value ? "true" : "false"));
			}
			parameters[paramName] = value;
		}

		public bool GetBool(string paramName) {
			object value;
			return parameters.TryGetValue(paramName, out value) && (bool)value;
		}

		public void SetFloat(string paramName, float value) {
			parameters[paramName] = value;
		}

		public float GetFloat(string paramName) {
			object value;
			return parameters.TryGetValue(paramName, out value) ? (float)value : 0f;
		}

		/// <summary>Where the head looks, and how far it turns there (0 to 1); the host can read them.</summary>
		public Vector3 lookAtPosition { get; private set; }
		public float lookAtWeight { get; private set; }
		internal bool inIKPass;

		/// <summary>
		/// Taken only in the IK pass, from OnAnimatorIK, the weight kept within 0 to 1; elsewhere
		/// ignored, as the engine does.
		/// </summary>
		public void SetLookAtPosition(Vector3 lookAtPosition) {
			if (inIKPass) {
				this.lookAtPosition = lookAtPosition;
			}
		}

		public void SetLookAtWeight(float weight) {
			if (inIKPass) {
				lookAtWeight = System.Math.Clamp(weight, 0f, 1f);
			}
		}

		internal override Component Clone(GameObject owner) {
			Animator copy = (Animator)base.Clone(owner);
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
	}

	public class AnimationState {
		public float speed = 1f;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clipName] {
			get {
				if (!states.ContainsKey(clipName)) {
					states[clipName] = new AnimationState();
				}
				return states[clipName];
			}
		}

		public bool Play() {
			Debug.Log(name + " animation plays");
			return true;
		}

		public void Stop() {
			Debug.Log(name + " animation stops");
		}
	}

	/// <summary>A full-screen texture; its neutral color, 0.5 gray at 0.5 alpha, shows the texture as it is.</summary>
	public class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Material : Object {
	}

	public class Renderer : Component {
		public Material[] materials = { new Material { name = "default" } };
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject { get; private set; }

		public Collision(GameObject other) {
			gameObject = other;
		}
	}
}
