/*
 * One guide step's UI: the object that the step shows, which is tapped to go on, and the text
 * under it.
 */
using TMPro;
using UnityEngine;

public class GuideUIList
{
    public GameObject guideObj;
    public TextMeshProUGUI guideText;

    public GuideUIList(GameObject guideObj)
    {
        this.guideObj = guideObj;
        Transform text = guideObj.transform.Find("text");
        if (text != null)
        {
            guideText = text.GetComponent<TextMeshProUGUI>();
        }
    }
}
