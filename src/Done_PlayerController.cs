/*
 * Drives the player ship and keeps it inside the Done_Boundary box. Start sets controlMode from
 * the platform: 1 on Android, 0 everywhere else. FixedUpdate runs the single-finger drag in
 * FingerMove only when controlMode is 0 and canMove is true. Update then clamps the local x and z
 * each frame. CameraMove pans the transform while the middle mouse button is held.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Done_PlayerController : MonoBehaviour
{
    public float speed;
    public float tilt;
    public Done_Boundary boundary;
    public Button switchButton;

    [Header("操纵方式 0 代表摇杆 1代表触摸")]
    public int controlMode;
    public GameObject shot;

    void Start()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                controlMode = 1;
                break;
            default:
                controlMode = 0;
                break;
        }
    }
    //玩家移动边界处理
    void Update()
    {
        // Each axis is checked separately on the shared vec, so an x clamp and a z clamp in the
        // same frame combine. For example, with xMax 6, a position of (7, 0, 3) becomes (6, 0, 3).
        // Any clamp also resets the rotation to identity.
        Vector3 vec = transform.localPosition;
        if (transform.localPosition.x >= boundary.xMax)
        {
            vec = new Vector3(boundary.xMax, vec.y, vec.z);
            transform.localPosition = vec;
            transform.rotation = Quaternion.identity;
        }
        if (transform.localPosition.x <= boundary.xMin)
        {
            vec = new Vector3(boundary.xMin, vec.y, vec.z);
            transform.localPosition = vec;
            transform.rotation = Quaternion.identity;
        }
        if (transform.localPosition.z >= boundary.zMax)
        {
            vec = new Vector3(vec.x, vec.y, boundary.zMax);
            transform.localPosition = vec;
            transform.rotation = Quaternion.identity;
        }
        if (transform.localPosition.z <= boundary.zMin)
        {
            vec = new Vector3(vec.x, vec.y, boundary.zMin);
            transform.localPosition = vec;
            transform.rotation = Quaternion.identity;
        }
    }
    //飞船运动完成事件
    public void OnMoveEnd()
    {
        // Needs a Rigidbody on this object; stopping its velocity and recentring the shot child
        // leaves the ship at rest.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        shot.transform.localPosition = new Vector3(0, 0, 0);
    }

    public bool canMove = true;
    float runSpeed = 2f;
    #region 摇杆操纵
    void FixedUpdate()
    {
        if (controlMode == 0 && canMove)
        {
            FingerMove();
        }
    }
    #endregion

    #region 相机跟随
    private void CameraMove()
    {
        // PreMouseMPos is reset to zero on release, so the x <= 0 check seeds it on the first held
        // frame and the first delta is zero.
        if (Input.GetMouseButton(2))
        {
            if (PreMouseMPos.x <= 0)
            {
                PreMouseMPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            }
            Vector3 m = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            Vector3 v = m - PreMouseMPos;
            // The pan moves opposite to the mouse at 0.1 units per pixel.
            v = -v * 0.1f;
            transform.Translate(v);
            PreMouseMPos = m;
        }
        else
        {
            PreMouseMPos = new Vector3(0, 0, 0);
        }
    }
    #endregion


    #region TouchManager

    private Vector3 currentPan;
    private bool longTouch;
    Vector2 oldPos1;
    Vector2 oldPos2;
    private Vector3 PreMouseMPos;
    private float x;
    private float y;

    //处理移动或旋转
    void FingerMove()
    {
        // Only a single touch is handled; zero touches or two or more touches do nothing.
        if (Input.touchCount <= 0)
        {
            return;
        }
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    // A new touch records its position, recentres the shot and flattens the ship
                    // onto y = 0.
                    currentPan = Input.touches[0].position;
                    shot.transform.localPosition = new Vector3(0, 0, 0);
                    GetComponent<Transform>().position = new Vector3(GetComponent<Transform>().position.x, 0, GetComponent<Transform>().position.z);
                }
                if (Input.touches[0].phase == TouchPhase.Moved)
                {
                    Debug.LogError("当前的移动位置为 x为:" + Input.touches[0].deltaPosition.x + " z为 " + Input.touches[0].deltaPosition.y);

                    // Moves opposite to the finger in local space, with screen y mapped to z.
                    // Called from FixedUpdate, Time.deltaTime is the fixed step, so a 10-pixel x
                    // drag at 0.02 moves -0.079 on x.
                    transform.Translate(new Vector3(-Input.touches[0].deltaPosition.x * Time.deltaTime * 0.395f, 0, -Input.touches[0].deltaPosition.y * Time.deltaTime * 0.395f));
                    shot.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
        }
    }
    #endregion


}
