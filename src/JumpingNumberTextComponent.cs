/*
 * Counts a score shown in digit images from one value to another. Each child of ImageList is one
 * digit slot; the value is drawn right-aligned, the last slot holding the units.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class JumpingNumberTextComponent : MonoBehaviour
{
    //跳动的总时长
    public float duration = 1f;

    public void Change(int from, int to)
    {
        StopAllCoroutines();
        StartCoroutine(Jumping(from, to));
    }

    private IEnumerator Jumping(int from, int to)
    {
        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            ShowNumber((int) (from + (to - from) * time / duration));
            yield return null;
        }
        ShowNumber(to);
    }

    private void ShowNumber(int value)
    {
        Transform imageList = transform.Find("ImageList");
        for (int i = imageList.childCount - 1; i >= 0; i--)
        {
            imageList.GetChild(i).GetComponent<Image>().sprite =
                Resources.Load<Sprite>("Package/UIImage/Number/" + value % 10);
            value /= 10;
        }
    }
}
