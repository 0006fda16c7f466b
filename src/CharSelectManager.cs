using UnityEngine;

public class CharSelectManager : MonoBehaviour
{
    public static CharSelectManager instance;

    public PlayerMovement activePlayer;
    public CharSelector activeCharSelect;

    private void Awake() {
        // Last instance to wake becomes the global reference.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
