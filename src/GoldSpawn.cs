/*
 * Creates one coin at a time as a child of this object, one unit above it, and tweens it down with
 * a bouncing ease.
 */
using UnityEngine;

public class GoldSpawn : MonoBehaviour {
	
	public Transform gold;
	private Transform m_Transform;

	// Use this for initialization
	void Start () {
		m_Transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void CreateGold(){
		Transform goldTransform = Instantiate(gold,Vector2.zero,Quaternion.identity) as Transform;
		goldTransform.parent = m_Transform;
		Vector2 targetPos = Vector2.zero;
		targetPos.y += 1;
		goldTransform.localPosition = targetPos;
		iTween.MoveTo(goldTransform.gameObject,iTween.Hash("y", m_Transform.position.y, "speed", 1.5f, "easeType", iTween.EaseType.easeOutBounce));
		// This back-reference lets the coin's EndFly request the next coin.
		goldTransform.GetComponent<Gold>().goldSpawn = this;
	}

	public void SpawnNewGold(){
		CreateGold();
	}
}
