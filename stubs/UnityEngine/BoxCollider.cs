// Stand-in for Unity's UnityEngine.BoxCollider: a box (center, size, in the object's local space) whose
// axis-aligned world bounds answer Physics.Raycast. Contacts are not detected.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Hits the world bounds of the box from outside, as Unity does not report a ray starting inside.</summary>
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 min;
            Vector3 max;
            // Tests the axis-aligned bounds of the box's transformed corners, so a rotated box is
            // hit anywhere inside those wider bounds. Unity instead tests the rotated box itself
            // and gives normals of its rotated faces.
            GetWorldBounds(out min, out max);

            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] low = { min.x, min.y, min.z };
            float[] high = { max.x, max.y, max.z };
            float enter = float.NegativeInfinity;
            float leave = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1E-12f)
                {
                    if (origin[i] < low[i] || origin[i] > high[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (low[i] - origin[i]) / direction[i];
                float t2 = (high[i] - origin[i]) / direction[i];
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    axis = i;
                    sign = direction[i] > 0f ? -1f : 1f;
                }
                leave = Math.Min(leave, t2);
            }
            if (axis < 0 || enter > leave || enter < 0f || enter > maxDistance)
            {
                return false;
            }
            Vector3 normal = Vector3.zero;
            if (axis == 0)
            {
                normal.x = sign;
            }
            else if (axis == 1)
            {
                normal.y = sign;
            }
            else
            {
                normal.z = sign;
            }
            hitInfo.point = ray.GetPoint(enter);
            hitInfo.normal = normal;
            hitInfo.distance = enter;
            return true;
        }

        /// <summary>Axis-aligned world bounds of the box's eight corners, through the transform hierarchy.</summary>
        internal void GetWorldBounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            max = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
            Vector3 half = size * 0.5f;
            for (int corner = 0; corner < 8; corner++)
            {
                Vector3 local = center + new Vector3(
                    (corner & 1) == 0 ? -half.x : half.x,
                    (corner & 2) == 0 ? -half.y : half.y,
                    (corner & 4) == 0 ? -half.z : half.z);
                Vector3 world = transform.TransformPoint(local);
                min = new Vector3(Math.Min(min.x, world.x), Math.Min(min.y, world.y), Math.Min(min.z, world.z));
                max = new Vector3(Math.Max(max.x, world.x), Math.Max(max.y, world.y), Math.Max(max.z, world.z));
            }
        }
    }
}
