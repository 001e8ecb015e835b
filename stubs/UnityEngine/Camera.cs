// Stand-in for Unity (UnityEngine.Camera): an orthographic view; nothing is rendered.
namespace UnityEngine {

	public class Camera : Component {

		public float orthographicSize = 5f;
		public float aspect = 1f;

		// The first camera of an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Component component in Engine.s_components) {
					if (component is Camera && component.CompareTag("MainCamera") && component.gameObject.activeInHierarchy) {
						return (Camera)component;
					}
				}
				return null;
			}
		}
	}
}
