/*
 * Jitters a camera's viewport while isshakeCamera is true, then restores the full-screen rect and
 * resets the timers for the next shake.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    float shakeTime;//设置震动时长
    float frameTime;
    float fps = 20; // frame rate for changing the camera position 
    float shakeDelta = 0.0050f;//震动幅度

    public Camera cam;

    public bool isshakeCamera;
    void Start()
    {
        //开始记录震动时间
        shakeTime = 0.5f;//设置震动时间时长
        fps = 20;//震动帧率
        frameTime = 0.03f;
        shakeDelta = 0.0050f;//震动幅度
    }
    void Update()
    {
        //震动过程中摄影机不断偏离初始位置达到震动效果
        if (isshakeCamera)
        {
            if (shakeTime > 0)
            {
                shakeTime -= Time.deltaTime;
                // The shake also ends early once gameController.isGameDOne is true; this needs a
                // Done_Destory_Ship_Boundary component on the same GameObject, and it is fetched
                // every frame.
                if (shakeTime <=0f || gameObject.GetComponent<Done_Destory_Ship_Boundary>().gameController.isGameDOne)
                {

                    //震动结束后摄影机回归初始位置
                    isshakeCamera = false;
                    cam.rect=new Rect(0f, 0f, 1f, 1f);
                    // Later shakes last 1 second, while the first lasts 0.5 seconds, as set in
                    // Start.
                    shakeTime = 1f;//设置震动时间时长
                    fps = 20;//震动帧率
                    frameTime = 0.03f;
                    shakeDelta = 0.0050f;//震动幅度          
                }
                else
                {
                    //使用Time.deltaTime能保证物体在不同电脑、手机等设备中移动速度一致解决同一套游戏代码在不同设备速度差异的问题，游戏开发必用
                    frameTime += Time.deltaTime;
                    // With fps 20, the viewport moves at most once every 0.05 s, and each move
                    // offsets x and y by a random amount within ±0.005 of the screen.
                    if (frameTime > 1.0 / fps)
                    {
                        frameTime = 0;
                        //shakeDelta为幅度，(-1f + 2f * Random.value)为随机方向偏离初始位置一定距离（幅度），达到震动效果
                        cam.rect = new Rect(shakeDelta * (-1f + 2f * Random.value), shakeDelta * (-1f + 2f * Random.value), 1, 1);
                    }
                }

            }
        }
    }
}
