using UnityEngine;

namespace UnityStandardAssets.Utility
{
	/// <summary>
	/// Follow camera that stays behind the target at a fixed distance, damping only yaw and height.
	/// </summary>
	public class SmoothFollow : MonoBehaviour
	{
		// The target we are following
		[SerializeField]
		public Transform target;

		[SerializeField]
		private float rotationDamping;

		[SerializeField]
		private float heightDamping;

		[SerializeField]
		private float distance = 10.0f;

		[SerializeField]
		private float height = 5.0f;
		public string tagToFollow = string.Empty;


		// Use this for initialization
		private void Start()
		{
			if (target == null && tagToFollow != string.Empty) {
				// FindGameObjectWithTag returns null when nothing carries the tag, so the property
				// access then throws.
				target = GameObject.FindGameObjectWithTag (tagToFollow).transform;
			}
		}


		// Update is called once per frame
		private void LateUpdate()
		{
			// Early out if we don't have a target
			if (!target)
				return;

			// Calculate the current rotation angles
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;

			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;

			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

			// Damp the height
			currentHeight = Mathf.Lerp( currentHeight, wantedHeight, heightDamping*Time.deltaTime);

			// Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			// Moves back along the damped yaw, so the camera swings behind the car gradually when
			// it turns.
			transform.position -= currentRotation * Vector3.forward * distance;

			// Set the height of the camera
			transform.position =  new Vector3( transform.position.x,currentHeight, transform.position.z);

			// Always look at the target
			transform.LookAt(target);
		}
	}
}
