/*
 * Behaviour with only an empty start hook, so it does nothing.
 */
using UnityEngine;

public class AutoShootMarkPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
