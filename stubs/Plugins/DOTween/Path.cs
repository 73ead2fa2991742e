// Stand-in for DOTween (Demigiant, DG.Tweening.Plugins.Core.PathCore.Path): a polyline through the
// waypoints, followed at constant speed. Linear paths use the waypoints; CatmullRom paths are sampled with
// `resolution` points per segment.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        #region Fields

        private readonly List<Vector3> mPoints = new List<Vector3>();
        private readonly List<float> mLengths = new List<float>();
        private float mTotalLength;

        internal Vector3[] mWaypoints;
        internal PathType mType;
        internal int mResolution;

        #endregion

        internal Path(PathType type, Vector3[] waypoints, int resolution)
        {
            mType = type;
            mWaypoints = waypoints;
            mResolution = resolution < 1 ? 1 : resolution;
        }

        /// <summary>
        /// Builds the polyline from the start position through the waypoints (back to the start if closed).
        /// </summary>
        internal void Build(Vector3 start, bool closePath)
        {
            List<Vector3> wps = new List<Vector3> { start };
            wps.AddRange(mWaypoints);
            if (closePath)
            {
                wps.Add(start);
            }
            mPoints.Clear();
            mPoints.Add(wps[0]);
            for (int i = 0; i < wps.Count - 1; i++)
            {
                if (mType == PathType.Linear)
                {
                    mPoints.Add(wps[i + 1]);
                    continue;
                }
                Vector3 p0 = wps[i > 0 ? i - 1 : i];
                Vector3 p1 = wps[i];
                Vector3 p2 = wps[i + 1];
                Vector3 p3 = wps[i + 2 < wps.Count ? i + 2 : i + 1];
                for (int s = 1; s <= mResolution; s++)
                {
                    mPoints.Add(CatmullRom(p0, p1, p2, p3, (float)s / mResolution));
                }
            }
            mLengths.Clear();
            mTotalLength = 0f;
            mLengths.Add(0f);
            for (int i = 1; i < mPoints.Count; i++)
            {
                mTotalLength += Vector3.Distance(mPoints[i - 1], mPoints[i]);
                mLengths.Add(mTotalLength);
            }
        }

        /// <summary>
        /// The point at the given share (0..1) of the path's length.
        /// </summary>
        internal Vector3 GetPoint(float share)
        {
            if (mTotalLength <= 0f || share >= 1f)
            {
                return mPoints[mPoints.Count - 1];
            }
            float distance = share * mTotalLength;
            for (int i = 1; i < mPoints.Count; i++)
            {
                if (distance <= mLengths[i])
                {
                    float segment = mLengths[i] - mLengths[i - 1];
                    float t = segment > 0f ? (distance - mLengths[i - 1]) / segment : 1f;
                    return Vector3.Lerp(mPoints[i - 1], mPoints[i], t);
                }
            }
            return mPoints[mPoints.Count - 1];
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;
            return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
        }
    }
}
