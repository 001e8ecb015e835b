/*
 * A collectable coin that shows a random sprite. When the player touches it, it flies toward a
 * screen corner, then adds one to score and gold and asks its spawner for the next coin. It
 * removes itself on game over or on return home.
 */
using UnityEngine;

public class Gold : MonoBehaviour {
	
	public Sprite[] sprites;
	public Sprite addCoinSprite;
	public Transform lightAnim;
	private GoldSpawn m_spawn;
	private SpriteRenderer m_spriteRenderer;

	// Use this for initialization
	void Start () {
		m_spriteRenderer = GetComponent<SpriteRenderer>();
		int index = Random.Range(0,sprites.Length);
		m_spriteRenderer.sprite = sprites[index];
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.Status == GameManager.GameStatus.GameOver || GameManager.Instance.Status == GameManager.GameStatus.Home){
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.CompareTag("Player")){
			StartFly();
			Transform lightAnimTrans = Instantiate(lightAnim,transform.position,Quaternion.identity) as Transform;
			Destroy(lightAnimTrans.gameObject,0.4f);
		}
	}

	private void StartFly(){
		// Removing the collider first keeps the trigger from firing again during the flight.
		DestroyObject(GetComponent<CircleCollider2D>());
		m_spriteRenderer.sprite = addCoinSprite;
		Vector3 startPos = transform.position;
		Vector3 targetPos = Vector3.zero;
		// The target is the orthographic half-width and half-height minus 0.4, near the
		// upper-right corner when the camera view is centred on the origin.
		targetPos.x = Camera.main.aspect * Camera.main.orthographicSize - 0.4f;
		targetPos.y = Camera.main.orthographicSize - 0.4f;
		
		Vector3[] path = new Vector3[3];
		path[0] = startPos;
		path[1] = new Vector3(startPos.x + 0.7f,startPos.y + 0.5f,0);
		path[2] = targetPos;
		iTween.MoveTo(gameObject,iTween.Hash("path",path,"time",0.5f,"easetype","linear","oncomplete","EndFly","oncompletetarget",gameObject));
	}

	private void EndFly(){
		GameManager.Instance.Score ++;
		GameManager.Instance.Gold ++;
		// Each finished flight requests one replacement, so coins appear one at a time; goldSpawn
		// must be set before the flight ends.
		m_spawn.SpawnNewGold();
		Destroy(gameObject);
	}

	public GoldSpawn goldSpawn{
		get
		{
			return m_spawn;
		}
		set
		{
			m_spawn = value;
		}
	}
}
