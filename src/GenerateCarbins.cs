/*
 * Holds a 117-row, three-column integer table; nothing runs per frame.
 */
using UnityEngine;

public class GenerateCarbins : MonoBehaviour
{
    void Start()
    {
    }
    //117
    //行
    public int[,] carbinIndex = new int[117, 3];
    void Update()
    {
    }
}
