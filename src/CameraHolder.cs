using UnityEngine;

public class CameraHolder : MonoBehaviour
{
    /// <summary>
    /// Only position is copied each frame; rotation is set elsewhere.
    /// </summary>
    public Transform camPos;
    // Update is called once per frame
    void Update()
    {
        transform.position = camPos.position;
    }
}
