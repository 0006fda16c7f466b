/*
 * Breaks the object when it is touched by a Bullet-tagged collider, or by the Player while
 * PlayerMovement's dashCounter is above zero. It then scatters random broken pieces and, by
 * chance, one drop item.
 */
using UnityEngine;

public class Breakables : MonoBehaviour
{
    [Header("Arrays")]
    public GameObject[] brokenPieceArray;
    public GameObject[] itemsToDrop;
    public int MaxPieces = 5;

    [Header("Drop stats")]
    public bool shouldDropItem;
    public float itemDropRate;

    private void OnTriggerEnter2D(Collider2D other) {

        if (other.tag == "Player" || other.tag == "Bullet") {
            // Plain player contact without a dash does nothing.
            if (PlayerMovement.instance.dashCounter > 0 || other.tag == "Bullet") {
                Destroy(gameObject);
                AudioManager.instance.PlaySFX(0);

                // The upper bound is exclusive, so 1 to MaxPieces pieces fall.
                int piecesToDrop = Random.Range(1, MaxPieces + 1);
                for (int i = 0; i < piecesToDrop; i++) {
                    int randomPiece = Random.Range(0, brokenPieceArray.Length);
                    Instantiate(brokenPieceArray[randomPiece], transform.position, Quaternion.identity);
                }

                if (shouldDropItem) {
                    // itemDropRate works as a percent: the roll is uniform over 0 to 100, so a
                    // value of 25 gives a 25% chance.
                    if (Random.Range(0f, 100f) < itemDropRate) { // drop item
                        int randomItem = Random.Range(0, itemsToDrop.Length);
                        Instantiate(itemsToDrop[randomItem], transform.position, Quaternion.identity);
                    }
                }
            }
        }
    }
}
