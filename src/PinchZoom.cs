using UnityEngine;

/// <summary>
/// Pinch zoom on a camera, applied in LateUpdate after other scripts have moved it.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    internal Camera FreeCam;

    public float ZoomSpeed;
    public Vector2 ZoomDifference;

    void Awake()
    {
        FreeCam = GetComponent<Camera>();
    }

    void LateUpdate()
    {
        UpdateCameraZoom();
    }
    
    private void UpdateCameraZoom()
    {

        // Reacts only with exactly two touches; three or more fingers do nothing.
        if (Input.touchCount == 2)
        {
            Touch firstTouch = Input.GetTouch(0);
            Touch secondTouch = Input.GetTouch(1);

            Vector2 firstTouchPrevPos = firstTouch.position - firstTouch.deltaPosition;
            Vector2 secondTouchPrevPos = secondTouch.position - secondTouch.deltaPosition;

            //Differential between touches in the last frame.
            float prevMagnitude = (firstTouchPrevPos - secondTouchPrevPos).magnitude;
            //Differential between touches in the current frame.
            float currentMagnitude = (firstTouch.position - secondTouch.position).magnitude;
            
            //Difference between the differentials. Tells how much closer or farther apart they are.
            float difference = prevMagnitude - currentMagnitude;

            //Apply difference to camera.
            if (FreeCam.orthographic)
            {
                // Pinching apart makes the difference negative and shrinks the size, which zooms
                // in.
                FreeCam.orthographicSize += difference * ZoomSpeed;
                // Keeps the size positive; it has no upper limit.
                FreeCam.orthographicSize = Mathf.Max(FreeCam.orthographicSize, 0.1f);
            }
            else
            {
                FreeCam.fieldOfView += difference * ZoomSpeed;
                // ZoomDifference x and y are the lowest and highest field of view allowed.
                FreeCam.fieldOfView = Mathf.Clamp(FreeCam.fieldOfView, ZoomDifference.x, ZoomDifference.y);
            }
        }
    }
}
