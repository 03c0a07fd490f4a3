/*
 * A base enemy with empty overridable lifecycle methods; its trigger handler settles hits between
 * bullets, the character and the monster.
 */
using UnityEngine;

public class Monster : Unit
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {

    }

    protected virtual void Update()
    {

    }
    /// <summary>
    /// A bullet damages the monster and scores 5. If the character touches it with a horizontal gap
    /// under 0.7, the monster takes damage and 10 is scored. Otherwise the character takes the
    /// damage.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        var bullet = collision.GetComponent<Bullet>();
        var unit = collision.GetComponent<Unit>();
        if (bullet)
        {
            Character.PlaySound("hitSound");
            ReceiveDamage();
            FindObjectOfType<ScoreBar>().Score += 5;
        }
        if (unit && unit is Character)
        {
            if (Mathf.Abs(unit.transform.position.x - transform.position.x) < 0.7)
            {
                Character.PlaySound("hitSound");
                ReceiveDamage();
                FindObjectOfType<ScoreBar>().Score += 10;
            }
            else
            {
                unit.ReceiveDamage();
            }

        }
    }
}
