/*
 * Moves a projectile straight along the direction it faced when spawned. It damages the player on
 * hit, and is destroyed on any trigger contact, when it goes off-screen, or when the Boss
 * singleton's object becomes inactive.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour
{

    [SerializeField] private float bulletSpeed;
    private Vector3 direction;

    // Start is called before the first frame update
    void Start()
    {
        // Read only once, so later rotation of the object does not change the flight path.
        direction = transform.right;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += direction * bulletSpeed * Time.deltaTime;

        if (!Boss.instance.gameObject.activeInHierarchy) {
            Destroy(gameObject);
        }
        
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
