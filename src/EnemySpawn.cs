using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Creates the obstacles of each game under this transform, after removing those of the last one.
/// </summary>
public class EnemySpawn : MonoBehaviour {

	public Transform[] enemys;
	private Transform m_Transform;
	private List<Transform> m_enemys = new List<Transform>();

	// Use this for initialization
	void Start () {
		m_Transform = transform;
	}

	public void SpawnEnemys(){
		foreach(Transform enemy in m_enemys){
			if(enemy){
				Destroy(enemy.gameObject);
			}
		}
		m_enemys.Clear();

		foreach(Transform enemy in enemys){
			Transform enemyTransform = Instantiate(enemy,enemy.position,Quaternion.identity) as Transform;
			enemyTransform.parent = m_Transform;
			enemyTransform.localPosition = enemy.localPosition;
			m_enemys.Add(enemyTransform);
		}
	}
}
