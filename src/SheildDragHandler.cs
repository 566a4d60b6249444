/*
 * Lets the player choose a shield by tapping one of several sibling UI images. OnPointerDown arms
 * the tap and OnPointerExit disarms it. OnPointerClick applies the choice only while the tap is
 * armed and LockTag is false. Applying it shows only this image among its siblings and passes the
 * object's numeric name to the Done_Rotation on the shield's first child.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SheildDragHandler : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerExitHandler,IPointerUpHandler
{

    public GetObjUse GetObjUse;
    /// <summary>
    /// 不讓其他腳本修改這個值(其他腳本改這個值可以從索引來獲取相關的點下的數據，這樣遊戲進行中也不會改變拿到的數據)
    /// </summary>
    bool clickTag =false;
    /// <summary>
    /// 鎖的開啟狀態
    /// </summary>
    private bool lockTag = true;
    /// <summary>
    /// 鎖的開啟狀態屬性
    /// </summary>
    public bool LockTag { get { return lockTag; } set { lockTag = value; } }

    /// <summary>
    /// 拉拉的標記
    /// </summary>
    public GameObject shield;


    /// <summary>
    /// 當前的啟動位置
    /// </summary>
    Vector2 _startMoveVector;
    void Start()
    {
        // Both lookups are by object name and run once in Start, so these objects must already
        // exist in the scene.
        GetObjUse =GameObject.Find("AllNeedObj").GetComponent<GetObjUse>();
        shield =GameObject.Find("Sheilds").gameObject;
    }

    void Update()
    {

        
    }

    #region 滑鼠事件方法
    public void OnPointerExit(PointerEventData eventData)
    {

        clickTag = false;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        clickTag = true;
        _startMoveVector =eventData.position;

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var downGap = eventData.position - _startMoveVector;
        if (clickTag && !lockTag)
        {
            ConstantManager.ClearTransformChild(GetObjUse.shipshowObj.transform.Find("Done_Player").Find("Sheilds"));
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                transform.parent.GetChild(i).GetComponent<Image>().enabled = false;
            }
            transform.GetComponent<Image>().enabled = true;
            if (shield.transform.GetChild(0).GetComponent<Done_Rotation>() != null)
            {
                Debug.LogError("看看值是多少 ： " + transform.name);
                // int.Parse throws FormatException unless this object's name is an integer.
                shield.transform.GetChild(0).GetComponent<Done_Rotation>().ShiledItemID =int.Parse(transform.name);
            }
        }
        else
        {
            transform.GetComponent<Image>().enabled = false;
        }

    }
    #endregion
}
