/*
 * An empty behaviour whose start and per-frame hooks do nothing.
 */
using UnityEngine;

public class AutoAttack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
