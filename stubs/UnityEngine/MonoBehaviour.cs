// Stand-in for Unity (UnityEngine.MonoBehaviour): messages found by name, private ones included,
// Invoke, InvokeRepeating and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class MonoBehaviour : Component {

		static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		internal bool m_awoken;
		internal bool m_started;

		public void Invoke(string methodName, float time) {
			Engine.s_invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.s_invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			var coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Step()) {
				Engine.s_coroutines.Add(coroutine);
			}
			return coroutine;
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		// Calls the named method of this script, if it has one; returns whether it had.
		internal bool Send(string methodName, params object[] args) {
			string key = GetType().FullName + "." + methodName + "/" + args.Length;
			MethodInfo method;
			if (!s_methods.TryGetValue(key, out method)) {
				for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType) {
					foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (candidate.Name == methodName && candidate.GetParameters().Length == args.Length) {
							method = candidate;
						}
					}
				}
				s_methods[key] = method;
			}
			if (method == null) {
				return false;
			}
			try {
				method.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}

	public class Coroutine {

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
		internal int resumeFrame;
		internal bool realtime;

		// Runs to the next yield; returns false once the routine has ended.
		internal bool Step() {
			if (!routine.MoveNext()) {
				return false;
			}
			var wait = routine.Current as WaitForSeconds;
			var realtimeWait = routine.Current as WaitForSecondsRealtime;
			realtime = realtimeWait != null;
			resumeTime = realtime ? Time.realtimeSinceStartup + realtimeWait.m_seconds : Time.time + (wait == null ? 0f : wait.m_seconds);
			resumeFrame = Engine.s_frame + 1;
			return true;
		}

		internal bool Due() {
			return Engine.s_frame >= resumeFrame && (realtime ? Time.realtimeSinceStartup : Time.time) >= resumeTime - 0.00001f;
		}
	}

	public class WaitForSeconds {

		internal float m_seconds;

		public WaitForSeconds(float seconds) {
			m_seconds = seconds;
		}
	}

	// Waits in unscaled time, as Time.realtimeSinceStartup counts it.
	public class WaitForSecondsRealtime {

		internal float m_seconds;

		public WaitForSecondsRealtime(float seconds) {
			m_seconds = seconds;
		}
	}
}
