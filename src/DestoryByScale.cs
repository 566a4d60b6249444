/*
 * Destroys its GameObject on the first frame its local scale compares equal to (1, 1, 1); Unity's
 * Vector3 equality allows a tiny tolerance.
 */
using UnityEngine;

public class DestoryByScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.localScale == new Vector3(1,1,1))
		{
            Destroy(gameObject);
		}
	}
}
