// Stand-in for Unity (UnityEngine.Input): the mouse button and pointer position in pixels, fed by
// the host through SetMouse before each frame. There is no keyboard.
namespace UnityEngine {

	public static class Input {

		static bool s_held, s_wasHeld, s_nextHeld;
		static Vector3 s_position, s_nextPosition;

		public static Vector3 mousePosition {
			get { return s_position; }
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && s_held && !s_wasHeld;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && s_held;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && !s_held && s_wasHeld;
		}

		public static bool GetButtonDown(string buttonName) {
			return false;
		}

		// The state of the mouse in the next frame.
		public static void SetMouse(bool held, Vector3 position) {
			s_nextHeld = held;
			s_nextPosition = position;
		}

		internal static void BeginFrame() {
			s_wasHeld = s_held;
			s_held = s_nextHeld;
			s_position = s_nextPosition;
		}

		internal static void Reset() {
			s_held = s_wasHeld = s_nextHeld = false;
		}
	}
}
