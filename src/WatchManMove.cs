using UnityEngine;

public class WatchManMove : MonoBehaviour {
    private GameObject markPoint;

    public float distance;
    // Use this for initialization
    void Start () {
        markPoint = GameObject.Find("markPoint");
    }

    // Update is called once per frame
    void Update () {
        transform.position = Vector3.MoveTowards(transform.position, markPoint.transform.position, distance);
    }
}
