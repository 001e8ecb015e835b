// Stand-in for Unity (UnityEngine.Object): names, destruction at the end of the frame, and
// Instantiate, which copies a whole hierarchy with its components and their field values.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		string m_name;
		internal bool m_destroyed;

		public virtual string name {
			get { return m_name; }
			set { m_name = value; }
		}

		public static implicit operator bool(Object obj) {
			return obj != null && !obj.m_destroyed;
		}

		public static void Destroy(Object obj, float t = 0f) {
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) {
			Engine.ScheduleDestroy(obj, 0f);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			Engine.Awaken(copy);
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name);
			copy.m_activeSelf = source.m_activeSelf;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.CopyLocal(source.transform, parent);
			foreach (Component component in source.m_components) {
				if (component is Transform || component.m_destroyed) {
					continue;
				}
				var clone = (Component)Activator.CreateInstance(component.GetType());
				copy.Attach(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.m_children) {
				if (!child.m_destroyed) {
					Clone(child.gameObject, copy.transform, map);
				}
			}
			return copy;
		}

		// Engine types copy all their state; the game's scripts copy their public fields, as Unity
		// copies serialized fields.
		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map) {
			for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType) {
				bool isEngineType = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (isEngineType || field.IsPublic) {
						field.SetValue(copy, Remap(field.GetValue(source), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object copy;
			if (value is Object && map.TryGetValue((Object)value, out copy)) {
				return copy;
			}
			var array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				var remapped = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) {
					remapped.SetValue(Remap(array.GetValue(i), map), i);
				}
				return remapped;
			}
			return value;
		}
	}
}
