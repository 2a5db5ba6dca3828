/*
 * Eases the camera toward the target position plus a fixed offset on every frame.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private Vector3 targetOffset;
    [SerializeField] private float movementSpeed;

    void Update()
    {
        MoveCamera();
    }
    private void MoveCamera()
    {
        // The Lerp factor is speed times frame time, so each frame closes that fraction of the
        // remaining gap; e.g. speed 5 at 0.02 s covers 10%, and a factor of 1 or more snaps
        // straight to the goal.
        transform.position = Vector3.Lerp(transform.position, target.position + targetOffset, movementSpeed * Time.deltaTime);
    }
}
