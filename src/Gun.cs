/*
 * Player weapon that fires while the left mouse button is held, at most one volley per
 * timeBetweenShots, and only when the player can move and the level is not paused. A shotgun adds
 * two extra bullets from its side points. The name, sprite and cost fields do not affect firing
 * here.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
    [SerializeField] private Transform firePoint;
    [SerializeField] private GameObject bullet;

    [SerializeField] private float timeBetweenShots = .2f;

    [SerializeField] private Transform shotgunPt1, shotgunPt2; // ONLY FOR SHOTGUN USE
    [SerializeField] private bool isShotgun;

    private float shotCounter;

    public string weaponName;
    public Sprite gunUI;
    public int itemCost;
    public Sprite gunShopSprite;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerMovement.instance.canMove && !LevelManager.instance.isPaused) {
            Fire();
        }
    }

    private void Fire() {
        // The cooldown only counts down while Update calls Fire, so pausing or blocking movement
        // also freezes it.
        if (shotCounter > 0) {
            shotCounter -= Time.deltaTime;
        } else if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)) {
            Instantiate(bullet, firePoint.position, firePoint.rotation);
            AudioManager.instance.PlaySFX(15);
            if (isShotgun == true) {
                Instantiate(bullet, shotgunPt1.position, shotgunPt1.rotation);
                Instantiate(bullet, shotgunPt2.position, shotgunPt2.rotation);
                AudioManager.instance.PlaySFX(15);
            }

            shotCounter = timeBetweenShots;
        }
    }
}
