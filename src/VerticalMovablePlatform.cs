/*
 * Moves a platform up and down between world heights -2 and 3.5, reversing when it passes either
 * bound.
 */
using UnityEngine;

public class VerticalMovablePlatform : MonoBehaviour {
    [SerializeField] private float speed = 3.0f;
    private Vector3 direction;
    
    private SpriteRenderer sprite;

    private void Start() {
        // Starts upward; speed * deltaTime is the step along direction each frame.
        direction = transform.up;
    }

    private void Update() {
        Move();
    }

    private void Move() {
        if (transform.position.y > 3.5f) {
            direction *= -1.0f;
        }
        if (transform.position.y < -2.0f) {
            direction *= -1.0f;
        }

        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
    }

}
