// Stand-in for Unity (UnityEngine.Transform): position, scale and z rotation in a hierarchy. A
// child's world position follows its parent's position, z rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {

		Vector3 m_localPosition;
		Vector3 m_localScale = new Vector3(1, 1, 1);
		float m_angle;
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition {
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Vector3 localScale {
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 position {
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		internal float angle {
			get { return m_angle + (m_parent == null ? 0f : m_parent.angle); }
		}

		internal Vector3 lossyScale {
			get {
				Vector3 scale = m_parent == null ? new Vector3(1, 1, 1) : m_parent.lossyScale;
				return new Vector3(scale.x * m_localScale.x, scale.y * m_localScale.y, scale.z * m_localScale.z);
			}
		}

		public Transform parent {
			get { return m_parent; }
			set { SetParent(value); }
		}

		public int childCount {
			get { return m_children.Count; }
		}

		public Transform GetChild(int index) {
			return m_children[index];
		}

		// Keeps the world position, as Unity does.
		public void SetParent(Transform parent) {
			Vector3 world = position;
			if (m_parent != null) {
				m_parent.m_children.Remove(this);
			}
			m_parent = parent;
			if (parent != null) {
				parent.m_children.Add(this);
			}
			position = world;
		}

		internal void CopyLocal(Transform source, Transform parent) {
			m_localPosition = source.m_localPosition;
			m_localScale = source.m_localScale;
			m_angle = source.m_angle;
			m_parent = parent;
			if (parent != null) {
				parent.m_children.Add(this);
			}
		}

		public void Rotate(Vector3 eulers) {
			m_angle += eulers.z;
		}

		Vector3 TransformPoint(Vector3 local) {
			Vector3 scale = lossyScale;
			float radians = angle * (float)Math.PI / 180f;
			float x = local.x * scale.x, y = local.y * scale.y;
			Vector3 origin = position;
			return new Vector3(origin.x + x * (float)Math.Cos(radians) - y * (float)Math.Sin(radians),
				origin.y + x * (float)Math.Sin(radians) + y * (float)Math.Cos(radians), origin.z + local.z * scale.z);
		}

		Vector3 InverseTransformPoint(Vector3 world) {
			Vector3 scale = lossyScale;
			float radians = -angle * (float)Math.PI / 180f;
			Vector3 d = world - position;
			float x = d.x * (float)Math.Cos(radians) - d.y * (float)Math.Sin(radians);
			float y = d.x * (float)Math.Sin(radians) + d.y * (float)Math.Cos(radians);
			return new Vector3(x / scale.x, y / scale.y, d.z / scale.z);
		}
	}
}
