/*
 * Moves this object each frame toward the closest active object tagged Asertoid, spinning it 5
 * degrees per frame about y as it goes. When no such object exists, it stays put. The search runs
 * again every frame, so the target switches as soon as another one becomes nearer.
 */
using UnityEngine;

public class AutoMoveAndAttack : MonoBehaviour
{
    private GameObject[] Enemys;
    private GameObject nearestEnemy=null;
    private GameObject player;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Done_Player");
    }

    // Update is called once per frame
    void Update()
    {
        nearestEnemy=GetNearestEnemy();
        if (nearestEnemy == null)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, nearestEnemy.transform.position, speed * Time.deltaTime);
        transform.Rotate(new Vector3(0, 5, 0));
    }
    public GameObject GetNearestEnemy()
    {
        Enemys = GameObject.FindGameObjectsWithTag("Asertoid");
        if (Enemys.Length == 0)
        {
            return null;
        }
        // Distance is measured from the object named Done_Player, or from this object once that is
        // gone. Objects 10000 or more away are never picked, and when none is picked nearestIndex stays 0
        // and the first found object is returned.
        float min = 10000;
        float distance = 0;
        int nearestIndex= 0;
        for (int i = 0; i < Enemys.Length; i++)
        {
            if (Enemys[i].activeSelf==true)
            {
                distance = Vector3.Distance((player != null ? player : gameObject).transform.position, Enemys[i].transform.position);
                if (distance < min)
                {
                    min = distance;
                    nearestIndex = i;
                }
            }
            
        }
        return Enemys[nearestIndex];
    }
}
