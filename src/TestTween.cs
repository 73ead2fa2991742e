/*
 * On start, moves target along the five waypoints over four seconds on the chosen path type at
 * constant speed, keeping it turned toward CubeTarget.
 */
using UnityEngine;
using DG.Tweening;

public class TestTween : MonoBehaviour
{
    public Transform target;
    public Transform CubeTarget;
    public PathType pathType = PathType.CatmullRom;
    public Vector3[] waypoints = new Vector3[] { new Vector3(4f, 2f, 6f), new Vector3(8, 6f, 14f),new Vector3(4,6,14),new Vector3(0,6,6),new Vector3(5,0,10)};
    // Use this for initialization
	void Start ()
    {
        // Passing false to SetOptions leaves the path open instead of closing it back to the
        // starting point.
        var s = target.DOPath(waypoints, 4, pathType, PathMode.Full3D)
            .SetOptions(false).SetLookAt(CubeTarget);
        s.SetEase(Ease.Linear); 
    }
}
