// Replacement for the iTween tweening asset: MoveTo, ScaleTo and ShakePosition run frame by frame
// on their object, in scaled time, and end exactly at their target.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each MoveTo, ScaleTo or ShakePosition call adds a new component to the target that keeps the
/// argument table and counts scaled time in Update. Once the delay has passed, Begin reads the
/// start values, and Apply then sets the object from the share of time gone. At the end the
/// component destroys itself and sends the oncomplete message.
/// </summary>
public class iTween : MonoBehaviour {

	public enum EaseType {
		linear,
		easeOutBounce,
		easeInOutBack
	}

	enum Kind {
		Move,
		Scale,
		Shake
	}

	Kind m_kind;
	Hashtable m_args;
	Vector3[] m_path;
	Vector3 m_start;
	float m_time;
	float m_delay;
	float m_elapsed;
	bool m_running;
	EaseType m_easeType;

	// Keys match whatever their case.
	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Takes "position", "y" or "path"; "time" or "speed"; "delay", "easetype" and "oncomplete".
	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.Move, 1f);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.Scale, 1f);
	}

	// Shakes by up to "x" and "y" and leaves the object where it began.
	public static void ShakePosition(GameObject target, Hashtable args) {
		Launch(target, args, Kind.Shake, 1f);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, float defaultTime) {
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_args = args;
		tween.m_time = args.Contains("time") ? Convert.ToSingle(args["time"]) : defaultTime;
		tween.m_delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		object ease = args["easetype"];
		// With no ease type given, the tween runs linear here, whereas iTween's default ease is
		// easeOutExpo; this enum also holds only three of iTween's ease types.
		tween.m_easeType = ease is EaseType ? (EaseType)ease : ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease) : EaseType.linear;
	}

	void Update() {
		m_elapsed += Time.deltaTime;
		if (m_elapsed < m_delay) {
			return;
		}
		if (!m_running) {
			m_running = true;
			Begin();
		}
		float t = m_time > 0 ? Math.Min((m_elapsed - m_delay) / m_time, 1f) : 1f;
		Apply(t);
		if (t >= 1f) {
			Destroy(this);
			if (m_args.Contains("oncomplete")) {
				GameObject target = m_args["oncompletetarget"] as GameObject ?? gameObject;
				target.SendMessage((string)m_args["oncomplete"]);
			}
		}
	}

	// The start values are read when the delay ends.
	void Begin() {
		m_start = m_kind == Kind.Scale ? transform.localScale : transform.position;
		if (m_kind != Kind.Move) {
			return;
		}
		if (m_args.Contains("path")) {
			m_path = (Vector3[])m_args["path"];
		} else {
			Vector3 end = m_start;
			if (m_args.Contains("position")) {
				end = (Vector3)m_args["position"];
			} else if (m_args.Contains("y")) {
				end.y = Convert.ToSingle(m_args["y"]);
			}
			m_path = new Vector3[] { m_start, end };
		}
		if (m_args.Contains("speed")) {
			m_time = PathLength() / Convert.ToSingle(m_args["speed"]);
		}
	}

	void Apply(float t) {
		if (m_kind == Kind.Move) {
			transform.position = t >= 1f ? m_path[m_path.Length - 1] : PointOnPath(Ease(t));
		} else if (m_kind == Kind.Scale) {
			Vector3 scale = m_start;
			float e = t >= 1f ? 1f : Ease(t);
			if (m_args.Contains("x")) {
				scale.x = m_start.x + (Convert.ToSingle(m_args["x"]) - m_start.x) * e;
			}
			if (m_args.Contains("y")) {
				scale.y = m_start.y + (Convert.ToSingle(m_args["y"]) - m_start.y) * e;
			}
			transform.localScale = scale;
		} else {
			float fade = 1f - t;
			float x = m_args.Contains("x") ? Convert.ToSingle(m_args["x"]) : 0f;
			float y = m_args.Contains("y") ? Convert.ToSingle(m_args["y"]) : 0f;
			transform.position = m_start + new Vector3(UnityEngine.Random.Range(-100, 101) / 100f * x * fade, UnityEngine.Random.Range(-100, 101) / 100f * y * fade, 0);
		}
	}

	float PathLength() {
		float length = 0;
		for (int i = 1; i < m_path.Length; i++) {
			length += Distance(m_path[i - 1], m_path[i]);
		}
		return length;
	}

	static float Distance(Vector3 a, Vector3 b) {
		Vector3 d = b - a;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}

	// The point at a share of the path's length, passing through each point in turn.
	Vector3 PointOnPath(float share) {
		// Moves along straight segments between the path points, whereas iTween follows a curve
		// through them.
		float left = share * PathLength();
		for (int i = 1; i < m_path.Length; i++) {
			float segment = Distance(m_path[i - 1], m_path[i]);
			if (left <= segment || i == m_path.Length - 1) {
				float s = segment > 0 ? left / segment : 1f;
				return m_path[i - 1] + (m_path[i] - m_path[i - 1]) * s;
			}
			left -= segment;
		}
		return m_path[0];
	}

	float Ease(float t) {
		switch (m_easeType) {
		case EaseType.easeOutBounce:
			if (t < 1 / 2.75f) {
				return 7.5625f * t * t;
			} else if (t < 2 / 2.75f) {
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			} else if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		case EaseType.easeInOutBack:
			float s = 1.70158f * 1.525f;
			t *= 2;
			if (t < 1) {
				return 0.5f * t * t * ((s + 1) * t - s);
			}
			t -= 2;
			return 0.5f * (t * t * ((s + 1) * t + s) + 2);
		default:
			return t;
		}
	}
}
