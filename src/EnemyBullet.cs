/*
 * Projectile aimed at where the player is at spawn time. It flies in a straight line, damages the
 * player on hit, and is destroyed on any trigger contact or when it leaves the camera view.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{

    [SerializeField] private float bulletSpeed;
    private Vector3 direction;

    // Start is called before the first frame update
    void Start()
    {
        // The aim is fixed here, so the bullet does not home in on the player. It is normalized so
        // that bulletSpeed alone sets units per second, whatever the distance.
        direction = PlayerMovement.instance.transform.position - transform.position;
        direction.Normalize();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += direction * bulletSpeed * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "Player") {
            PlayerHp.instance.DamagePlayer();
        }

        AudioManager.instance.PlaySFX(4);
        Destroy(gameObject);
    }

    private void OnBecameInvisible() {
        Destroy(gameObject);
    }
}
