/*
 * Places the object once, at Start, relative to the main orthographic camera's edges, offset by
 * position; the camera is taken to be centred at the world origin.
 */
using UnityEngine;

public class AlignmentLayout : MonoBehaviour
{
	public bool alignmentToTop = false;
	public bool alignmentToBottom = true;
	public bool alignmentToLeft = false;
	public bool alignmentToRight = false;

	public Vector2 position = Vector2.zero;

	// Use this for initialization
	void Start ()
	{
		// For orthographicSize 5 and aspect 1.5, cameraY is −5 and cameraX is −7.5. With bottom
		// alignment and position.y 1, y becomes −4. Bottom wins over top and left wins over right.
		// An axis with no flag set stays at 0.
		float cameraY = -Camera.main.orthographicSize;
		float cameraX = -Camera.main.aspect * Camera.main.orthographicSize;
		Vector3 pos = Vector3.zero;

		if (alignmentToBottom) {
			pos.y = cameraY + position.y;
		} else if (alignmentToTop) {
			pos.y = -cameraY + position.y;
		}

		if (alignmentToLeft) {
			pos.x = cameraX + position.x;
		} else if (alignmentToRight) {
			pos.x = -cameraX + position.x;
		}

		transform.position = pos;
	}


	// Update is called once per frame
	void Update ()
	{

	}
}
