using UnityEngine;

public class Done_RandomRotator : MonoBehaviour
{
	public float speed;

    private void Start()
    {
        speed = Random.Range(0.1f, 1f);
        int helper = Random.Range(0, 4);

        //方向性的改变
        switch (helper)
        {
            case 0:
                targert = new Vector3(0, 5, 0);
                break;
            case 1:
                targert = new Vector3(0, -5, 0);
                break;
            case 2:
                targert = new Vector3(0, 10, 0);
                break;
            case 3:
                targert = new Vector3(0, -10, 0);
                break;
            default:
                break;
        }
    }

    private Vector3 targert;

    //自身旋转
    void Update ()
    {
        transform.Rotate(targert * speed * ConstantManager.SlowSpeed, Space.Self);
	}
}
