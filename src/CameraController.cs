/*
 * Treats the camera's height as its zoom level. The public distance field holds the height and is
 * copied into the camera's y whenever it changes. The pinch handler and the two step methods
 * called by zoom buttons change it. Other handlers pan with the middle mouse button or one finger,
 * or move the camera along its view axis with the scroll wheel. Start places the camera at (0,
 * distance, 5).
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Height in world units, changed in steps of 0.5. Starting from 20, every step lands exactly
    /// on a multiple of 0.5, which is what lets the exact tests against 14 and 48 match.
    /// </summary>
    public float distance=20;
    private Vector2 oldPos1;
    private Vector2 oldPos2;
    private Vector3 PreMouseMPos;
    private Vector3 currentPan;

    //高度、X轴变化量是我们计算后得到的结果
    private float x, y;
    public Camera camera;
    public Button findShipButton;
    private bool longTouch = false;
    // Use this for initialization
    void Start()
    {
        currentPan = transform.position;
        camera.transform.position = new Vector3(0, distance, 5);
    }

    void Update()
    {
        MouseScrollWheel();
        CameraMove();
        FingerMove();
    }

    /// <summary>
    /// 滚轮动态变化摄像机高度，相当于模拟缩放
    /// </summary>
    private void MouseScrollWheel()
    {
        // Scrolling forward is refused once the camera is below height 14, and scrolling back once
        // it is above 48. For example, an axis value of 0.1 at 0.02 s per frame moves 0.1 × 0.02 ×
        // 500 = 1 unit along the camera's forward axis.
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                if (camera.transform.position.y < 14)
                {
                    return;
                }

                camera.transform.Translate(new Vector3(0, 0,Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * 500));
            }
            else
            {
                if (camera.transform.position.y > 48)
                {
                    return;
                }
                camera.transform.Translate(new Vector3(0, 0,Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * 500));
            }
        }
    }
    /// <summary>
    /// 鼠标中键移动摄像机
    /// </summary>
    private void CameraMove()
    {
        if (Input.GetMouseButton(2))
        {
            // A zero x in PreMouseMPos means there is no previous sample. The first held frame
            // only records the position, and later frames move by the difference. Releasing the
            // button resets it to zero.
            if (PreMouseMPos.x > 0)
            {
                Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                Vector3 offset = v - PreMouseMPos;

                // Negated and scaled to a tenth, so dragging the mouse 20 pixels right shifts the
                // camera 2 units left along its own x axis.
                offset = -offset * 0.1f;

                camera.transform.Translate(offset);

                PreMouseMPos = v;
            }
            else
            {
                PreMouseMPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            }
        }
        else
        {
            PreMouseMPos = new Vector3(0, 0, 0); ;
        }
    }
    /// <summary>
    /// 手机移动摄像机，缩放摄像机
    /// </summary>
    private void FingerMove()
    {
        //没有触摸，就是没有发生触屏事件.
        if (Input.touchCount <= 0)
        {
            return;
        }

        //单手指拖动.
        if (Input.touchCount == 1)
        {
            //触摸移动状态时候，进行拖动.
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ////最开始是 开始触屏状态的时候，开始计算第一个触摸点的位置.
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    currentPan = Input.touches[0].position;
                }
                //只有在 触摸移动状态的时候，才不断的计算 触摸位置的变化量.
                if (Input.touches[0].phase == TouchPhase.Moved)
                {                  
                    // Moves the camera opposite to the finger's per-frame delta, scaled by 0.7
                    // times the frame time.
                    camera.transform.Translate(new Vector3(-Input.touches[0].deltaPosition.x * Time.deltaTime * 0.7f, -Input.touches[0].deltaPosition.y * Time.deltaTime * 0.7f, 0));
                }
            }
        }
        //双手指拖动.
        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Vector2 newPos1 = Input.GetTouch(0).position;
                    Vector2 newPos2 = Input.GetTouch(1).position;


                    // Spreading the fingers lowers the camera by 0.5 and pinching raises it,
                    // stopping at 14 and 48. For example, at distance 20 a pinch gives 20.5 and
                    // the camera's y follows. The previous positions are updated on every
                    // two-finger move.
                    if (distance <= 48 && distance >= 14)
                    {
                         if (isEnlarge(oldPos1, oldPos2, newPos1, newPos2))
                            {
                                if (distance != 14)
                                {
                                    distance -= 0.5f;
                                }
                            }
                            else
                            {
                                if (distance != 48)
                                {
                                    distance += 0.5f;
                                }

                            }
                            camera.transform.position = new Vector3(camera.transform.position.x, distance, camera.transform.position.z);

                    }
                    oldPos1 = newPos1;
                    oldPos2 = newPos2;
                }
            }
        }
    }
    /// <summary>
    /// 放大手势 即两点距离越来越大
    /// </summary>
    /// <param name="oP1">旧点1</param>
    /// <param name="oP2">旧点2</param>
    /// <param name="nP1">新点1</param>
    /// <param name="nP2">新点2</param>
    /// <returns>两点距离变大时为真</returns>
    private bool isEnlarge(Vector3 oP1, Vector3 oP2, Vector3 nP1, Vector3 nP2)
    {
        //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势  
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));

        // Equal spacing counts as not enlarging, so a two-finger move with unchanged spacing
        // raises the camera.
        if (leng1 < leng2)
        {
            return true;
        }

        else
        {
            return false;
        }
    }

    /// <summary>
    /// Raises the camera by 0.5 with no range check. CameraLongPressController decides when this
    /// may be called.
    /// </summary>
    public void AddCameraDistance()
    {
        distance += 0.5f;
        camera.transform.position = new Vector3(camera.transform.position.x, distance, camera.transform.position.z);
    }
    /// <summary>
    /// Lowers the camera by 0.5, also unclamped.
    /// </summary>
    public void AverageCameraDistance()
    {
        distance -= 0.5f;
        camera.transform.position = new Vector3(camera.transform.position.x, distance, camera.transform.position.z);
    }

}
