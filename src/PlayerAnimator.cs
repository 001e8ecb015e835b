/*
 * Animates the player sprite from frame lists on a character prefab chosen by the stored character
 * id. Setting Status makes the next Update start that sequence. When a sequence ends,
 * AnimatorComplete is raised with the status name. StandUp then moves to Up, Eat to Fall and Hit
 * to HitFall, BombFall holds its last frame, and the other states loop.
 */
using UnityEngine;
using System;

public class PlayerAnimatorEventArgs : EventArgs
{
	private string message;
	
	public PlayerAnimatorEventArgs(String message)
	{
		this.message = message;
	}
	
	public String Message
	{
		get { return message; }
	}
}

public delegate void AnimatorCompleteHandle(object sender, PlayerAnimatorEventArgs e);

public class PlayerAnimator : MonoBehaviour {

	public enum PlayerStatus{
		Idle,StandUp,Up,Eat,Fall,QuickFall,Hit,HitFall,BombFall
	}
	
	// Public Attrs
	public SpriteRenderer spriteRenderer;
	public float frameLifeTime = 0.08f;
	
	public event AnimatorCompleteHandle AnimatorComplete;
	
	private Sprites m_sprite;
	
	private PlayerStatus m_playerStatus;
	
	
	private float m_frameLifeTime;
	private int m_frameIndex;

	void Start () {
		Reset();
	}

	public PlayerStatus Status{
		get
		{
			return m_playerStatus;
		}
		set
		{
			if(m_playerStatus != value){
				m_playerStatus = value;
				RefreshStatus();
			}
		}
	}

	public void Reset(){
		int characterId = GameManager.Instance.CharacterId;
		// The path uses a three-digit id, so character 2 loads "Characters/Character_002"; that
		// prefab needs a Sprites component.
		GameObject characterPrefab = Resources.Load("Characters/Character_"+string.Format ("{0:D3}", characterId),typeof(GameObject)) as GameObject;
		m_sprite = characterPrefab.GetComponent<Sprites>();
		m_frameLifeTime = 0.08f;
		m_frameIndex = 0;
		m_playerStatus = PlayerStatus.Idle;
		spriteRenderer.sprite = m_sprite.idle[0].sprite;
	}
	
	void Update () {
		UpdateAnimator();
	}

	private void UpdateAnimator(){
		m_frameLifeTime -= Time.deltaTime;
		if(m_frameLifeTime <= 0){
			Sprites.SpriteAction[] sa = GetCurrentSprites();

			m_frameIndex++;
			if(m_frameIndex >= sa.Length){
				m_frameIndex = 0;
				if(AnimatorComplete != null){
					AnimatorComplete(this,new PlayerAnimatorEventArgs(m_playerStatus.ToString()));
				}

				if(m_playerStatus == PlayerStatus.StandUp){
					// This is set on the field, not through Status, so the new sequence shows its
					// frame 0 in this same tick.
					m_playerStatus = PlayerStatus.Up;
					sa = GetCurrentSprites();
				}else if(m_playerStatus == PlayerStatus.Eat){
					m_playerStatus = PlayerStatus.Fall;
					sa = GetCurrentSprites();
				}else if(m_playerStatus == PlayerStatus.BombFall){
					m_frameIndex = sa.Length - 1;
				}else if(m_playerStatus == PlayerStatus.Hit){
					m_playerStatus = PlayerStatus.HitFall;
					sa = GetCurrentSprites();
				}
			}
			spriteRenderer.sprite = sa[m_frameIndex].sprite;
			// Each frame carries its own lifetime, so timing after the first tick comes from the
			// prefab data.
			m_frameLifeTime = sa[m_frameIndex].lifeTime;
		}
	}

	private Sprites.SpriteAction[] GetCurrentSprites(){
		switch (m_playerStatus) {
		case PlayerStatus.Idle:
			return m_sprite.idle;
		case PlayerStatus.StandUp:
			return m_sprite.standUp;
		case PlayerStatus.Up:
			return m_sprite.up;
		case PlayerStatus.Eat:
			return m_sprite.eat;
		case PlayerStatus.Fall:
			return m_sprite.fall;
		case PlayerStatus.QuickFall:
			return m_sprite.fall;
		case PlayerStatus.Hit:
			return m_sprite.hit;
		case PlayerStatus.HitFall:
			return m_sprite.hitFall;
		case PlayerStatus.BombFall:
			return m_sprite.bombFall;
		default:
			return m_sprite.idle;
		}
	}

	private void RefreshStatus(){
		// Zero time and index -1 make the next UpdateAnimator advance at once to frame 0 of the
		// new sequence.
		m_frameLifeTime = 0;
		m_frameIndex = -1;
	}
}
