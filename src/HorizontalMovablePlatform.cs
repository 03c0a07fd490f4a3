/*
 * A platform that moves back and forth at a steady speed, starting toward -transform.right. It
 * reverses when its probe ahead finds anything other than the character, a bullet or a quest
 * trigger, so walls or other objects mark the ends of its path.
 */
using System.Linq;
using UnityEngine;

public class HorizontalMovablePlatform : MonoBehaviour
{
    [SerializeField]
    private float speed = 3f;

    private Vector3 direction;

    private SpriteRenderer sprite;

    private void Awake()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
    }

    private void Start()
    {
        direction = -transform.right;
    }

    // Update is called once per frame
    private void Update()
    {
        Move();
    }

    private void Move()
    {

        // The probe is a 0.1-radius circle two units from the centre on the side the platform is
        // heading, e.g. at x − 2 while moving left unrotated.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position + transform.right * direction.x * 2, 0.1f);
        if (colliders.Length != 0)
        {
            if (colliders.All(x => !x.GetComponent<Character>()))
            {
                if (colliders.All(x => !x.GetComponent<Bullet>()))
                {
                    if (colliders.All(x => !x.GetComponent<QuestTrigger>()))
                    {
                        // It reverses on the first frame of contact, and the move below then heads
                        // away at once.
                        direction *= -1;
                    }
                }
            }
        }


        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
    }


    



    
}
