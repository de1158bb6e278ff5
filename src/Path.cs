/*
 * Stores a list of control points and samples it as a piecewise-linear path: the integer part of t
 * picks the segment, and the fraction blends between that segment's two ends.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace CyteRix
{
    class Path
    {
        private List<Vector2> m_ControlPts = new List<Vector2>(2);
        private List<Vector2> m_Sizes = new List<Vector2>(2);
        public Path(Vector2 start, Vector2 end)
        {
            m_ControlPts.Add(start);
            m_ControlPts.Add(end);
        }
        public void AppendPoint(Vector2 pathPoint)
        {
            m_ControlPts.Add(pathPoint);
        }
        public Vector2 GetPointOnPath(float t)
        {
            // Clamping to just under Count-1 keeps controlPt1+1 inside the list. With three
            // points, t=5 becomes 1.999, which is segment 1 at fraction 0.999.
            t = MathHelper.Clamp(t, 0, m_ControlPts.Count - 1.001f);
            int controlPt1 = (int)t;
            float t1 = t - controlPt1;
            return (1 - t1) * m_ControlPts[controlPt1] + t1 * m_ControlPts[controlPt1 + 1];
        }
    }
}
