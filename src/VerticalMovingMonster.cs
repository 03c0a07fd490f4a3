/*
 * Patrols a monster vertically. A probe half a unit ahead reverses it on touching anything except
 * a character, bullet or coin. Unlike the side-moving monster, it ignores bullets and always
 * damages a character it touches.
 */
using System.Linq;
using UnityEngine;

public class VerticalMovingMonster : Monster {
    [SerializeField] private float speed = 3.0f;
    private Vector3 direction;
    
    private SpriteRenderer sprite;
    protected override void Awake() {
        sprite = GetComponentInChildren<SpriteRenderer>();
    }

    protected override void Start() {
        direction = transform.up;

    }

    protected override void Update() {
        Move();
    }

    protected override void OnTriggerEnter2D(Collider2D collision) {
        var unit = collision.GetComponent<Unit>();
        if (unit && unit is Character) {
            unit.ReceiveDamage();
        }
    }

    private void Move() {
        // direction.y picks above or below; with no rotation the probe starts 0.5 units above.
        var hit = Physics2D.OverlapCircleAll(transform.position + transform.up * direction.y * 0.5f, 0.05f);
        if (hit.Length > 0) {
            if (hit.All(x => !x.GetComponent<Character>())) {
                if (hit.All(x => !x.GetComponent<Bullet>())) {
                    if (hit.All(x => !x.GetComponent<Coin>())) {
                        direction *= -1.0f;
                    }
                }
            }
            
        }                                                   

        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
        // The sprite is flipped vertically while the monster moves up.
        sprite.flipY = -direction.y < 0.0f;
    }
}
