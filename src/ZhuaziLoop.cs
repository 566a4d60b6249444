using UnityEngine;
using DG.Tweening;

public class ZhuaziLoop : MonoBehaviour {
    // Use this for initialization
    void Start () {

        transform.Find("zhuazi").transform.DOLocalMove(new Vector3(93f, 0, 0), 1.5f).SetLoops(-1,LoopType.Yoyo);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
