using UnityEngine;

/// <summary>
/// Destroys its GameObject lifeTime seconds after Start. It counts scaled time, so a zero timeScale
/// halts the countdown.
/// </summary>
public class AutoDetroy : MonoBehaviour
{
	public float lifeTime = 3f;
	float m_lifeTime = 0f;

	// Use this for initialization
	void Start ()
	{
		m_lifeTime = lifeTime;
	}

	// Update is called once per frame
	void Update ()
	{
		m_lifeTime -= Time.deltaTime;
		if (m_lifeTime <= 0) {
			Object.Destroy (gameObject);
		}
	}
}
