using UnityEngine;

//the RotationObstacle .
public class RotationObstacle : MonoBehaviour
{
	public float rotationSpeed = 25.0f;
	private Transform thisTransform;
	private void Start()
	{
		//get thisTransform.
		thisTransform = transform;
	}

	private void Update()
	{

	}

	private void FixedUpdate()
	{
		//rotate a angle with rotationSpeed .
		thisTransform.Rotate(Vector3.forward * rotationSpeed * 100f * Time.deltaTime);
	}
}
