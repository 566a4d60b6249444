/*
 * Moves the object along world Z from its starting position and wraps back every tileSizeZ units,
 * so the scrolling repeats endlessly.
 */
using UnityEngine;

public class Done_BGScroller : MonoBehaviour
{
	public float scrollSpeed;
	public float tileSizeZ;

	private Vector3 startPosition;

	void Start ()
	{
		startPosition = transform.position;
	}

	void Update ()
	{
		// Example: with speed 2 and tileSizeZ 10, at time 7 the offset is 14 wrapped to 4.
		float newPosition = Mathf.Repeat (Time.time * scrollSpeed, tileSizeZ);
		transform.position = startPosition + Vector3.forward * newPosition;
	}
}
