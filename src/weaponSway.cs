/*
 * Tilts the weapon by mouse motion: each frame the target tilt is the mouse delta times
 * swayMultiplier in degrees, and Slerp eases toward it by swaySmooth * deltaTime, settling back to
 * the unrotated local pose when the mouse stops.
 */
using UnityEngine;

public class weaponSway : MonoBehaviour
{
    [Header("Sway Settings")]
    public float swaySmooth;
    public float swayMultiplier;

    // Update is called once per frame
    void Update()
    {
        float mouseX = Input.GetAxisRaw("Mouse X") * swayMultiplier;
        Quaternion rotateX = Quaternion.AngleAxis(-Input.GetAxisRaw("Mouse Y") * swayMultiplier, Vector3.right);
        Quaternion rotateY = Quaternion.AngleAxis(mouseX, Vector3.up);

        Quaternion currentRotation = rotateX * rotateY;

        transform.localRotation = Quaternion.Slerp(transform.localRotation, currentRotation, swaySmooth * Time.deltaTime);
    }
}
