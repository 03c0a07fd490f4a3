/*
 * A pickup that adds 5 to the ScoreBar score and removes itself when the character touches it.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D collision)
    {
        var unit = collision.GetComponent<Unit>();
        if(unit && unit is Character)
        {
            FindObjectOfType<ScoreBar>().Score += 5;
            Destroy(gameObject);
        }
    }
}
