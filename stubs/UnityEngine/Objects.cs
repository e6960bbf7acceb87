// Stand-in for the Unity engine (the host, not rebuilt): objects, components, scripts and the
// stand-in's own frame loop. Only the members that the game's scripts call, plus what the example
// needs to drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(Component component) {
			component.gameObject.components.Remove(component);
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }

		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		// Messages are not sent to inactive objects.
		public void SendMessage(string methodName) {
			if (activeInHierarchy)
				foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) script.Call(methodName);
		}

		public static GameObject Find(string name) { return all.Find(g => g.activeInHierarchy && g.name == name); }

		public static GameObject FindWithTag(string tag) { return all.Find(g => g.activeInHierarchy && g.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	// Positions are world positions; the parent serves activity and look-up by name.
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		// A direct child by name, active or not.
		public Transform Find(string name) { return GameObject.all.Find(g => g.transform.parent == this && g.name == name)?.transform; }

		public Transform FindChild(string name) { return Find(name); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		// Called by name at any access level, as Unity does; an exception is written out and the
		// frame goes on.
		internal void Call(string method) {
			MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try { info?.Invoke(this, null); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}
	}

	// The stand-in's own frame loop (not Unity API), driven by the example.
	public static class FrameLoop {
		public static void Step(float seconds) {
			Time.deltaTime = seconds;
			List<MonoBehaviour> scripts = Active();
			foreach (MonoBehaviour s in scripts) if (!s.awoken) { s.awoken = true; s.Call("Awake"); }
			foreach (MonoBehaviour s in scripts) if (!s.started) { s.started = true; s.Call("Start"); }
			foreach (MonoBehaviour s in scripts) if (s.gameObject.activeInHierarchy) s.Call("Update");
			foreach (MonoBehaviour s in scripts) if (s.gameObject.activeInHierarchy) s.Call("LateUpdate");
			Input.Clear();
		}

		public static void Quit() {
			foreach (MonoBehaviour s in Active()) s.Call("OnApplicationQuit");
		}

		// Empties the scene, for a new one.
		public static void Reset() {
			GameObject.all.Clear();
			Input.Clear();
		}

		static List<MonoBehaviour> Active() {
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}
