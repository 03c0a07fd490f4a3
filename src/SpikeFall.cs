/*
 * Knocks a character back from its saved position, then damages it.
 */
using UnityEngine;

public class SpikeFall : Spike {
    private Character character;

    private void Start() {
        character = FindObjectOfType<Character>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<Character>() && character) {
            // For direction (1,0,0), the character lands 0.8 units left of savedPosition.
            character.transform.position = character.savedPosition - 0.8f * character.direction;
            character.ReceiveDamage();
        }
    }
}
