/*
 * Each frame, after updates, eases this object toward the target's position plus an offset,
 * clamped on each axis to the min and max box.
 */
using UnityEngine;

public class ConstrainedCamera : MonoBehaviour {

    public Transform target;
    public Vector3 offset;
    public Vector3 min;
    public Vector3 max;
    public float smoothing = 5f;

    void LateUpdate () {

        Vector3 desired = target.position + offset;
        desired.x = Mathf.Clamp(desired.x, min.x, max.x);
        desired.y = Mathf.Clamp(desired.y, min.y, max.y);
        desired.z = Mathf.Clamp(desired.z, min.z, max.z);
        // Lerp caps its factor at 1, so at smoothing 5 and 0.02 s frames the camera closes 10% of
        // the gap per frame, and at 0.2 s or longer it snaps.
        transform.position = Vector3.Lerp(transform.position, desired, smoothing * Time.deltaTime);
    }
}
