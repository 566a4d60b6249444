/*
 * Destroys the object this script is on when it hits something tagged Asertoid or Wall.
 */
using UnityEngine;

public class UavCollider : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Asertoid" || collision.gameObject.tag == "Wall")
        {
            // The hit object survives-check: if its Done_DestroyByContact has rescourceTag or
            // explosionTag set, the collision is ignored.
            if (!collision.gameObject.GetComponent<Done_DestroyByContact>().rescourceTag && !collision.gameObject.GetComponent<Done_DestroyByContact>().explosionTag)
            {
                Destroy(gameObject);
            }
        }
    }
}
