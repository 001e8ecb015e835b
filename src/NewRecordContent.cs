/*
 * Shows the new-record celebration: each Show activates the panel, plays the current character's
 * presentation through ShowPlayer and spawns a temporary particle effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewRecordContent : MonoBehaviour {


	public ShowPlayer showPlayer;


	public Transform particle;

	/**
	 *游戏对象
	 */
	GameObject m_gameObject;

	// Use this for initialization开始
	void Start () {	
	}

	/**
	 * 重置
	 */
	void Reset () {
		// Uses GameManager's CharacterId at the time of each Show, so the current character is
		// displayed.
		showPlayer.StartShow(GameManager.Instance.CharacterId);
	}
	
	// Update is called once per frame
	void Update () {

	}

	//隐藏
	public void Hide() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(false);
	}
	
	//显示
	public void Show() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(true);
		Reset();

		Vector3 pos = transform.position;
		pos.y += 0.3f;
		// A new clone is made 0.3 units above the panel and parented to it on every Show. Each one
		// destroys itself after 4 seconds, so repeated Shows can overlap briefly.
		Transform particleClone = Instantiate(particle, pos, Quaternion.identity) as Transform;
		particleClone.parent = transform;
		
		Destroy(particleClone.gameObject, 4f);
	}
}
