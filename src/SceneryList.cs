/*
 * Builds a horizontal strip of child sprites, one per entry in sprites, ItemSpace apart. Every
 * frame it tints each one white or dark gray, depending on whether LocalDataManager reports the
 * character with the same index as unlocked. contentWidth is the distance from the first item to
 * the last.
 */
using UnityEngine;

public class SceneryList : MonoBehaviour
{
	[HideInInspector]
	public static float ItemSpace = 1f;
	public Sprite[] sprites;

	[HideInInspector]
	public float contentWidth;
	private Transform[] spritesTransform;
	private Transform m_transform;

	void Awake ()
	{
		int count = sprites.Length;

		spritesTransform = new Transform[count];
		m_transform = transform;

		// With 5 sprites and ItemSpace 1, the width is 4; with no sprites it is −ItemSpace.
		contentWidth = ItemSpace * (count - 1);
		for (int i = 0; i < count; i++) {
			// D3 zero-pads the index, so child 7 is named "Sprite007".
			GameObject go = new GameObject ("Sprite" + string.Format ("{0:D3}", i));
			go.transform.SetParent (transform);

			SpriteRenderer sprite = go.AddComponent<SpriteRenderer> ();
			sprite.sprite = sprites [i];

			spritesTransform [i] = go.transform;
		}

		RefreshPosition ();
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateScale ();
	}

	float GetItemScaleByX (float posX)
	{
		float value = Mathf.Abs (posX + m_transform.position.x);
		if (value < 0.2) {
			return 2f;
		} else {
			return 1f;
		}
	}

	void UpdateScale ()
	{
		int count = spritesTransform.Length;
		for (int i = 0; i < count; i++) {
			Transform obj = spritesTransform [i];
			// Unlock state is looked up by array index, so the sprite order must match character
			// ids. Despite its name, this method changes only colors.
			if (LocalDataManager.Instance.IsCharacterUnlock (i)) {
				obj.GetComponent<SpriteRenderer> ().color = Color.white;
			} else {
				obj.GetComponent<SpriteRenderer> ().color = GrayColor ();
			}
		}
	}

	void RefreshPosition ()
	{
		Vector3 pos = Vector3.zero;
		// Items sit at local x 0, 1, 2, … times ItemSpace, slightly below the parent.
		pos.y = -0.1f;
		int count = spritesTransform.Length;
		for (int i = 0; i < count; i++) {
			Transform obj = spritesTransform [i];
			obj.localPosition = pos;
			pos.x += ItemSpace;
		}
	}

	Color GrayColor ()
	{
		return new Color (0.2f, 0.2f, 0.2f, 1f);
	}
}
