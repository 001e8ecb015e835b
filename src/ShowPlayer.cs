/*
 * Plays a character's two-frame idle loop on this SpriteRenderer after StartShow loads that
 * character's prefab from Resources and takes its Sprites component. LateUpdate meanwhile eases
 * the object's y toward moveToTarget, and Reset stops the loop and returns the object to where it
 * stood at Awake.
 */
using UnityEngine;

public class ShowPlayer : MonoBehaviour
{
	public Transform moveToTarget;

	private SpriteRenderer m_spriteRenderer;
	private Sprites m_sprites;
	private int m_frameIndex = 0;
	private float m_frameTime = 0f;
	private bool m_isShow = false;
	private Transform m_transform;
	private Vector3 m_position;
	
	private void Awake()
	{
		m_spriteRenderer = GetComponent<SpriteRenderer>();
		m_transform = transform;
		// The position is captured in Awake so that Reset can restore it after LateUpdate has
		// moved the object.
		m_position = m_transform.position;	
	}

	private void Update()
	{
		if (!m_isShow) {
			return;
		}

		m_frameTime += Time.deltaTime;
		// Every 0.08 seconds the frame alternates between idle[0] and idle[1], about 12.5 frames
		// per second.
		if (m_frameTime >= 0.08f) {
			m_frameTime = 0;
		    m_frameIndex ++;
		    if (m_frameIndex >= 2) {
		        m_frameIndex = 0;
		    }			
			m_spriteRenderer.sprite = m_sprites.idle[m_frameIndex].sprite;
		}		
	}

	private void LateUpdate()
	{
		if (!m_isShow) {
			return;
		}

		//update the pos when start play the award ui... 
		if (moveToTarget != null) {
			var pos = m_transform.position;
			// With t = 4 * deltaTime, at 60 frames per second each frame covers about 6.7% of the
			// remaining height.
			pos.y = Mathf.Lerp(pos.y, moveToTarget.position.y, 4 * Time.deltaTime);
			m_transform.position = pos;
		}
	}

	public void StartShow(int characterId)
	{
		m_frameTime = 0;
		m_frameIndex = 0;
		// Character id 7 loads "Characters/Character_007".
		var prefab = Resources.Load("Characters/Character_" + string.Format("{0:D3}", characterId), typeof(GameObject)) as GameObject;
		m_sprites = prefab.GetComponent<Sprites>();
		m_spriteRenderer.sprite = m_sprites.idle[m_frameIndex].sprite;
		m_isShow = true;
	}

	public void Reset()
	{
		m_isShow = false;
		m_transform.position = m_position;
	}
}
