using UnityEngine;

public class PlayerBullet : MonoBehaviour
{

    [SerializeField] private float bulletSpeed;
    [SerializeField] private int damage;
    private Vector3 direction;

    // Start is called before the first frame update
    void Start()
    {
        // Heading is fixed at spawn from the fire point's rotation.
        direction = transform.right;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += direction * bulletSpeed * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "Enemy") {
            other.GetComponent<EnemyMovement>().DamageEnemy(damage);
        }
        if (other.tag == "Boss") {
            Boss.instance.TakeDamage(damage);
        }

        // Any trigger contact ends the bullet, not only an enemy.
        AudioManager.instance.PlaySFX(4);
        Destroy(gameObject);
    }

    private void OnBecameInvisible() {
        Destroy(gameObject);
    }
}
