using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour {
	public Transform target;
	public float height = 2.0f;
	public float distance = 10.0f;

	void LateUpdate () {
		// The camera stands height above and distance behind its target.
		transform.position = new Vector3(target.position.x, target.position.y + height, target.position.z - distance);
	}
}
