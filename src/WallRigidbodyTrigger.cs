/*
 * Stops a Player-tagged object from entering the wall by moving it to 7 units below the wall's
 * local z. This happens on first contact and again on every physics step the contact lasts.
 */
using UnityEngine;

public class WallRigidbodyTrigger : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //碰撞完成瞬间
    private void OnCollisionEnter(Collision other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            Vector3 shipNewPosition = other.transform.localPosition;
            // Only z changes. With the wall at local z 20, the ship goes to z 13 and keeps its x
            // and y.
            shipNewPosition = new Vector3(shipNewPosition.x, shipNewPosition.y, transform.localPosition.z - 7);
            other.transform.localPosition = shipNewPosition;
        }

        // ShipHpBoundary contacts are only logged as errors and nothing is moved.
        if (other.transform.tag.Equals("ShipHpBoundary"))
        {
            Debug.LogError("=-=-=-=-=-=-= ShipHpBoundary");
        }
    }

    //碰撞持续中
    private void OnCollisionStay(Collision other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            Vector3 shipNewPosition = other.transform.localPosition;
            // Repeating this on every step keeps a ship that keeps pushing held back.
            shipNewPosition = new Vector3(shipNewPosition.x, shipNewPosition.y, transform.localPosition.z - 7);
            other.transform.localPosition = shipNewPosition;
        }
    }
}
