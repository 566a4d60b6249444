/*
 * Zoom button that changes the linked CameraController's distance by one 0.5 step per click. After
 * being held for more than half a second, it also steps once every frame until the pointer is
 * released. buttonType 0 raises the camera, 1 lowers it, and other values do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CameraLongPressController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public CameraController camera;
    private bool longPressTag;
    private float timePointerDown;
    private readonly float timeLongPress = 0.5f;
    public int buttonType = 0;
    public void OnPointerDown(PointerEventData eventData)
    {
        longPressTag = true;
        timePointerDown = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        longPressTag = false;
    }
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(MoveCamera);
    }

    // Update is called once per frame
    void Update()
    {
        if (longPressTag && Time.time - timePointerDown > timeLongPress)
        {
            MoveCamera();
        }
    }
    private void MoveCamera()
    {
        // Strictly between 14 and 48, either direction is allowed. At 14 only raising is allowed
        // and at 48 only lowering, so holding at 48 with buttonType 0 leaves distance unchanged.
        if (camera.distance<48&& camera.distance>14)
        {
            if (buttonType == 0)
            {
                camera.AddCameraDistance();
            }
            else if (buttonType == 1)
            {
                camera.AverageCameraDistance();
            }
        }
        else
        {
            if (camera.distance==14&&buttonType==0)
            {
                camera.AddCameraDistance();
            }
            else if (camera.distance == 48 && buttonType == 1)
            {
                camera.AverageCameraDistance();
            }
        }
        
    }
}
