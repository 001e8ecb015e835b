using UnityEngine;

// Handles player inputs
// All player inputs are ignored if PlayerIsDead
public class PlayerControl : MonoBehaviour {
	
	public Transform[] groundedParticles;
	public Transform deathParticles;
	public Transform perfectParticles;
	
	public float dropForce = 1200.0f;
	
	public float jumpForce = 350.0f;
	public float gravity = 20.0f;				// A fake gravity, because of weird platform calculation, 
												// we need to add a bigger gravity to get it more stable
	
	public bool isInvincible = false;			// Whether the player is currently invincible
	
	private PlayerAnimator m_playerAnimator;
	private Vector3 m_startPos;					// Start position of the player
	private float m_playerSize = 0.35f;			// Roughly how big is the player
	private bool m_isGrounded;					
	private bool m_isDead;						// Whether the player is dead. Player takes no input if this is true
	
	private Rigidbody2D m_rigidbody;
	private bool m_isStayDown; 
	private bool m_isStayUp; 
	private bool m_isInQuickDrop; 
	private int m_currentCharacterId;
	private Transform m_transform;

	private void Start ()
	{
		m_transform = transform;
		m_playerAnimator = GetComponent<PlayerAnimator>();
		m_startPos = m_transform.position;
		m_rigidbody = GetComponent<Rigidbody2D>();	
		m_playerAnimator.AnimatorComplete += HandleAnimatorComplete;
		Restart();		
	}
	
	void HandleAnimatorComplete(object sender, PlayerAnimatorEventArgs e)
	{
		var msg = e.Message;
		// Animator completions arrive as status names, so the comparison goes through the enum's
		// string form.
		if (msg == PlayerAnimator.PlayerStatus.StandUp.ToString()) {
			DoJump();
		} 
		else if (msg == PlayerAnimator.PlayerStatus.Eat.ToString()) {
			// Undoes the 1.2 scale set by DoEat and releases the hover.
			m_transform.localScale = new Vector3(1, 1, 1);
			m_isStayUp = false;
		}
	}
	
	// Resets the player back to its start position
	public void Restart()
	{
		m_currentCharacterId = GameManager.Instance.CharacterId;	

		m_transform.position = m_startPos;
		m_isGrounded = false;
		m_isDead = false;
		m_isStayDown = false;
		m_isStayUp = false;
		m_isInQuickDrop = false;

		m_playerAnimator.Reset();
	}

	private void updateInvincibleState()
	{
		float showTime = 0.1f;
		// The cycle is 0.3 s long: hidden for the first 0.1 s, shown for the next 0.2 s.
		bool isVisible = Mathf.Repeat(Time.realtimeSinceStartup, 3 * showTime) > showTime;
		Color alpha = GetComponent<Renderer>().material.color;
		alpha.a = isVisible ? 1f : 0.3f;
		GetComponent<Renderer>().material.color = alpha;
	}
	
	// Handles updates.
	private void Update()
	{
		if (m_isDead) {
			return;	// we're dead, no need to update
		}

		if (IsPlayerOffscreen()) {
			OnPlayerDeath();	
		}
	}
	
	// Update player's physics
	private void FixedUpdate()
	{
		Vector2 velocity = m_rigidbody.velocity;
		if (m_isStayUp) {
			velocity.y = 0;
		} else {
			// Gravity is applied as a force only while not held in the air; during the eat pose
			// the vertical speed is pinned to zero instead.
			m_rigidbody.AddForce(- gravity * Vector2.up);
		}
		// Horizontal speed is cleared every physics step so the player never drifts sideways on
		// its own.
		velocity.x = 0;

		// humm... physics fail?
		if (float.IsNaN(velocity.y)) {
			velocity.y = 0;
		}
		m_rigidbody.velocity = velocity;

		// Landing only starts the ready jump while a game is running; the jump itself fires later,
		// when the StandUp animation completes.
		if (GameManager.Instance.Status == GameManager.GameStatus.InGame && m_isGrounded) {
			DoReadyJump();
		} 
	}
	
