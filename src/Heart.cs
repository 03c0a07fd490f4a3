/*
 * Adds a life to the touching character and removes itself; at five lives the setter discards the
 * gain.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        var unit = collision.GetComponent<Character>();
        if (unit)
        {
            unit.Lives++;
            Destroy(gameObject);
        }
    }
}
