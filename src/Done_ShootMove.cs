/*
 * Throws a shield out from the player and brings it back. OnEnable takes the heading from the
 * first child's y angle and parents the object to "playerPos". It uses "shipshow" as the player if
 * that object exists, with speed 0.1, and "Done_Player" otherwise. For the first 6 seconds of
 * existTime, MoveWithShoot flies it outward until 10 units away and then homes it back. After
 * that, Update pulls it in, parents it to the player, disables this component and destroys
 * playerPos.
 */
using UnityEngine;

public class Done_ShootMove : MonoBehaviour
{
    private float angel;
    private float x;
    private float z;
    public float speed;

    //计时器
    public float timeCount;

    public GameObject player;

    public float iniSpeed;

    public GameObject shield;
    //盾牌发射后的不能被击中的时间
    public float invincibleTime;
    //监测物体是多少时间后即将消失
    public float existTime;
    //playerPos
    private GameObject playerPos;
    public GameObject shieldParent;

    public int playerLeftHitSize;

    private Done_GameController GameController;

    bool back = false;

    void OnEnable()
    {
        //获取shield 发射前的角度
        shield = transform.GetChild(0).gameObject;
        // The heading comes from the y angle: 0° gives (0, 1) on x and z, and 90° gives (1, 0).
        angel = shield.transform.eulerAngles.y;
        //计算速度
        x = Mathf.Sin(Mathf.Deg2Rad * angel);
        z = Mathf.Cos(Mathf.Deg2Rad * angel);

        playerPos = GameObject.Find("playerPos");
        transform.parent = playerPos.transform;
        if (GameObject.Find("shipshow") != null)
        {
            player = GameObject.Find("shipshow");
            speed = 0.1f;
        }
        else
        {
            player = GameObject.Find("Done_Player");
        }
    }

    void Update()
    {
        if(playerPos == null)
        {
            playerPos = GameObject.Find("playerPos");
        }
        existTime += Time.deltaTime;

        //生成时间小于6秒时移动
        if (existTime < 6)
        {
            MoveWithShoot();
        }
        #region 回归
        if(existTime > 6)
        {
            if (player == null)
            {
                Destroy(playerPos);
            }
            else if(Vector3.Distance(gameObject.transform.position, player.transform.position) > 0.5)
            {
                // Homing moves 0.1 units per frame and is not scaled by deltaTime.
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 0.1f);
            }
            else if(Vector3.Distance(gameObject.transform.position, player.transform.position) < 0.5)
            {
                transform.parent = player.transform;
                transform.position = player.transform.position;
                GetComponent<Done_ShootMove>().enabled = false;
                // Resetting back and existTime lets a later re-enable start a fresh throw.
                back = false;
                existTime = 0;
                
                Destroy(playerPos.gameObject);
            }
        }
        #endregion
    }

    void MoveWithShoot()
    {
            if (player != null)
            {
                if (!back)
                {
                    if ( Vector3.Distance(gameObject.transform.position, player.transform.position) < 10 )
                    {
                        transform.Translate(x * speed, 0, z * speed);

                    }
                    else
                    {
                        back = true;
                    }
                }
                else if (back && player != null)
                {
                    transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 0.1f);

                    if (Vector3.Distance(gameObject.transform.position, player.transform.position) < 0.5)
                    {
                        transform.position = player.transform.position;
                        back = false;
                    }
                }
            }
            else
            {
                Destroy(playerPos);
            }

        // While the shield sits within 0.5 of playerPos, the player is tagged "Shield" with speed
        // 0. After 0.8 seconds the tag, speed and counters are restored.
        if (timeCount > 1)
        {
            if (Vector3.Distance(gameObject.transform.position, playerPos.transform.position) < 0.5)
            {
                invincibleTime += Time.deltaTime;
                player.tag = "Shield";
                speed = 0;
                if (invincibleTime > 0.8)
                {
                    player.tag = "Player";
                    invincibleTime = 0;
                    speed = iniSpeed;
                    timeCount = 0;
                    Debug.LogError("进来了么");
                }
            }
                
        }
    }
}
