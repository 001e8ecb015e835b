using UnityEngine;

public class RandomSprite : MonoBehaviour
{
	public Sprite[] sprites;
	// Use this for initialization
	void Start ()
	{
		// The int overload of Random.Range excludes the max, so any index can be picked. The
		// sprites array must not be empty.
		int randomIndex = Random.Range (0, sprites.Length);
		GetComponent<SpriteRenderer> ().sprite = sprites [randomIndex];
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
