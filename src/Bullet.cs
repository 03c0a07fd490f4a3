/*
 * A projectile that moves along its set direction at a fixed speed. It destroys itself after one
 * second, or on touching most triggers. The shooter sets Parent and Direction right after
 * Instantiate. Color writes to the sprite, which Awake looks up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bullet : MonoBehaviour
{
    private float speed = 10;

    private GameObject parent;
    private Vector3 direction;
    private SpriteRenderer sprite;
    public GameObject Parent { get => parent; set => parent = value; }
    public Vector3 Direction { set => direction = value; }
    public Color Color { set => sprite.color = value; }

    private void Awake()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
    }

    private void Start()
    {
        Destroy(gameObject, 1f);
    }

    private void Update()
    {
        // MoveTowards advances at most speed × deltaTime per frame, e.g. 10 × 0.02 = 0.2 units,
        // along the set direction.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        var col = Physics2D.OverlapCircleAll(transform.position, 0.5f);
        if (col.Length != 0)
        {
            // Quest triggers, win zones, hearts and coins let the bullet pass; touching any other
            // trigger removes it.
            if (collision.GetComponent<QuestTrigger>() == null && collision.GetComponent<WinMenu>() == null && collision.GetComponent<Heart>() == null && collision.GetComponent<Coin>() == null)
            {
                Destroy(gameObject);
            }
        }

    }
}
