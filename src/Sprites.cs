using UnityEngine;

/// <summary>
/// The animation frames of one character, each shown for its own lifeTime. The scenery picker's
/// icon holder keeps one idle frame for each character id.
/// </summary>
public class Sprites : MonoBehaviour {

	[System.Serializable]
	public class SpriteAction {
		public Sprite sprite;
		public float lifeTime;
	}

	public SpriteAction[] idle;
	public SpriteAction[] standUp;
	public SpriteAction[] up;
	public SpriteAction[] eat;
	public SpriteAction[] fall;
	public SpriteAction[] hit;
	public SpriteAction[] hitFall;
	public SpriteAction[] bombFall;
}
