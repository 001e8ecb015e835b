/*
 * Animates the free-gift box: it swaps the box to its open sprite, shows a glow, and throws
 * physics-driven gold coins. Show remembers the closed box sprite the first time it runs. Reset,
 * which runs from Start and from every Show, hides the glow and puts that closed sprite back, so
 * each showing starts closed after an earlier OpenBox.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGiftContent : MonoBehaviour {


	/**
	 *精灵渲染器
	 */
	public SpriteRenderer boxSpriteRenderer;

	/**
	 *精灵渲染器
	 */
	public SpriteRenderer lightSpriteRenderer;

	/**
	 *变换
	 */
	public Transform gold;

	/**
	 *精灵
	 */
	public Sprite openBoxSprite;

	/**
	 *精灵
	 */
	Sprite m_oldBoxSprite;

	/**
	 *游戏对象
	 */
	GameObject m_gameObject;

	// Use this for initialization开始
	void Start () {	
		// Hides the glow before the first frame; the sprite is only restored once Show has cached
		// it.
		Reset();
	}

	/**
	 * 重置
	 */
	void Reset () {
		Color lightColor = lightSpriteRenderer.color;
		lightColor.a = 0;
		lightSpriteRenderer.color  = lightColor;

		// Stays null until the first Show, so Reset before then leaves the box sprite untouched.
		if (m_oldBoxSprite != null) {
			boxSpriteRenderer.sprite = m_oldBoxSprite;
		}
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
			// The sprite is cached only on the first Show, while the box is still closed, so later
			// calls never capture the open sprite.
			m_oldBoxSprite = boxSpriteRenderer.sprite;
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(true);
		Reset();
	}

	//打开箱子//OpenBox
	public void OpenBox () {
		boxSpriteRenderer.sprite = openBoxSprite;

		Color lightColor = lightSpriteRenderer.color;
		lightColor.a = 1;
		lightSpriteRenderer.color  = lightColor;

		// Spawns 10 clones of the gold template at its position. Each clone is activated, so the
		// template itself can stay inactive. Integer Random.Range excludes its maximum, so each
		// coin gets a force x in -100..99, a force y in 100..199 and a spin in -200..199.
		for (int i = 0; i < 10; i++) {
			Transform goldClone = Instantiate(gold, gold.position, Quaternion.identity) as Transform;
			goldClone.gameObject.SetActive(true);
			Rigidbody2D rigidbody2D = goldClone.gameObject.GetComponent<Rigidbody2D>();

			int forceX = Random.Range(-100, 100);
			int forceY = Random.Range(100, 200);
			rigidbody2D.AddForce(new Vector2(forceX, forceY));
			rigidbody2D.angularVelocity = Random.Range(-200, 200);
		}
	}
}
