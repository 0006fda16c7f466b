/*
 * Drives one enemy whose behaviour is chosen by flags checked in the order skeleton, coward,
 * slime, fire; only the first true flag runs. Update handles visibility and shooting for skeletons
 * and cowards. FixedUpdate sets the Rigidbody velocity to a normalized direction times moveSpeed:
 * skeletons chase, cowards flee, slimes chase or alternate wandering and pausing, and fire enemies
 * chase or cycle patrol points. DamageEnemy subtracts health, spawns hit or death effects, may
 * drop an item, and destroys the enemy once health reaches zero or below.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    [Header("GameObjects")]
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Animator animations;
    [SerializeField] private GameObject[] splatterEffects;
    [SerializeField] private GameObject deathSplatter;
    [SerializeField] private GameObject deathParticle;
    [SerializeField] private GameObject bullet;
    [SerializeField] private Transform firePoint;
    [SerializeField] private SpriteRenderer body;

    [Header("General Enemy Stats")]
    [SerializeField] private float moveSpeed = 2f;
    [SerializeField] private int health = 150;

    [Header("Skeleton Stats")]
    [SerializeField] private bool isSkeleton;
    [SerializeField] private float playerDetectionRange;
    [SerializeField] private float fireRate;
    [SerializeField] private float fireRateIncrease;
    /// <summary>
    /// Seconds left until the next shot; it is reset to fireRate after each shot.
    /// </summary>
    [SerializeField] private float fireCounter;
    [SerializeField] private float shootDetectionRange;
    /// <summary>
    /// True while fireRate is at its base value. It flips when the moving bonus is applied or
    /// removed, so each change happens only once.
    /// </summary>
    [SerializeField] private bool canIncreaseFireRate = true;

    [Header("Coward Stats")]
    [SerializeField] private bool isCoward;
    [SerializeField] private float runAwayRange;

    [Header("Slime Stats")]
    [SerializeField] private bool isSlime;
    [SerializeField] private float wanderLength;
    [SerializeField] private float pauseLength;
    /// <summary>
    /// Starts at 0, so a slime begins in its pause phase.
    /// </summary>
    private float wanderCounter;
    private Vector3 wanderDirection;
    /// <summary>
    /// When this reaches zero, a new wander spell with a fresh direction starts.
    /// </summary>
    [SerializeField] private float pauseCounter;

    [Header("Fire Stats")]
    [SerializeField] private bool isFire;
    [SerializeField] private Transform[] patrolPoints;
    /// <summary>
    /// Index into patrolPoints of the point currently being walked to.
    /// </summary>
    private int currentPt;

    [Header("Random Stuff FOR NOW")]
    [SerializeField] private bool shouldShoot;
    public bool shouldDropItem;
    public float itemDropRate;
    public GameObject[] itemsToDrop;

    private Vector3 moveDirection;
    /// <summary>
    /// Only FollowingPlayer sets this to true, so it can be true only for skeletons; Fire uses it
    /// to pick the faster rate.
    /// </summary>
    private bool isMoving;

    // Start is called before the first frame update
    void Start()
    {
        fireCounter = fireRate;
        // Randomized to 75–125% of pauseLength so that slimes do not move in step; with
        // pauseLength 2 the first pause lasts 1.5 to 2.5 seconds.
        pauseCounter = Random.Range(pauseLength * .75f, pauseLength * 1.25f);
    } 

    // Update is called once per frame
    void Update()
    {
        if (isSkeleton) {
            IsPlayerVisible();
        } else if (isCoward) {
            IsPlayerVisible();
            // Cowards never count as moving, so they always shoot at the base fireRate.
            isMoving = false;
        }
        
    }

    private void FixedUpdate() {

        if (isSkeleton) {
            FollowingPlayer();
        } else if (isCoward) {
            CowardRunAway();
        } else if (isSlime) {
            SlimeFollowAndWander();
        } else if (isFire) {
            PatrolAround();
        }
    }

    private void IsPlayerVisible() {
        // Shooting needs all three conditions: the sprite rendered by some camera, the player
        // inside shootDetectionRange, and the player object active.
        if (body.isVisible && Vector3.Distance(transform.position, PlayerMovement.instance.transform.position) < shootDetectionRange && PlayerMovement.instance.gameObject.activeInHierarchy) {
            shouldShoot = true;
            Fire();
        } else {
            // A hidden or out-of-range enemy is stopped here, but FixedUpdate may set a velocity
            // again on the next physics step.
            rb.velocity = Vector3.zero;
        }
    }

    private void Fire() {
        if (shouldShoot) {
            // While moving, fireRate drops once by fireRateIncrease; for example, 1.0 and 0.3 give
            // a shot every 0.7 s, and stopping restores 1.0.
            if (isMoving) {

                if (canIncreaseFireRate) {
                    fireRate -= fireRateIncrease;
                    canIncreaseFireRate = false;
                }
                // fireCounter keeps its remaining time when the rate switches; the new rate only
                // takes effect at the next reset.
                fireCounter -= Time.deltaTime;
                if (fireCounter <= 0) {
                    fireCounter = fireRate;
                    Instantiate(bullet, firePoint.position, firePoint.rotation);
                    AudioManager.instance.PlaySFX(12);
                }

            } else {

                if (!canIncreaseFireRate) {
                    fireRate += fireRateIncrease;
                    canIncreaseFireRate = true;
                }
                fireCounter -= Time.deltaTime;
                if (fireCounter <= 0) {
                    fireCounter = fireRate;
                    Instantiate(bullet, firePoint.position, firePoint.rotation);
                    AudioManager.instance.PlaySFX(12);
                }
            }
        }
    }

    private void FollowingPlayer() {
        // The range is rechecked every physics step, so the skeleton stops as soon as the player
        // leaves it.
        if (Vector3.Distance(transform.position, PlayerMovement.instance.transform.position) < playerDetectionRange) {
            moveDirection = PlayerMovement.instance.transform.position - transform.position;
            animations.SetBool("isMoving", true);
            isMoving = true;
        } else {
            moveDirection = Vector3.zero;
            animations.SetBool("isMoving", false);
            isMoving = false;
        }

        // Normalizing makes speed independent of distance; a zero vector stays zero, which stops
        // the body.
        moveDirection.Normalize();
        rb.velocity = moveDirection * moveSpeed;
    }

    private void CowardRunAway() {
        if (Vector3.Distance(transform.position, PlayerMovement.instance.transform.position) < runAwayRange) {
            // This points from the player to the enemy, so the coward moves directly away.
            moveDirection = transform.position - PlayerMovement.instance.transform.position;
            animations.SetBool("isMoving", true);
        } else {
            moveDirection = Vector3.zero;
            animations.SetBool("isMoving", false);
        }

        moveDirection.Normalize();
        rb.velocity = moveDirection * moveSpeed;
    }

    private void SlimeFollowAndWander() {
        // Cleared first so that a pausing slime gets zero velocity.
        moveDirection = Vector3.zero;

        if (Vector3.Distance(transform.position, PlayerMovement.instance.transform.position) < playerDetectionRange) {
            moveDirection = PlayerMovement.instance.transform.position - transform.position;
            animations.SetBool("isMoving", true);
        } else {
            // Out of range, a wander spell counts down; when it ends, a pause lasting 75–125% of
            // pauseLength is drawn.
            if (wanderCounter > 0) {
                animations.SetBool("isMoving", true);
                wanderCounter -= Time.deltaTime;
                moveDirection = wanderDirection;

                if (wanderCounter <= 0) {
                    pauseCounter = Random.Range(pauseLength * .75f, pauseLength * 1.25f);
                }
            }
            
            // Checked in the same step, so a pause that has just been drawn starts counting down
            // at once. When it ends, a wander spell of 75–125% of wanderLength begins.
            if (pauseCounter > 0) {
                animations.SetBool("isMoving", false);
                pauseCounter -= Time.deltaTime;

                if (pauseCounter <= 0) {
                    wanderCounter = Random.Range(wanderLength * .75f, wanderLength * 1.25f);

                    // Only the direction matters because moveDirection is normalized before use.
                    wanderDirection = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f);
                }
            }
        }

        moveDirection.Normalize();
        rb.velocity = moveDirection * moveSpeed;
    }

    private void PatrolAround() {
        if (Vector3.Distance(transform.position, PlayerMovement.instance.transform.position) < playerDetectionRange) {
            moveDirection = PlayerMovement.instance.transform.position - transform.position;
            animations.SetBool("isMoving", true);
        } else {
            // While the enemy chases the player, currentPt does not advance, so patrolling resumes
            // toward the same point.
            moveDirection = patrolPoints[currentPt].position - transform.position;

            // Coming within 0.2 units counts as arriving. The index wraps to 0 after the last
            // point, so the points loop in order.
            if (Vector3.Distance(transform.position, patrolPoints[currentPt].position) < .2f) {
                currentPt++;

                if (currentPt >= patrolPoints.Length) {
                    currentPt = 0;
                }
            }
        }

        moveDirection.Normalize();
        rb.velocity = moveDirection * moveSpeed;
    }

    public void DamageEnemy(int damage) {
        AudioManager.instance.PlaySFX(2);
        health -= damage;
        // On a non-lethal hit, this spawns a hit particle plus a random splatter rotated by 0, 90,
        // 180 or 270 degrees.
        if (health > 0) {
            int splat = Random.Range(0, splatterEffects.Length);
            int rotate = Random.Range(0, 4);
            // The integer Range excludes its upper bound, so the splatter is removed after 1, 2 or
            // 3 seconds.
            int lifetime = Random.Range(1, 4);

            Instantiate(deathParticle, transform.position, Quaternion.identity);

            GameObject splatParticle = Instantiate(splatterEffects[splat], transform.position, Quaternion.Euler(0f, 0f, rotate * 90));
            Destroy(splatParticle, lifetime);
        } 
        // Health only changes above, so exactly one of the two branches runs on each call.
        if (health <= 0) {
            Instantiate(deathSplatter, transform.position, Quaternion.identity);
            AudioManager.instance.PlaySFX(1);
            if (shouldDropItem) {
                // itemDropRate is a percent chance, rolled uniformly over 0 to 100.
                if (Random.Range(0f, 100f) < itemDropRate) { // drop item
                    int randomItem = Random.Range(0, itemsToDrop.Length);
                    Instantiate(itemsToDrop[randomItem], transform.position, Quaternion.identity);
                }
            }

            Destroy(gameObject);
        }
    }
}
