// Stand-in for Unity's 2D physics (UnityEngine): plain bodies with mass 1 and gravity, colliders
// overlapping by their world bounds, solid colliders without a body that bodies rest on, and the
// trigger messages OnTriggerEnter2D and OnTriggerStay2D.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody2D : Component {

		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;
		Vector2 m_force;

		// A force over the next fixed step.
		public void AddForce(Vector2 force) {
			m_force = m_force + force;
		}

		internal void Integrate(float dt) {
			velocity = velocity + (m_force + new Vector2(0, Physics2D.Gravity * gravityScale)) * dt;
			m_force = Vector2.zero;
			transform.position = transform.position + (Vector3)(velocity * dt);
			transform.Rotate(new Vector3(0, 0, angularVelocity * dt));
		}
	}

	public abstract class Collider2D : Component {

		public bool isTrigger;

		internal abstract Vector2 Extents { get; }

		internal Vector2 Min {
			get { return (Vector2)transform.position - Extents; }
		}

		internal Vector2 Max {
			get { return (Vector2)transform.position + Extents; }
		}

		internal bool Overlaps(Collider2D other) {
			return Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y;
		}
	}

	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Extents {
			get {
				Vector3 scale = transform.lossyScale;
				return new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
			}
		}
	}

	public class CircleCollider2D : Collider2D {

		public float radius = 0.5f;

		internal override Vector2 Extents {
			get {
				Vector3 scale = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
				return new Vector2(r, r);
			}
		}
	}

	public static class Physics2D {

		public const float Gravity = -9.81f;

		static HashSet<Tuple<Collider2D, Collider2D>> s_touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Reset() {
			s_touching.Clear();
		}

		internal static void Step(float dt) {
			var colliders = new List<Collider2D>();
			var bodies = new List<Rigidbody2D>();
			foreach (Component component in Engine.s_components) {
				if (!component.m_destroyed && component.gameObject.activeInHierarchy) {
					if (component is Collider2D) {
						colliders.Add((Collider2D)component);
					} else if (component is Rigidbody2D) {
						bodies.Add((Rigidbody2D)component);
					}
				}
			}
			foreach (Rigidbody2D body in bodies) {
				var bottoms = new Dictionary<Collider2D, float>();
				foreach (Collider2D collider in colliders) {
					if (collider.gameObject == body.gameObject && !collider.isTrigger) {
						bottoms[collider] = collider.Min.y;
					}
				}
				body.Integrate(dt);
				foreach (KeyValuePair<Collider2D, float> solid in bottoms) {
					foreach (Collider2D ground in colliders) {
						Land(body, solid.Key, solid.Value, ground);
					}
				}
			}
			var touching = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					bool hasBody = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
					if ((a.isTrigger || b.isTrigger) && hasBody && a.gameObject != b.gameObject && a.Overlaps(b)) {
						var pair = Tuple.Create(a, b);
						touching.Add(pair);
						string message = s_touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
						SendTrigger(a, b, message);
						SendTrigger(b, a, message);
					}
				}
			}
			s_touching = touching;
		}

		// A solid collider of a body that comes down onto a solid collider with no body rests on
		// its top, however fast it falls.
		static void Land(Rigidbody2D body, Collider2D solid, float bottomBefore, Collider2D ground) {
			if (ground.isTrigger || ground.GetComponent<Rigidbody2D>() != null || body.velocity.y > 0) {
				return;
			}
			float top = ground.Max.y;
			bool across = solid.Min.x < ground.Max.x && ground.Min.x < solid.Max.x;
			if (across && bottomBefore >= top - 0.001f && solid.Min.y < top) {
				body.transform.position = body.transform.position + new Vector3(0, top - solid.Min.y, 0);
				body.velocity = new Vector2(body.velocity.x, 0);
			}
		}

		static void SendTrigger(Collider2D receiver, Collider2D other, string message) {
			if (receiver.m_destroyed || !receiver.gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component component in receiver.gameObject.m_components.ToArray()) {
				var behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.m_destroyed) {
					behaviour.Send(message, other);
				}
			}
		}
	}
}
