/*
 * Spins the object about its local y axis at a random rate and direction picked once in Start.
 */
using UnityEngine;

public class Done_RandomRotator : MonoBehaviour
{
	public float speed;

    private void Start()
    {
        speed = Random.Range(0.1f, 1f);
        // The int range gives 0 to 3, choosing one of four y steps: +5, -5, +10 or -10.
        int direction = Random.Range(0, 4);

        //方向性的改变
        switch (direction)
        {
            case 0:
                rotateVector = new Vector3(0, 5, 0);
                break;
            case 1:
                rotateVector = new Vector3(0, -5, 0);
                break;
            case 2:
                rotateVector = new Vector3(0, 10, 0);
                break;
            case 3:
                rotateVector = new Vector3(0, -10, 0);
                break;
            default:
                break;
        }
    }

    private Vector3 rotateVector;

    //自身旋转
    void Update ()
    {
        // The step is applied per frame and is not scaled by deltaTime: speed 0.5 with a step of
        // 10 turns 5 degrees per frame, times SlowSpeed.
        transform.Rotate(rotateVector * speed * ConstantManager.SlowSpeed, Space.Self);
	}
}
