/*
 * Makes the camera follow the target's x position smoothly, with y held at 0 and z at -10.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float speed = 2f;


    private void Awake()
    {
        if (!target)
        {
            target = FindObjectOfType<Character>().transform;
        }
    }

    private void Update()
    {
        Vector3 targetPosition = target.position;
        targetPosition.y = 0;
        targetPosition.z = -10;
        // A Lerp factor of speed × deltaTime closes that fraction of the gap each frame, e.g. 2 ×
        // 0.016 ≈ 3%, so the camera trails behind the target.
        transform.position = Vector3.Lerp(transform.position, targetPosition, speed * Time.deltaTime);

    }
}
