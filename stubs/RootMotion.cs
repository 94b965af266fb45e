// Stand-in for Final IK's camera (RootMotion.CameraController): orbit angles x (yaw) and y (pitch).
using UnityEngine;

namespace RootMotion;

public class CameraController : MonoBehaviour
{
    public float x, y;

    /// <summary> Reads the angles back from the transform's current rotation. </summary>
    public void UpdateValue()
    {
        x = transform.eulerAngles.y;
        y = transform.eulerAngles.x;
    }
}
