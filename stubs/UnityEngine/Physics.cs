// Stand-in for Unity's UnityEngine.Physics: Raycast tests the ray against the world bounds of every
// enabled BoxCollider on an active object and reports the nearest hit. Nothing else is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            IReadOnlyList<Component> boxes = EngineHost.FindAll(typeof(BoxCollider));
            foreach (Component component in boxes)
            {
                BoxCollider box = (BoxCollider)component;
                RaycastHit hit;
                if (box.enabled && box.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }
    }
}
