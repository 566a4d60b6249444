/*
 * Grows the object to scale 4 over two seconds with DOTween and destroys it after 1.5 seconds,
 * before the tween finishes.
 */
using DG.Tweening;
using UnityEngine;

public class Explosioning : MonoBehaviour
{
    float existTime;

    // Start is called before the first frame update
    void Start()
    {
        transform.DOScale(new Vector3(4f, 4f, 4f),2f);
    }

    // Update is called once per frame
    void Update()
    {
        existTime += Time.deltaTime;
        if(existTime > 1.5)
        {
            Destroy(this.gameObject);
        }
    }
}
