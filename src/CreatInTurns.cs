/*
 * Cycles through the first four children of this object in an endless coroutine that starts in
 * Start. Every second one child is activated and tweened over half a second from scale zero to
 * full size. The tween targets are local offsets of +z, +x, -z and -x in turn, while the previous
 * child is hidden and reset to scale zero at the parent's origin. The object needs at least four
 * children, or GetChild throws.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreatInTurns : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(CreatShields());
    }
    void Update()
    {
     
    }

    IEnumerator CreatShields()
    {
        // The loop never ends: the i == 4 branch sets i back to -1 and the for's i++ turns that
        // into 0, so the order runs 0, 1, 2, 3, 4 forever.
        for (int i = 0; i < 5; i++)
        {

            if (i == 0)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                // Child 3 is shrunk to zero before the first cycle, so only child 0 grows into
                // view at the start.
                transform.GetChild(3).transform.localScale = Vector3.zero;
                transform.GetChild(3).transform.localPosition = Vector3.zero;
                transform.GetChild(i).transform.DOScale(new Vector3(1, 1, 1), 0.5f);

                transform.GetChild(i).transform.DOLocalMove(new Vector3(0, 0, 1), 0.5f);

            }

            else if (i == 4)
            {
                // Child 0 is reactivated at scale zero; the next step, i = 0, grows it again.
                transform.GetChild(i - 1).gameObject.SetActive(false);

                transform.GetChild(0).transform.localScale = Vector3.zero;
                transform.GetChild(0).transform.localPosition = Vector3.zero;
                transform.GetChild(0).gameObject.SetActive(true);
                i = -1;
                //循环起始创建
            }
            else if (i < 4)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                // i is at least 1 in this branch, so i - 1 is always a valid child index.
                transform.GetChild(i - 1).gameObject.SetActive(false);


                //创建Red
                switch (i)
                {
                    case 1:
                        transform.GetChild(i).transform.DOLocalMove(new Vector3(1, 0, 0), 0.5f);
                        transform.GetChild(i).transform.DOScale(new Vector3(1, 1, 1), 0.5f);

                        transform.GetChild(i - 1).transform.localScale = Vector3.zero;
                        transform.GetChild(i - 1).transform.localPosition = Vector3.zero;
                        break;

                    case 2:
                        transform.GetChild(i).transform.DOLocalMove(new Vector3(0, 0, -1), 0.5f);
                        transform.GetChild(i).transform.DOScale(new Vector3(1, 1, 1), 0.5f);

                        transform.GetChild(i - 1).transform.localScale = Vector3.zero;
                        transform.GetChild(i - 1).transform.localPosition = Vector3.zero;
                        break;

                    case 3:
                        transform.GetChild(i).transform.DOLocalMove(new Vector3(-1, 0, 0), 0.5f);
                        transform.GetChild(i).transform.DOScale(new Vector3(1, 1, 1), 0.5f);

                        transform.GetChild(i - 1).transform.localScale = Vector3.zero;
                        transform.GetChild(i - 1).transform.localPosition = Vector3.zero;
                        break;

                    default:
                        break;

                }

            }
            // A one-second step with 0.5-second tweens: each child finishes growing halfway
            // through its turn and then stays still until the next step.
            yield return new WaitForSeconds(1f);
        }
   
    }

}
