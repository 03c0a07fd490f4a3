/*
 * A block that destroys itself after the character has stood on it for 0.3 seconds in total.
 */
using System.Linq;
using UnityEngine;

public class FallBlock : MonoBehaviour
{
    private Vector3 direction;

    private float delay = 0;

    // Update is called once per frame
    void Update()
    {
        Dead();
    }

    private void Dead()
    {
        var col = Physics2D.OverlapCircleAll(transform.position + transform.up * 1.0f, 0.05f);
        if (col.Length != 0)
        {
            // The timer grows only while every collider in the small circle one unit above is the
            // character. It never resets, so short visits add up.
            if (col.All(y => y.GetComponent<Character>()))
            {
                delay += Time.deltaTime;
                if (delay >= 0.3)
                {
                    Destroy(gameObject);
                }


            }
        }
    }
}
