/*
 * Bezier curves for the asteroids' curved paths.
 */
using UnityEngine;

public static class BezierUtils
{
    /// <summary>
    /// 所有控制点的贝塞尔曲线上的点，t 从 0 开始每次加 step，最后一个点 t = 1
    /// </summary>
    public static Vector3[] draw_bezier_curves(Vector3[] points, int count, float step)
    {
        // Rounding turns the step into a whole segment count: step 0.25 gives 4 segments and 5
        // points, and step 0.3 gives round(3.33) = 3 segments.
        int segments = (int) System.Math.Round(1 / step);
        Vector3[] curve = new Vector3[segments + 1];
        for (int i = 0; i <= segments; i++)
        {
            // The last point is pinned to t = 1, so with step 0.3 the points fall at 0, 0.3, 0.6
            // and 1, and the curve ends exactly on points[count - 1].
            curve[i] = GetBezierPoint(points, count, i == segments ? 1f : i * step);
        }
        return curve;
    }

    //de Casteljau：逐层插值直到剩下一个点
    private static Vector3 GetBezierPoint(Vector3[] points, int count, float t)
    {
        Vector3[] temp = new Vector3[count];
        System.Array.Copy(points, temp, count);
        for (int level = count - 1; level > 0; level--)
        {
            for (int i = 0; i < level; i++)
            {
                temp[i] = temp[i] * (1 - t) + temp[i + 1] * t;
            }
        }
        return temp[0];
    }
}
