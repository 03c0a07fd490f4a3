/*
 * Damages a character that enters the trigger; other units are ignored.
 */
using UnityEngine;

public class Spike : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D collision) {
        var unit = collision.GetComponent<Unit>();
        if (unit && unit is Character) {
            unit.ReceiveDamage();
        }
    }
}
