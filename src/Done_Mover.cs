/*
 * Moves an asteroid with coroutines that step its position at a constant speed. A straight move
 * heads for a random point at z = -8. A curved move follows the points of a randomly bent Bezier
 * curve held in m_BLine. SetBezierVectors builds the control points by recursively inserting
 * offset points between start and end, then passes them to BezierUtils.draw_bezier_curves.
 * MoveDone_Speed, with a last argument of 1, walks m_BLine one segment at a time, using the shared
 * index field and starting a fresh coroutine per segment. moveCoroutine always holds the latest
 * move so it can be stopped before a new one starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class Done_Mover : MonoBehaviour
{
    /// <summary>
    /// Local frame built by BuildMoveMatrix: m_AxisZ points from start to end, and the other two
    /// axes carry the random sideways offsets in RandomPoint.
    /// </summary>
    private Vector3 m_AxisX;
    private Vector3 m_AxisY;
    private Vector3 m_AxisZ;
    /// <summary>
    /// Full start-to-end distance of the current curve, kept so RandomPoint can stop subdividing at
    /// 30% of it.
    /// </summary>
    private float m_OriLength;
    private List<Vector3> m_PointList;
    /// <summary>
    /// Curve points the object visits in order, with index as the current position in this array.
    /// </summary>
    private Vector3[] m_BLine;
    private float length;
    Vector3 _explosionPosition;
    private int index;
    float des;
    private int lineTag;//判断lint type

    private bool explosionTag;
    private bool canMove;

    void Start()
    {
        if (ConstantManager.GetSuitableNumber(new int[]{6,2,3,1,1,1}) > 6)
        {
            explosionTag = true;
        }
    }

    //创建一个陨石贝塞尔曲线
    public void AsteroidStartMove()
    {
        // StopAllCoroutines also cancels a pending DesooryIt countdown started on this component,
        // not only the current move.
        StopAllCoroutines();
        // Random.Range with int arguments excludes the upper bound, so the target x is one of 0,
        // 1, 2 or 3.
        Vector3 endPosition = new Vector3(Random.Range(0, 4), 0, -8);
        moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, endPosition, randomSpeed, 0));
    }

    public void GenerateAsteroid()
    {
        int moveType = ConstantManager.GetSuitableNumber(new int[] { 30000, 10000, 15000, 5000, 5000, 5000 });
        moveType = 0;
        Vector3 endPosition = new Vector3(Random.Range(0, 4), 0, -8);

        switch (moveType)
        {
            case 0:
                moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, endPosition, randomSpeed, 0));
                break;
            case 1:
                moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, endPosition, Random.Range(1f, 6f) * Time.deltaTime * 50, 0));
                break;
            case 2:
                SetBezierVectors(new Vector3(Random.Range(-2, 2), 0, -8));
                //生成一条贝塞尔曲线
                this.endPosition = m_BLine[index];
                moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, this.endPosition, Random.Range(1f, 6f) * Time.deltaTime * 50, 1f));
                break;
            case 3:
                SetBezierVectors(new Vector3(Random.Range(-2, 2), 0, -8));
                //生成一条贝塞尔曲线
                this.endPosition = m_BLine[index];
                moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, this.endPosition, Random.Range(1f, 6f) * Time.deltaTime * 50,1f));
                break;
            case 4:
                moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, endPosition, Random.Range(1f, 6f) * Time.deltaTime * 50,0));
                break;
            case 5:
                moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, endPosition, Random.Range(1f, 6f) * Time.deltaTime * 50, 0));
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// Restarts the path from the first curve point: stops the running move, resets index to 0,
    /// builds a new curve to the target and starts the chained segment walk (flag 1).
    /// </summary>
    public void GenerateTargertPisition(Vector3 targertPosition)
    {
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }
        index = 0;
        SetBezierVectors(targertPosition);
        Debug.LogError("生成贝塞尔曲线的个数为：" + m_BLine.Length);
        endPosition = m_BLine[index];
        // The speed is drawn once per segment; at 50 fps (deltaTime 0.02) Random.Range(1f, 6f) *
        // 0.02 * 50 gives 1 to 6 units per second.
        moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, endPosition, Random.Range(1f, 6f) * Time.deltaTime * 50,1f));
    }

    /// <summary>
    /// Latest running move coroutine; segment chaining overwrites it, so stopping it always stops
    /// the segment in progress.
    /// </summary>
    public Coroutine moveCoroutine;
    //使用协程做线性匀速运动 speed是速度
    public float randomSpeed;
    /// <summary>
    /// frac is elapsed time times speed over distance. With length 4 and speed 2, the move takes 2
    /// seconds. Vector3.Lerp clamps frac to 1, so the last frame lands exactly on endPos. A
    /// zero-length move skips the loop. The last parameter acts as a flag: 1 continues along
    /// m_BLine, anything else ends the move here.
    /// </summary>
    IEnumerator MoveDone_Speed(Vector3 startPos, Vector3 endPos, float speed, float deltaTime)
    {
        float startTime = Time.time;
        float length = Vector3.Distance(startPos, endPos);
        float frac = 0;

        if (length != 0)
        {
            while (frac < 1)
            {
                float distCovered = (Time.time - startTime) * speed;

                // Calcula la fraccion de la distancia que se ha movido
                frac = distCovered / length;

                // Aplica la interpolacion lineal
                transform.position = Vector3.Lerp(startPos, endPos, frac);
                yield return null;
            }
        }
        //曲线插值移动
        if (deltaTime == 1f)
        {

            // Advances the shared index and starts the next segment from this segment's end. The
            // current coroutine then runs to completion, so only the newest one keeps moving the
            // object.
            index = index + 1;
            if (m_BLine.Length > index)
            {
                startPos = endPos;
                endPos = m_BLine[index];
                moveCoroutine = StartCoroutine(MoveDone_Speed(startPos, endPos, Random.Range(1f, 6f) * Time.deltaTime * 50, 1f));

            }
            //最后一个销毁
            if (transform.localPosition == m_BLine[m_BLine.Length - 1])
            {
                Destroy(gameObject);
            }
        }
    }
    public bool boundryTag;
    void Update()
    {
        if(boundryTag)
        {
            // Fires once per boundryTag: leaving the x range -2 to 7 clears the flag and sends the
            // object straight toward z = -8.
            if (transform.localPosition.x <= -2 || transform.localPosition.x >= 7)
            {
                if (moveCoroutine != null)
                {
                    StopCoroutine(moveCoroutine);
                }
                boundryTag = false;
                moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, new Vector3(Random.Range(0, 4), 0, -8), Random.Range(1f, 6f) * Time.deltaTime * 50, 0));
            }
        }

    }

    #region 贝塞尔曲线移动
    private Vector3 endPosition;
    /// <summary>
    /// m_OriLength must be set before RandomPoint runs, because RandomPoint uses it as its stop
    /// threshold. The list is ordered start, inserted points, end.
    /// </summary>
    void SetBezierVectors(Vector3 end)
    {
        m_PointList = new List<Vector3>();
        var start = transform.localPosition;
        m_OriLength = Vector3.Distance(start, end);
        //建立移动矩阵
        BuildMoveMatrix(start, end);

        m_PointList.Add(start);
        //塞入随机点
        RandomPoint(start, end, m_OriLength);
        m_PointList.Add(end);
        //根据曲线点列绘制曲线


        m_BLine = BezierUtils.draw_bezier_curves(m_PointList.ToArray(), m_PointList.Count, 0.005f);
    }

    /// <summary>
    /// Evaluates (1-t)²·p0 + 2(1-t)t·p1 + t²·p2. At t = 0.5 this gives 0.25·p0 + 0.5·p1 + 0.25·p2.
    /// </summary>
    static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        Vector3 p = uu * p0;
        p += 2 * u * t * p1;
        p += tt * p2;
        return p;
    }

    /// <summary>
    /// Samples t = i/segmentNum for i from 1 to segmentNum, so the start point is left out and the
    /// last entry equals endPoint. With 4 segments, t is 0.25, 0.5, 0.75 and 1; a segmentNum of 0
    /// yields an empty array.
    /// </summary>
    public static Vector3[] GetBeizerList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
        var path = new Vector3[segmentNum];
        for (int i = 1; i <= segmentNum; i++)
        {
            var t = (float)i / segmentNum;
            var pixel = CalculateCubicBezierPoint(t, startPoint, controlPoint, endPoint);
            path[i - 1] = pixel;
            Debug.Log(path[i - 1]);
        }
        Debug.LogError("end生成的点的数量是：" + path.Length);
        return path;
    }

    //建立移动矩阵
    void BuildMoveMatrix(Vector3 start, Vector3 end)
    {
        // For a move along (0, 0, -1), yAxis is (1, 0, 0) and the cross product gives xAxis (0,
        // -1, 0). When the direction has no z component, yAxis falls back to Vector3.forward.
        Vector3 zAxis = (end - start).normalized;
        Vector3 yAxis;
        yAxis = zAxis.z != 0 ? new Vector3(1, 0, -(zAxis.x + zAxis.y) / zAxis.z).normalized : Vector3.forward;
        Vector3 xAxis = Vector3.Cross(zAxis, yAxis).normalized;
        m_AxisX = xAxis;
        m_AxisY = yAxis;
        m_AxisZ = zAxis;
    }
    //塞入随机点
    void RandomPoint(Vector3 start, Vector3 end, float length)
    {
        //防止劣质曲线
        if (length <= m_OriLength * 0.3f)
        {
            // Stops subdividing once a piece is at most 30% of the full distance; with an original
            // length of 10, pieces of 3 or less get no further point.
            return;
        }
        // Places a point 20% to 80% of the way along the piece, then shifts it by up to ±30% of
        // the piece length along m_AxisX and m_AxisY.
        float forward = Random.Range(length * 0.2f, length * 0.8f);
        Vector3 randomPoint = (end - start).normalized * forward + start;
        randomPoint += m_AxisX * Random.Range(-0.3f * length, 0.3f * length) + m_AxisY *
            Random.Range(-0.3f * length, 0.3f * length);
        // Recursing into the left piece before adding the point, and into the right piece after,
        // keeps m_PointList ordered from start to end.
        RandomPoint(start, randomPoint, Vector3.Distance(start, randomPoint));
        m_PointList.Add(randomPoint);
        RandomPoint(randomPoint, end, Vector3.Distance(randomPoint, end));
    }

    public void DesotryItSelf()
    {
        StartCoroutine(DesooryIt());
    }
    IEnumerator DesooryIt()
    {

        // Three one-second waits, so the object is destroyed about 3 seconds after DesotryItSelf
        // is called.
        for (int i = 0; i < 3; i++)
        {

            yield return new WaitForSeconds(1f);
        }
        Destroy(gameObject);
    }

    #endregion

    /// <summary>
    /// Straight move to the caller's point at randomSpeed, with no curve chaining; the endPosition
    /// parameter hides the field of the same name.
    /// </summary>
    public void GenerateAsteroidGuide(Vector3 endPosition)
    {
        int moveType = ConstantManager.GetSuitableNumber(new int[] { 30000, 10000, 15000, 5000, 5000, 5000 });
        moveType = 0;
        switch (moveType)
        {
            case 0:
                moveCoroutine = StartCoroutine(MoveDone_Speed(transform.localPosition, endPosition, randomSpeed, 0));
                break;
            default:
                break;

        }
    }
}
