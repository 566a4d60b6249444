/*
 * Rotates a shield about its local y axis, with speed, direction and width looked up in
 * DataManager's ShielditemDictionary by shield ID. Start first derives the ID from the
 * GameObject's name. If a "ShipBattle" object exists, the ID is replaced by its
 * Done_GameController.SkillType, and only then are speed and width read. The chosen speed is also
 * stored in ConstantManager.SheildSpeed, which Done_Rotation2 reads in its own Start. With
 * isDouble set, Update reverses direction inside two angle windows, so the shield swings back and
 * forth instead of spinning.
 */
using UnityEngine;

public class Done_Rotation : MonoBehaviour
{
    /// <summary>
    /// Shield IDs used as dictionary keys; ID 1008 is used by the code but has no constant here.
    /// </summary>
    public static class SheildMovementType
    {
        public const int Shild_Shun = 1001;
        public const int Shield_Ni = 1002;
        public const int Shield_Clock = 1003;
        public const int Shield_Double = 1004;
        public const int Shield_Ball = 1005;
        //天神眷顾后的添加的
        public const int Skill_Laser = 1006; 
    }

    //代表盾牌的速度
    public float speed;
    //用于控制盾牌旋转的方向 -1代表反方向 1代表标准方向
    public int direct;

    public int ShiledItemID;

    [SerializeField]
    public bool isDouble =false;
    private DataManager data;

    /// <summary>
    /// Added to the looked-up speed only for the Shild_Shun and Shield_Ni IDs.
    /// </summary>
    public float shieldSpeedBuff;
    public float shieldWidth;

    void OnEnable () {
        
    }
    void Start ()
    {
        // Requires an object named "DataManager" carrying a DataManager component.
        data = GameObject.Find("DataManager").GetComponent<DataManager>();
        GetShieldType();
        if (GameObject.Find("ShipBattle") != null)
        ShiledItemID = GameObject.Find("ShipBattle").GetComponent<Done_GameController>().SkillType;
        GetShildRotateSpeed(ShiledItemID);
        GetShieldWidth(ShiledItemID);
        
    }
    void Update ()
    {
        if (isDouble)
        {
            //逆时针运动
            if (transform.localEulerAngles.y > 80f && transform.localEulerAngles.y < 90f)
            {
                direct = -1;
            }
            //顺时针
            else if (transform.localEulerAngles.y < 270 && transform.localEulerAngles.y > 260)
            {
                direct = 1;
            }
        }
        // Degrees per frame are direct × 5 × speed × SlowSpeed × deltaTime × 100; at speed 1 and
        // SlowSpeed 1 that is 500 degrees per second.
        transform.Rotate(new Vector3(0, direct * 5, 0) * speed * ConstantManager.SlowSpeed * Time.deltaTime*100, Space.Self);
    }

    //获取盾牌的转速
    void GetShildRotateSpeed(int ShiledItemID)
    {
        // Clock and Double set only the speed and leave direct and isDouble as they were. ID 1008
        // turns on the swinging mode. Unmatched IDs change nothing.
        switch (ShiledItemID)
        {
            case SheildMovementType.Shild_Shun:
                speed = data.ShielditemDictionary[SheildMovementType.Shild_Shun].shieldSpeed+ shieldSpeedBuff;
                ConstantManager.SheildSpeed = speed;
                direct = 1;
                isDouble = false;
                break;
            case SheildMovementType.Shield_Ni:
                speed = data.ShielditemDictionary[SheildMovementType.Shield_Ni].shieldSpeed + shieldSpeedBuff;
                ConstantManager.SheildSpeed = speed;
                direct = -1;
                isDouble = false;
                break;

            case 1008:
                speed = data.ShielditemDictionary[1008].shieldSpeed;
                ConstantManager.SheildSpeed = speed;
                direct = -1;
                isDouble = true;
                break;

            case SheildMovementType.Shield_Clock:
                speed = data.ShielditemDictionary[SheildMovementType.Shield_Clock].shieldSpeed;
                ConstantManager.SheildSpeed = speed;
                break;

            case SheildMovementType.Shield_Double:
                speed = data.ShielditemDictionary[SheildMovementType.Shield_Double].shieldSpeed;
                ConstantManager.SheildSpeed = speed;
                break;

            case SheildMovementType.Shield_Ball:
                speed = data.ShielditemDictionary[SheildMovementType.Shield_Ball].shieldSpeed;
                ConstantManager.SheildSpeed = speed;
                direct = 1;
                isDouble = false;
                break;
            case SheildMovementType.Skill_Laser:
                speed =  data.ShielditemDictionary[SheildMovementType.Skill_Laser].shieldSpeed;
                ConstantManager.SheildSpeed = speed;
                isDouble = false;
                direct = 1;
                break;
            default:
                break;
        }
    }

    public void GetShieldType()
    {
        // "RotationSheild_clock" maps to 1008 rather than Shield_Clock; unmatched names keep the
        // current ID.
        switch (gameObject.name)
        {
            case "RotationSheild_shun":
                ShiledItemID = SheildMovementType.Shild_Shun;
                break;
            case "RotationSheild_ni":
                ShiledItemID = SheildMovementType.Shield_Ni;
                break;
            case "RotationSheild_clock":
                ShiledItemID = 1008;
                break;
            case "RotationSheild_ball":
                ShiledItemID = SheildMovementType.Shield_Ball;
                break;
            case "RotationSheild_laserFinish(Clone)":
                ShiledItemID = SheildMovementType.Skill_Laser;
                break;
            default:
                break;
        }
    }

    public void GetShieldWidth(int ShiledItemID)
    {
        // Shun, Ni and Clock stretch this transform's x scale; Double stretches the first child
        // instead, copying y and z from this transform. All other IDs keep their scale.
        switch (ShiledItemID)
        {
            case SheildMovementType.Shild_Shun:
                shieldWidth = data.ShielditemDictionary[ShiledItemID].shieldwidth;
                transform.localScale = new Vector3(shieldWidth, transform.localScale.y, transform.localScale.z);
                break;
            case SheildMovementType.Shield_Ni:
                shieldWidth = data.ShielditemDictionary[ShiledItemID].shieldwidth;
                transform.localScale = new Vector3(shieldWidth, transform.localScale.y, transform.localScale.z);
                break;
            case SheildMovementType.Shield_Clock:
                shieldWidth = data.ShielditemDictionary[ShiledItemID].shieldwidth;
                transform.localScale = new Vector3(shieldWidth, transform.localScale.y, transform.localScale.z);
                break;
            case SheildMovementType.Shield_Double:
                shieldWidth = data.ShielditemDictionary[ShiledItemID].shieldwidth;
                transform.GetChild(0).localScale = new Vector3(shieldWidth, transform.localScale.y, transform.localScale.z);
                Debug.LogError(shieldWidth);
                break;
            default:
                break;
        }
    }
}