	// If the player's collider hits a kill collider, player dies
	private void OnTriggerEnter2D(Collider2D other)
	{		
		if (m_isDead) {
			return;
		}
		else if (other.CompareTag("Spike") && !isInvincible) {
			MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundHit);
			m_playerAnimator.Status = PlayerAnimator.PlayerStatus.Hit;
			KillPlayer();
		} 
		else if (other.CompareTag("Bomb") && !isInvincible) {
			MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundBombHit);
			m_playerAnimator.Status = PlayerAnimator.PlayerStatus.BombFall;
			KillPlayer();
		}
		else if (other.CompareTag("Platform")) {
			m_isGrounded = true;
			if (m_playerAnimator.Status == PlayerAnimator.PlayerStatus.QuickFall) {
				// The particle array is indexed by character id minus one, so ids start at 1 and
				// the array needs one entry per character.
				Instantiate(groundedParticles[m_currentCharacterId - 1], m_transform.position, Quaternion.identity);
			}		
		}
	}
	
	private void OnTriggerStay2D(Collider2D other) {	
		if (other.CompareTag("Platform")) {	
			m_isGrounded = true;
		}
	}
	
	
	private void LateUpdate() {
		if (GameManager.Instance.Status != GameManager.GameStatus.InGame) {
			return;
		}
		Vector2 velocity = m_rigidbody.velocity;	
		if (m_isDead) {
			// A dead player may not rise; once falling faster than 1 unit/s it switches to the
			// falling-hit pose.
			if (velocity.y > 0) {
				velocity.y = 0;
				m_rigidbody.velocity = velocity;
			} 
			else if (velocity.y < -1) {
				m_playerAnimator.Status = PlayerAnimator.PlayerStatus.HitFall;
			}
		} 
		else if (velocity.y > 0 && velocity.y < 2 && m_playerAnimator.Status == PlayerAnimator.PlayerStatus.Up) {
			m_playerAnimator.Status = PlayerAnimator.PlayerStatus.Eat;
			DoEat();
		} 		
	}
	
	// Returns if the player is off the screen and to the left - this is how we can tell whether the player dies.
	private bool IsPlayerOffscreen()
	{
		// These are the left and bottom screen edges of an orthographic camera centred on the
		// origin.
		float height = -Camera.main.orthographicSize;
		float width = -Camera.main.aspect * Camera.main.orthographicSize;
		
		return (
			(m_transform.position.x + m_playerSize < width) ||		
			(m_transform.position.y + m_playerSize < height)
		);
	}	
	
	// When the player dies, update the game manager and let it know we're dead.
	// Also, give the player a bit of a bump so it looks better
	private void OnPlayerDeath()
	{
		// The guard makes death run once, even if an offscreen check and a trigger both fire in
		// the same frame.
		if (!m_isDead) {
			m_isDead = true;
			GameManager.Instance.OnPlayerDeath();
			m_rigidbody.velocity = new Vector2(0, 5);				
			// The object is destroyed after 1 s, so the upward bump stays visible before removal.
			Destroy(gameObject, 1);			
		}
	}
	
	// Kills the player, can be used by collision stuff
	private void KillPlayer()
	{
		OnPlayerDeath();
	}
		
	//Be called when in-game user click some where
	public void HandleTap()
	{								
		if (m_isDead) {
			return;
		}
		QuickDrop();
	}
	
	//the ready jump.
	private void DoReadyJump()
	{
		if (m_isDead) {
			return;
		}			
		if (!m_isStayDown) {
			m_isStayDown = true;
			m_playerAnimator.Status = PlayerAnimator.PlayerStatus.StandUp;
			GameManager.Instance.platform.startOnceAnim();
		}				

	}
	
	//do a normal jump, then add a jump sound.
	private void DoJump()
	{
		if (m_isDead) {
			return;
		}	
	
		// A jump needs both a platform contact and the ready pose set by DoReadyJump.
		if (m_isGrounded && m_isStayDown) {
			
			m_isInQuickDrop = false;		
			m_isGrounded = false;
			m_isStayDown = false;
			
			var velocity = m_rigidbody.velocity;
			velocity.y = 0;
			m_rigidbody.velocity = velocity;
			m_rigidbody.AddForce(jumpForce * Vector2.up);
			MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundJump);
		}
	}
	
	private void DoEat()
	{
		if (m_isDead) {
			return;
		}
		
		m_isStayUp = true;
		m_transform.localScale = new Vector3(1.2f, 1.2f, 1);
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundEat);
	}
	
	//do a quick drop..
	private void QuickDrop()
	{
		if (m_isDead) {
			return;
		}
		// Repeated taps during one drop are ignored; only a jump clears the flag.
		if (m_isInQuickDrop) {
			return;
		}
		
		m_isStayUp = false;
		// Tapping during the stand-up pose only ends a hover; no drop starts.
		if (m_playerAnimator.Status == PlayerAnimator.PlayerStatus .StandUp) {
			return;
		}
		
		m_isInQuickDrop = true;
		var velocity = m_rigidbody.velocity;
		// Vertical speed is set to -5 before the force, so the drop starts at once even while
		// rising.
		velocity.y = -5;
		m_rigidbody.velocity = velocity;
		m_rigidbody.AddForce(-dropForce * Vector2.up);
		m_playerAnimator.Status = PlayerAnimator.PlayerStatus.QuickFall;
		
		// The drop sound plays only in the upper half of the screen.
		if (m_transform.position.y >= 0) {
			MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundQuickFall);
		}
	}
}
