// Stand-in for Unity (UnityEngine.GameObject): components, tags, activation and lookup by name.
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {

		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;

		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.s_objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf {
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy {
			get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Awake runs for what this makes active for the first time; coroutines stop on what it
		// deactivates.
		public void SetActive(bool value) {
			if (m_activeSelf == value) {
				return;
			}
			m_activeSelf = value;
			if (value) {
				Engine.Awaken(this);
			} else {
				Engine.StopInactiveCoroutines();
			}
		}

		internal void Attach(Component component) {
			component.m_owner = this;
			m_components.Add(component);
			if (!(component is Transform)) {
				Engine.s_components.Add(component);
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T();
			Attach(component);
			Engine.Awaken(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in m_components) {
				if (component is T) {
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) {
				return default(T);
			}
			T found = GetComponent<T>();
			if (found != null) {
				return found;
			}
			foreach (Transform child in transform.m_children) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public void SendMessage(string methodName) {
			foreach (Component component in m_components.ToArray()) {
				var behaviour = component as MonoBehaviour;
				if (behaviour != null) {
					behaviour.Send(methodName);
				}
			}
		}

		public static GameObject Find(string name) {
			foreach (GameObject gameObject in Engine.s_objects) {
				if (gameObject.name == name && !gameObject.m_destroyed && gameObject.activeInHierarchy) {
					return gameObject;
				}
			}
			return null;
		}
	}
}
