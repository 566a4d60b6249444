/*
 * Regenerates ship health while the player stays inside this trigger, adding one hit point about
 * every second, and destroys itself when an asteroid enters. Both only happen when no "shipshow"
 * object exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PathologicalGames;

//消除血量
public class Done_DestroyByHPMark : MonoBehaviour
{
	public Done_GameController gameController;
	public float time;

	void Start ()
	{
		time = 0;
		if (GameObject.Find ("shipshow") == null) {
			gameController = GameObject.Find ("ShipBattle").GetComponent<Done_GameController> ();
		}
	}

	public void AddShipLeftSize ()
	{
		gameController._leftHitSize++;
		Debug.LogError ("哈哈");
	}

	void OnTriggerStay (Collider other)
	{
		if (GameObject.Find ("shipshow") == null) {
			if (other.tag.Equals ("Player")) {
				time += Time.deltaTime;
				// Once more than 1 s has built up, the increment is scheduled 1 s later and the
				// timer restarts, so the first point arrives after about 2 s.
				if (time > 1) {
					Invoke ("AddShipLeftSize", 1);
					time = 0;
				}
			}
			//消除陨石
			if (other.tag.Equals ("Enemy") || other.tag.Equals ("Asertoid")) {
				Destroy (gameObject);
			}
		}
	}
}
