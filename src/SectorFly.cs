/*
 * Turns a projectile by 30 degrees times the digit in its object name, then moves it along its
 * local x axis by speed each frame.
 */
using UnityEngine;

public class SectorFly : MonoBehaviour
{
    float angel; //定义角度
    float selectableAngel;
    float x;
    float z;
    public float speed;//飞行速度
    public float existTime; //存在时间
    private void Start()
    {
        GetFlyAngel();
    }

    private void Update()
    {
        transform.Translate(Vector3.right * speed);
    }

    //检测石头位置然后旋转到相应角度
    void GetFlyAngel()
    {
        // Names "1" to "5" add 30 to 150 degrees about z; any other name keeps the starting
        // rotation.
        for (int i = 1; i < 6; i++)
        {
            if (name == i.ToString())
            {
                //六个方向6个角度
                transform.rotation = transform.rotation * Quaternion.AngleAxis(30 * i, Vector3.forward);
            }
        }
    }
}
