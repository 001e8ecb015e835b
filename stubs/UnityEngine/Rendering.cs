// Stand-in for Unity's sprites, renderers, sound and fonts (UnityEngine): blank placeholders that
// hold what the scripts set. AudioSource.Play prints a line naming the sound's object.
namespace UnityEngine {

	public class Sprite : Object {

		public Bounds bounds;

		public Sprite(string name, float width, float height) {
			this.name = name;
			bounds.size = new Vector3(width, height, 0);
		}
	}

	public class Material {

		public Color color = Color.white;
	}

	public class Renderer : Component {

		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {

		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Component {

		public void Play() {
			Debug.Log("Sound: " + name);
		}

		public void Stop() {
		}
	}

	public class Font : Object {
	}
}
