/*
 * Moves the object along its own up axis at speed units per second, independent of frame rate.
 */
using UnityEngine;

public class FullShieldMove : MonoBehaviour
{
    [SerializeField]
    private float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
}
