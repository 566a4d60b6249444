/*
 * Turns a card of the battle preparation between its two faces: the card under Bottom/Back that
 * this sits on, and the child of the same name under Bottom/Positive. ToFront and ToBack turn the
 * shown face edge-on, swap the faces, and turn the other face back flat.
 */
using System.Collections;
using UnityEngine;

public class CardRoateController : MonoBehaviour
{
    //翻一半所用的时间
    public float turnTime = 0.25f;

    public IEnumerator ToFront()
    {
        yield return Turn(transform, GetPositive());
    }

    public IEnumerator ToBack()
    {
        yield return Turn(GetPositive(), transform);
    }

    private Transform GetPositive()
    {
        return transform.parent.parent.Find("Positive").Find(name);
    }

    private IEnumerator Turn(Transform from, Transform to)
    {
        for (float time = 0; time < turnTime; time += Time.deltaTime)
        {
            from.localEulerAngles = new Vector3(0, 90 * time / turnTime, 0);
            yield return null;
        }
        from.localEulerAngles = Vector3.zero;
        from.gameObject.SetActive(false);
        to.gameObject.SetActive(true);
        for (float time = turnTime; time > 0; time -= Time.deltaTime)
        {
            to.localEulerAngles = new Vector3(0, 90 * time / turnTime, 0);
            yield return null;
        }
        to.localEulerAngles = Vector3.zero;
    }
}
