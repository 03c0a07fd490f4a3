/*
 * Removes its own object the first time the character enters its trigger.
 */
using UnityEngine;

public class DisableBlock : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        var unit = collision.GetComponent<Unit>();
        if (unit && unit is Character)
        {
            Destroy(gameObject);
        }
    }
}
