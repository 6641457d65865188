using UnityEngine;

/// <summary>
/// The cut-scene's spline camera. Each frame it moves its object along the path through the
/// positions of nodes, in order, on straight segments, at speed path fractions per second, and
/// stops at the last node.
/// </summary>
[System.Serializable]
public class SequenceSplineAnimator : MonoBehaviour
{
	public Transform[] nodes;
	public float speed;
	private float pathAt;

	void Update ()
	{
		pathAt = Mathf.Clamp(pathAt + speed * Time.deltaTime, 0, 1);
		float pathLength = 0;
		for (int i = 1; i < nodes.Length; i++) pathLength += (nodes[i].position - nodes[i - 1].position).magnitude;
		float distanceLeft = pathAt * pathLength;
		for (int i = 1; i < nodes.Length; i++)
		{
			Vector3 segment = nodes[i].position - nodes[i - 1].position;
			if (segment.magnitude > 0 && distanceLeft <= segment.magnitude)
			{
				transform.position = nodes[i - 1].position + segment * (distanceLeft / segment.magnitude);
				return;
			}
			distanceLeft -= segment.magnitude;
		}
		transform.position = nodes[nodes.Length - 1].position;
	}
}
