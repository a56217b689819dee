// Plain stand-in for the Unity engine (UnityEngine), not the engine: objects, components and the
// scene they live in, with only the members that src/ and example/ call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name = "";

		// Takes the object out of its scene.
		public static void Destroy(Object obj) {
			GameObject.scene.Remove((GameObject)obj);
		}

		// Keeps the object when another scene loads.
		public static void DontDestroyOnLoad(Object target) {
			GameObject.kept.Add((GameObject)target);
		}

		// A new object in the scene at the given place, with the original's scale but none of its
		// components; a Transform given gives the copy's Transform back.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			return original is GameObject ? copy : copy.transform;
		}
	}

	public class GameObject : Object {
		// The objects of the loaded scene, and those of them that stay when another loads.
		public static List<GameObject> scene = new List<GameObject>();
		public static HashSet<GameObject> kept = new HashSet<GameObject>();

		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the method of that name, private ones too, on each component that has it, as the
		// engine calls Start, Update and OnTriggerEnter.
		public void SendMessage(string methodName, object value = null) {
			foreach (Component component in components.ToList()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		// The component of that kind on the same object.
		public GUIText guiText => gameObject.GetComponent<GUIText>();
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class MonoBehaviour : Component {
	}

	public class Collider : Component {
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Adds the given angles to the rotation.
		public void Rotate(Vector3 eulerAngles) {
			localRotation = Quaternion.Euler(localRotation.eulerAngles + eulerAngles);
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) {
			localPosition = localPosition + localRotation * translation;
		}
	}
}
