/*
 * Patrols a monster sideways. A small probe ahead turns it around when it touches anything other
 * than a character, bullet or quest trigger. On contact, bullets and near-overlapping characters
 * hurt the monster and add score, and any other character contact hurts the character.
 */
using System.Linq;
using UnityEngine;

public class MoveableMonster : Monster {
    [SerializeField] private float speed = 3.0f;
    private Vector3 direction;
    
    private SpriteRenderer sprite;
    protected override void Awake() {
        sprite = GetComponentInChildren<SpriteRenderer>();
    }

    protected override void Start() {
        // Move reads direction.x to choose which side the probe sits on.
        direction = -transform.right;

    }

    protected override void Update() {
        Move();
    }

    protected override void OnTriggerEnter2D(Collider2D collision) {
        var bullet = collision.GetComponent<Bullet>();
        var unit = collision.GetComponent<Unit>();
        if (bullet) {
            Character.PlaySound("hitSound");
            ReceiveDamage();
            FindObjectOfType<ScoreBar>().Score += 5;
        }
        if (unit && unit is Character) {
            // A character within 0.7 units horizontally damages the monster for 15 points; a wider
            // contact damages the character instead.
            if (Mathf.Abs(unit.transform.position.x - transform.position.x) < 0.7f) {
                Character.PlaySound("hitSound");
                ReceiveDamage();
                FindObjectOfType<ScoreBar>().Score += 15;
            } else {
                unit.ReceiveDamage();
            }
        }
    }

    private void Move() {
        // With no rotation and direction (-1,0,0), the 0.05-radius probe sits at offset (-0.5,
        // 0.5).
        var hit = Physics2D.OverlapCircleAll(transform.position + transform.up * 0.5f + transform.right * direction.x * 0.5f, 0.05f);
        if (hit.Length > 0) {
            if (hit.All(x => !x.GetComponent<Character>())) {
                if (hit.All(x => !x.GetComponent<Bullet>())) {
                    if (hit.All(x => !x.GetComponent<QuestTrigger>())) {
                        direction *= -1.0f;
                    }
                }
            }
            
        }                                                   

        // The target is one unit away, so each frame advances speed * deltaTime, e.g. 3 * 0.02 =
        // 0.06 units.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
        sprite.flipX = direction.x < 0.0f;
    }
}
