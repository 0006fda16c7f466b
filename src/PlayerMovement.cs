using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public static PlayerMovement instance;

    [Header("GameObjects")]
    [SerializeField] private Rigidbody2D rb;

    [Header("Movement Stats")]
    [SerializeField] private float moveSpeed = 5f;
    [SerializeField] private float dashSpeed = 15f;
    [SerializeField] private float dashLength = .2f;
    [SerializeField] private float dashCooldown = 1f;
    public float dashCounter;
    private float dashCoolCounter;
    public bool canMove = true;

    private void Awake() {
        // Last instance to wake becomes the global reference.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (!canMove) {
            rb.velocity = Vector3.zero;
            return;
        }

        Vector3 moveInput = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0f);
        // Normalizing keeps diagonals at the same speed.
        moveInput.Normalize();

        // A dash starts only when none runs and the cooldown after the last one has run out.
        if (Input.GetKeyDown(KeyCode.Space) && dashCounter <= 0 && dashCoolCounter <= 0) {
            dashCounter = dashLength;
        }

        float speed = moveSpeed;
        if (dashCounter > 0) {
            speed = dashSpeed;
            dashCounter -= Time.deltaTime;
            if (dashCounter <= 0) {
                dashCoolCounter = dashCooldown;
            }
        } else if (dashCoolCounter > 0) {
            dashCoolCounter -= Time.deltaTime;
        }

        rb.velocity = moveInput * speed;
    }
}
