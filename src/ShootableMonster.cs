/*
 * Fires a bullet at a fixed interval and settles collisions like the patrolling monster, with a
 * 0.65-unit contact range and 20 points for hitting it.
 */
using UnityEngine;

public class ShootableMonster : Monster {
    [SerializeField]private float rate = 2.0f;
    [SerializeField] private Color bulletColor = Color.white;
    private Bullet bullet;

    protected override void Awake() {
        // Loads the bullet prefab from a Resources folder once, for every Shoot call to clone.
        bullet = Resources.Load<Bullet>("Bullet");
    }

    protected override void Start() {
        // With rate 2, the first shot comes after 0.4 seconds, then one every 2 seconds.
        InvokeRepeating("Shoot", 0.2f * rate, rate);
    }

    private void Shoot() {
        Vector3 position = transform.position;
        position.y += 0.5f;
        // Spawns the bullet 0.8 units left of and 0.5 units above the monster, aimed along the
        // bullet's own left.
        position.x += -0.8f;
        var newBullet = Instantiate(bullet, position, bullet.transform.rotation);
        newBullet.Parent = gameObject;
        newBullet.Direction = -newBullet.transform.right;
        newBullet.Color = bulletColor;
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
            if (Mathf.Abs(unit.transform.position.x - transform.position.x) < 0.65f) {
                Character.PlaySound("hitSound");
                ReceiveDamage();
                FindObjectOfType<ScoreBar>().Score += 20;
            } else {
                unit.ReceiveDamage();
            }
        }
    }
}
