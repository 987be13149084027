using UnityEngine;

/// <summary>
/// Keeps the camera at its starting offset from the target.
/// </summary>
public class CameraFollower : MonoBehaviour
{
    public Transform target;
    Vector3 offset;

    void Start()
    {
        offset = transform.position - target.position;
    }

    void LateUpdate()
    {
        transform.position = target.position + offset;
    }
}
