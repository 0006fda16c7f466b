using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public bool isPaused;

    private void Awake() {
        // Last instance to wake becomes the global reference.
        instance = this;
    }

    // Coins live in CharacterTracker, so they carry over when the character is swapped.
    public void GetCoins(int amount) {
        CharacterTracker.instance.currCoins += amount;
    }
}
