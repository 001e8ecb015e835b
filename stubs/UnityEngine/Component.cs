// Stand-in for Unity (UnityEngine.Component): a part of a GameObject.
namespace UnityEngine {

	public class Component : Object {

		internal GameObject m_owner;

		public GameObject gameObject {
			get { return m_owner; }
		}

		public Transform transform {
			get { return m_owner.transform; }
		}

		public override string name {
			get { return m_owner.name; }
			set { m_owner.name = value; }
		}

		public string tag {
			get { return m_owner.tag; }
		}

		public T GetComponent<T>() {
			return m_owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return m_owner.GetComponentInChildren<T>();
		}

		public bool CompareTag(string tag) {
			return m_owner.CompareTag(tag);
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HideInInspector : System.Attribute {
	}
}
