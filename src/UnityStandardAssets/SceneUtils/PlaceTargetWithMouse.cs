/*
 * On each left mouse click, casts a ray from the main camera through the cursor and moves this
 * object to the hit point, lifted along the surface normal.
 */
using UnityEngine;
namespace UnityStandardAssets.SceneUtils
{
public class PlaceTargetWithMouse : MonoBehaviour
{
public GameObject setTargetOn;
public float surfaceOffset = 1.5F;

    void Update ()
    {
        if (!Input.GetMouseButtonDown(0))
            return;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            // For example, a hit on flat ground at height 0 with the default offset of 1.5 places
            // the object at height 1.5. If the ray hits nothing, the object stays where it is and
            // no message is sent.
            transform.position = hitInfo.point+hitInfo.normal*surfaceOffset;
            if (setTargetOn != null)
            {
                setTargetOn.SendMessage("SetTarget", transform);
            }
        }
    }
}
}
