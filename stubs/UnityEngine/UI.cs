// Stand-in for Unity's UI (UnityEngine.UI): texts, images, buttons and toggles that hold what the
// scripts set; a click comes through the EventSystem.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class RectTransform : Component {

		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.Events {

	public class UnityEvent {

		List<Action> m_listeners = new List<Action>();

		public void AddListener(Action call) {
			m_listeners.Add(call);
		}

		public void Invoke() {
			foreach (Action listener in m_listeners.ToArray()) {
				listener();
			}
		}
	}

	public class UnityEvent<T0> {

		List<Action<T0>> m_listeners = new List<Action<T0>>();

		public void AddListener(Action<T0> call) {
			m_listeners.Add(call);
		}

		public void Invoke(T0 arg0) {
			foreach (Action<T0> listener in m_listeners.ToArray()) {
				listener(arg0);
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {

		public Color color = Color.white;

		public RectTransform rectTransform {
			get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); }
		}
	}

	public class Text : Graphic {

		public string text = "";
	}

	public class Image : Graphic {

		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour {

		public bool interactable = true;

		// The pointer was pressed and released over this control.
		internal virtual void Press() {
		}
	}

	public class Button : Selectable {

		public Events.UnityEvent onClick = new Events.UnityEvent();

		internal override void Press() {
			onClick.Invoke();
		}
	}

	public class Toggle : Selectable {

		bool m_isOn;

		public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

		// A new value calls the listeners.
		public bool isOn {
			get { return m_isOn; }
			set {
				if (m_isOn != value) {
					m_isOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		internal override void Press() {
			isOn = !isOn;
		}
	}
}

namespace UnityEngine.EventSystems {

	public class EventSystem : MonoBehaviour {

		public static EventSystem current;

		UI.Selectable m_pressed;

		void Awake() {
			current = this;
		}

		// True while the pointer presses a UI control.
		public bool IsPointerOverGameObject() {
			return m_pressed != null;
		}

		// The host presses the pointer over a control; the click comes when the button is released.
		public void Press(UI.Selectable control) {
			m_pressed = control;
		}

		void Update() {
			if (m_pressed != null && Input.GetMouseButtonUp(0)) {
				if (m_pressed.interactable && m_pressed.gameObject.activeInHierarchy) {
					m_pressed.Press();
				}
			} else if (!Input.GetMouseButton(0)) {
				m_pressed = null;
			}
		}
	}
}
