/*
 * Spins the object about local y in the negative direction, at the shield speed stored by
 * Done_Rotation.
 */
using UnityEngine;

public class Done_Rotation2 : MonoBehaviour
{
	public float speed;

	void Start ()
    {
        //获取盾牌的转速
        speed = ConstantManager.SheildSpeed;
	}
	
	void Update ()
    {
        transform.Rotate(new Vector3(0, -5, 0) * speed * ConstantManager.SlowSpeed, Space.Self);
    }
}
