using UnityEngine;

public class SceneryListSelectContent : MonoBehaviour
{
	GameObject m_gameObject;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Only toggles the active state of its own GameObject, cached on first use.
	/// </summary>
	public void Hide ()
	{
		if (!m_gameObject) {
			m_gameObject = gameObject;
		}
		m_gameObject.SetActive (false);
	}

	public void Show ()
	{
		if (!m_gameObject) {
			m_gameObject = gameObject;
		}
		m_gameObject.SetActive (true);
	}
}
