// A stand-in for the Unity engine, not the engine: its objects, components and transforms, with
// only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>Each call schedules its own destroy, carried out at the end of the frame it falls due in.</summary>
		public static void Destroy(Object obj, float t = 0f) {
			PlayerLoop.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
		}

		/// <summary>A copy of the object with its own copies of its components, placed in the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components) {
				if (!(component is Transform)) {
					copy.components.Add(component.Clone(copy));
				}
			}
			Debug.Log(copy.name + " appears at " + position);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		internal virtual Component Clone(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			Debug.Log(message);
		}

		internal override Component Clone(GameObject owner) {
			MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
			copy.started = false;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag { get; set; }
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>A new object is active, untagged, and part of the running scene.</summary>
		public GameObject(string name) {
			this.name = name;
			tag = "Untagged";
			activeSelf = true;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component {
			T component = (T)Activator.CreateInstance(typeof(T));
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public void SetActive(bool value) {
			if (value != activeSelf) {
				activeSelf = value;
				Debug.Log(name + (value ? " set active" : " set inactive"));
			}
		}

		/// <summary>Calls the named method, private ones too, on every script of the object.</summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component component in components.ToArray()) {
				MethodInfo method = PlayerLoop.Method(component.GetType(), methodName);
				if (component is MonoBehaviour && method != null) {
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return PlayerLoop.objects.Find(go => go.activeSelf && go.tag == tag);
		}
	}

	/// <summary>No parenting: the local values are the world values.</summary>
	public class Transform : Component {
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform() {
			rotation = Quaternion.identity;
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}

		public void LookAt(Vector3 worldPosition) {
			rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}
	}
}
