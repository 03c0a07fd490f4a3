/*
 * Base damage handling: any damage calls Die, which destroys the GameObject.
 */
using UnityEngine;

public class Unit : MonoBehaviour {
    public virtual void ReceiveDamage() {
        Die();
    }

    protected virtual void Die() {
        Destroy(gameObject);
    }
}
