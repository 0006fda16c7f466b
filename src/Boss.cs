using UnityEngine;

public class Boss : MonoBehaviour
{
    public static Boss instance;

    [Header("GameObjects")]
    [SerializeField] private Rigidbody2D rb;

    [Header("Boss Stats")]
    public BossSequence[] sequences;
    public int currentHp = 300;
    private int currentSequence;
    private int currentAction;
    private float actionCounter;
    private float shotCounter;

    private void Awake() {
        // Last instance to wake becomes the global reference.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        actionCounter = sequences[currentSequence].actions[currentAction].actionLength;
    }

    // Update is called once per frame
    void Update()
    {
        BossAction[] actions = sequences[currentSequence].actions;
        if (actionCounter <= 0) {
            // The actions of a sequence run in turn, round and round.
            currentAction = (currentAction + 1) % actions.Length;
            actionCounter = actions[currentAction].actionLength;
        }
        actionCounter -= Time.deltaTime;
        BossAction action = actions[currentAction];

        Vector3 moveDirection = Vector3.zero;
        if (action.shouldMove) {
            if (action.shouldChasePlayer) {
                moveDirection = PlayerMovement.instance.transform.position - transform.position;
            }
            // Within 0.2 units the point counts as reached and the boss stops there.
            if (action.moveToPoint && Vector3.Distance(transform.position, action.pointToMoveTo.position) > .2f) {
                moveDirection = action.pointToMoveTo.position - transform.position;
            }
        }
        moveDirection.Normalize();
        rb.velocity = moveDirection * action.moveSpeed;

        if (action.shouldshoot) {
            shotCounter -= Time.deltaTime;
            if (shotCounter <= 0) {
                shotCounter = action.timebetweenShots;
                foreach (Transform point in action.shotPoints) {
                    Instantiate(action.itemToShoot, point.position, point.rotation);
                }
            }
        }
    }

    // At the sequence's endSequenceHp the next one starts; at 0 the boss and its bullets are gone.
    public void TakeDamage(int damage) {
        currentHp -= damage;
        if (currentHp <= 0) {
            gameObject.SetActive(false);
        } else if (currentHp <= sequences[currentSequence].endSequenceHp && currentSequence < sequences.Length - 1) {
            currentSequence++;
            currentAction = 0;
            actionCounter = sequences[currentSequence].actions[0].actionLength;
        }
    }
}
