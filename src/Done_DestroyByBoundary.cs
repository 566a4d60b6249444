/*
 * Destroys enemies and asteroids, through their parent object, when they leave this trigger.
 */
using UnityEngine;

public class Done_DestroyByBoundary : MonoBehaviour
{
	private void OnTriggerExit (Collider other)
	{
		if (other.tag.Equals ("Enemy") || other.tag.Equals ("Asertoid")) {
			Destroy (other.transform.parent.gameObject);
		}
	}
}
