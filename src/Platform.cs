/*
 * Plays animSprites once through on request, one frame every frameLifeTime seconds, and registers
 * itself with GameManager on Start.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	public Sprite[] animSprites;

	public float frameLifeTime = 0.08f;
	
	
	
	private float m_frameLifeTime;
	private int m_frameIndex;
	
	
	private bool m_updateAnim;
	// Sprite Spriter rendering
	private SpriteRenderer m_spriteRenderer;
	
	void Start(){
		m_frameLifeTime = frameLifeTime;
		m_frameIndex = 0;
		m_updateAnim = false;
		m_spriteRenderer = GetComponent<SpriteRenderer>();
		
		GameManager.Instance.platform = this;
	}
	

	void Update(){
		if(m_updateAnim){
			m_frameLifeTime -= Time.deltaTime;
			if(m_frameLifeTime <= 0){
				m_frameLifeTime = frameLifeTime;
				m_frameIndex++;
				// After the last frame the sprite returns to frame 0 and playback stops. With
				// three sprites and 0.08, frames 1 and 2 show, then frame 0 at about 0.24 seconds.
				if(m_frameIndex >= animSprites.Length){
					m_frameIndex = 0;
					m_updateAnim = false;
				}
				m_spriteRenderer.sprite = animSprites[m_frameIndex];
			}
		}
	}

	public void startOnceAnim(){
		m_frameLifeTime = frameLifeTime;
		m_frameIndex = 0;
		m_updateAnim = true;
	}
}
