// Stand-in for Amplify Motion (camera motion blur component AmplifyMotionEffect): keeps its MotionScale; draws nothing.
using UnityEngine;

public class AmplifyMotionEffect : MonoBehaviour
{
    public float MotionScale = 3f;
}
