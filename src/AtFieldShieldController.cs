/*
 * Pops a shield piece out from its parent each time the object is enabled. It first snaps the
 * piece to the parent's origin at zero scale. DOTween then grows it to full size while sliding it
 * one unit outward over half a second. The object's name picks the direction, so pieces named
 * LEFT, TOP, RIGHT and BOTTOM fan out along the parent's local x and z axes.
 */
using DG.Tweening;
using UnityEngine;

public class AtFieldShieldController : MonoBehaviour
{

    private void OnEnable()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        this.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        // Any other name matches no case, so the piece stays collapsed at zero scale.
        switch(this.gameObject.name)
        {
            case "LEFT":
                {
                    this.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f);
                    this.transform.DOLocalMove(new Vector3(-1.0f, 0.0f, 0.0f), 0.5f);
                }
                break;
            case "TOP":
                {
                    this.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f);
                    this.transform.DOLocalMove(new Vector3(0.0f, 0.0f, 1.0f), 0.5f);
                }
                break;
            case "RIGHT":
                {
                    this.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f);
                    this.transform.DOLocalMove(new Vector3(1.0f, 0.0f, 0.0f), 0.5f);
                }
                break;
            case "BOTTOM":
                {
                    this.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f);
                    this.transform.DOLocalMove(new Vector3(0.0f, 0.0f, -1.0f), 0.5f);
                }
                break;
        }
    }

    private void Update()
    {

    }
}
