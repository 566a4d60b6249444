/*
 * When the bomb collides with an object tagged Asertoid, it spawns the Explosion prefab from
 * Resources under its own parent and destroys itself. Other collisions are ignored.
 */
using UnityEngine;

public class BombExplosion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag=="Asertoid")
        {
            GameObject Explosion = Instantiate(Resources.Load("Prefabs/Explosion"), transform.parent) as GameObject;
            Explosion.transform.position = gameObject.transform.position;
            Destroy(gameObject);
            Debug.LogError(collision.collider.tag);
        }
    }
}
