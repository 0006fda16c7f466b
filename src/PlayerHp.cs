using UnityEngine;

public class PlayerHp : MonoBehaviour
{
    public static PlayerHp instance;

    private void Awake() {
        // Last instance to wake becomes the global reference.
        instance = this;
    }

    // Hp lives in CharacterTracker, so it carries over a character swap. At 0 the player is gone.
    public void DamagePlayer() {
        CharacterTracker.instance.currentHp--;
        if (CharacterTracker.instance.currentHp <= 0) {
            gameObject.SetActive(false);
        }
    }
}
