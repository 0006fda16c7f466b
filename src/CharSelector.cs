using UnityEngine;

public class CharSelector : MonoBehaviour
{
    public PlayerMovement playerToSpawn;
    private bool canSelect;

    // Update is called once per frame
    void Update()
    {
        // E swaps the player for this selector's character where the player stands.
        if (canSelect && Input.GetKeyDown(KeyCode.E)) {
            Vector3 playerPos = PlayerMovement.instance.transform.position;
            Destroy(PlayerMovement.instance.gameObject);

            CharSelectManager.instance.activePlayer = Instantiate(playerToSpawn, playerPos, Quaternion.identity);
            // The previous selector comes back, and this one hides while its character plays.
            CharSelectManager.instance.activeCharSelect.gameObject.SetActive(true);
            CharSelectManager.instance.activeCharSelect = this;
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player") {
            canSelect = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Player") {
            canSelect = false;
        }
    }
}
