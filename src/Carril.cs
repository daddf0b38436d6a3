using UnityEngine;

/// <summary>
/// Rail made of nodes in order; segment seg goes from nodes[seg] to nodes[seg+1] and ratio runs 0..1
/// within it.
/// </summary>
public class Carril : MonoBehaviour {

	public Transform[] nodes;

	public Vector3 PositionOnRail(int seg, float ratio, PlayMode mode) {
		switch (mode) {
		case PlayMode.Catmull:
			return CatmullPosition(seg, ratio);
		default:
			return LinearPosition(seg, ratio);
		}
	}

	Vector3 LinearPosition(int seg, float ratio) {
		Vector3 p1 = nodes[seg].position;
		Vector3 p2 = nodes[seg + 1].position;
		return Vector3.Lerp(p1, p2, ratio);
	}

	Vector3 CatmullPosition(int seg, float ratio) {
		// The end nodes stand in for the neighbours that the first and last segments lack.
		Vector3 p0 = nodes[seg > 0 ? seg - 1 : seg].position;
		Vector3 p1 = nodes[seg].position;
		Vector3 p2 = nodes[seg + 1].position;
		Vector3 p3 = nodes[seg + 2 < nodes.Length ? seg + 2 : seg + 1].position;

		float t2 = ratio * ratio;
		float t3 = t2 * ratio;
		return 0.5f * (2f * p1 + (p2 - p0) * ratio + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}

	public Quaternion Orientation(int seg, float ratio) {
		Quaternion q1 = nodes[seg].rotation;
		Quaternion q2 = nodes[seg + 1].rotation;
		return Quaternion.Slerp(q1, q2, ratio);
	}
}
