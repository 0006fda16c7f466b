using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    [SerializeField] private AudioSource[] sfx;

    private void Awake() {
        // Last instance to wake becomes the global reference.
        instance = this;
    }

    // Restarts the sound if it is still playing.
    public void PlaySFX(int sfxToPlay) {
        sfx[sfxToPlay].Stop();
        sfx[sfxToPlay].Play();
    }
}
