/*
 * Holds inspector-editable settings for one timed action: how long it lasts, whether and how it
 * moves, and whether and from where it shoots.
 */
using UnityEngine;

[System.Serializable]
public class BossAction
{
    [Header("Action")]
    public float actionLength;

    public bool shouldMove;
    public bool shouldChasePlayer;
    public float moveSpeed;
    public bool moveToPoint;
    public Transform pointToMoveTo;

    public bool shouldshoot;
    public GameObject itemToShoot;
    public float timebetweenShots;
    public Transform[] shotPoints;
}
