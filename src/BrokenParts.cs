/*
 * Animates a debris piece: it drifts in a random direction and slows toward rest. After its
 * lifetime runs out, it fades its sprite to transparent and is destroyed.
 */
using UnityEngine;

public class BrokenParts : MonoBehaviour
{
    [Header("Gameobjects")]
    public SpriteRenderer spriteRenderer;

    [Header("BrokenParts stats")]
    public float moveSpeed = 3f;
    public float lifetime = 3f;
    public float fadeOutSpeed = 2.5f;
    public float deceleration = 5f;
    private Vector3 moveDirection;

    // Start is called before the first frame update
    void Start()
    {
        moveDirection.x = Random.Range(-moveSpeed, moveSpeed);
        moveDirection.y = Random.Range(-moveSpeed, moveSpeed);

        // This replaces the inspector fadeOutSpeed with a random value between 1 and moveSpeed.
        fadeOutSpeed = Random.Range(1f, moveSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += moveDirection * Time.deltaTime;

        // Each frame this removes a deceleration*deltaTime fraction of the velocity; at 5 and 60
        // fps that is about 8% per frame.
        moveDirection = Vector3.Lerp(moveDirection, Vector3.zero, deceleration * Time.deltaTime);

        lifetime -= Time.deltaTime;

        if (lifetime < 0) {
            // MoveTowards lands exactly on 0, so the equality test below eventually passes. The
            // RGB channels are reset to white here.
            spriteRenderer.color = new Color(1f, 1f, 1f, Mathf.MoveTowards(spriteRenderer.color.a, 0f, fadeOutSpeed * Time.deltaTime));

            if (spriteRenderer.color.a == 0f) {
                Destroy(gameObject);
            }
        }
    }
}
