/*
 * Collectible that adds coinValue coins through LevelManager when the player touches it, but only
 * after waitToBeCollected seconds have counted down.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour
{

    public int coinValue = 1;
    public float waitToBeCollected;

    // Update is called once per frame
    void Update()
    {
        if (waitToBeCollected > 0) {
            waitToBeCollected -= Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Only a trigger enter collects the coin, so a player already overlapping when the delay
        // ends must leave and re-enter.
        if (other.tag == "Player" && waitToBeCollected <= 0) {
            LevelManager.instance.GetCoins(coinValue);
            AudioManager.instance.PlaySFX(5);
            Destroy(gameObject);
        }
    }
}
