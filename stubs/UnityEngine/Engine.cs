// Stand-in for Unity's player loop: the host builds the scene, calls Load once, then Frame for
// each frame of 0.02 s. Awake, Start, FixedUpdate with the physics step, Update, invokes,
// coroutines, LateUpdate and the destroys at the end of the frame run as in Unity.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine {

	public static class Engine {

		public const float FrameTime = 0.02f;

		internal class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
			internal float repeat;
		}

		class PendingDestroy {
			internal Object target;
			internal float due;
		}

		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Component> s_components = new List<Component>();
		internal static List<Invocation> s_invokes = new List<Invocation>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<PendingDestroy> s_destroys = new List<PendingDestroy>();
		internal static int s_frame;
		static bool s_loaded;
		static float s_fixedTime;

		// Awake for every component whose object is active in the hierarchy, in creation order.
		public static void Load() {
			s_loaded = true;
			foreach (Component component in s_components.ToArray()) {
				Awaken(component);
			}
		}

		public static void Frame() {
			Input.BeginFrame();
			s_frame++;
			Send("Start");
			s_fixedTime += FrameTime * Time.timeScale;
			while (s_fixedTime >= FrameTime - 0.00001f) {
				s_fixedTime -= FrameTime;
				Time.s_inFixedStep = true;
				Send("FixedUpdate");
				Physics2D.Step(FrameTime);
				Time.s_inFixedStep = false;
			}
			Time.s_deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.s_deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			Send("Update");
			RunInvokes();
			RunCoroutines();
			Send("LateUpdate");
			RunDestroys();
		}

		// The app pauses and quits: OnApplicationPause(true), then PlayerPrefs are saved.
		public static void Quit() {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				behaviour.Send("OnApplicationPause", true);
			}
			PlayerPrefs.Save();
		}

		// Forgets the scene and every static of this stand-in, so that another scene can load.
		public static void Reset() {
			s_objects.Clear();
			s_components.Clear();
			s_invokes.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
			s_frame = 0;
			s_loaded = false;
			s_fixedTime = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Physics2D.Reset();
			EventSystem.current = null;
		}

		static List<MonoBehaviour> Behaviours() {
			var list = new List<MonoBehaviour>();
			foreach (Component component in s_components) {
				var behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.m_awoken && !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy) {
					list.Add(behaviour);
				}
			}
			return list;
		}

		// Sends a frame message; Start runs once before a script's first message.
		static void Send(string message) {
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.m_destroyed || !behaviour.gameObject.activeInHierarchy) {
					continue;
				}
				if (!behaviour.m_started) {
					behaviour.m_started = true;
					behaviour.Send("Start");
				}
				if (message != "Start" && !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy) {
					behaviour.Send(message);
				}
			}
		}

		internal static void Awaken(Component component) {
			var behaviour = component as MonoBehaviour;
			if (s_loaded && behaviour != null && !behaviour.m_awoken && !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy) {
				behaviour.m_awoken = true;
				behaviour.Send("Awake");
			}
		}

		internal static void Awaken(GameObject gameObject) {
			if (!gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component component in gameObject.m_components.ToArray()) {
				Awaken(component);
			}
			foreach (Transform child in gameObject.transform.m_children.ToArray()) {
				Awaken(child.gameObject);
			}
		}

		internal static void StopInactiveCoroutines() {
			s_coroutines.RemoveAll(c => c.owner.m_destroyed || !c.owner.gameObject.activeInHierarchy);
		}

		// Invokes count scaled time and fire whether or not their object is active.
		static void RunInvokes() {
			foreach (Invocation invocation in s_invokes.ToArray()) {
				if (invocation.owner.m_destroyed) {
					s_invokes.Remove(invocation);
				} else if (Time.time >= invocation.due - 0.00001f) {
					if (invocation.repeat > 0) {
						invocation.due += invocation.repeat;
					} else {
						s_invokes.Remove(invocation);
					}
					invocation.owner.Send(invocation.method);
				}
			}
		}

		static void RunCoroutines() {
			StopInactiveCoroutines();
			foreach (Coroutine coroutine in s_coroutines.ToArray()) {
				if (coroutine.Due() && s_coroutines.Contains(coroutine)) {
					if (!coroutine.Step()) {
						s_coroutines.Remove(coroutine);
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object target, float delay) {
			if (target != null) {
				s_destroys.Add(new PendingDestroy { target = target, due = Time.time + delay });
			}
		}

		static void RunDestroys() {
			foreach (PendingDestroy pending in s_destroys.ToArray()) {
				if (Time.time >= pending.due - 0.00001f) {
					s_destroys.Remove(pending);
					DestroyNow(pending.target);
				}
			}
		}

		static void DestroyNow(Object target) {
			var gameObject = target as GameObject;
			var component = target as Component;
			if (gameObject != null) {
				gameObject.transform.SetParent(null);
				Remove(gameObject);
			} else if (component != null && !(component is Transform)) {
				component.m_destroyed = true;
				component.gameObject.m_components.Remove(component);
				s_components.Remove(component);
			}
		}

		static void Remove(GameObject gameObject) {
			gameObject.m_destroyed = true;
			s_objects.Remove(gameObject);
			foreach (Component component in gameObject.m_components) {
				component.m_destroyed = true;
				s_components.Remove(component);
			}
			foreach (Transform child in gameObject.transform.m_children) {
				Remove(child.gameObject);
			}
		}
	}
}
