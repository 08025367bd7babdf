/*
 * Evaluates a quadratic Bezier curve through a start point, a control point and an end point at
 * parameter t.
 */
using UnityEngine;

namespace Framework
{
    public class BezierUtil
    {
        public static Vector3 CalcBezierPoint(Vector3 firstPoint, Vector3 secondPoint, Vector3 thirdPoint, float t)
        {
            // Standard quadratic form: t = 0 gives firstPoint, t = 1 gives thirdPoint, and t = 0.5
            // weights the three points 1/4, 1/2 and 1/4.
            return (1 - t) * (1 - t) * firstPoint + 2 * t * (1 - t) * secondPoint + t * t * thirdPoint;
        }
    } 
}
