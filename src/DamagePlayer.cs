/*
 * Damages the player through PlayerHp on both trigger and physics-collision contact, on first
 * touch and on every physics step the contact continues.
 */
using UnityEngine;

public class DamagePlayer : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player") {
            PlayerHp.instance.DamagePlayer();
        }
    }

    /// <summary>
    /// Stay callbacks repeat each step, so any limit on how often damage applies must come from
    /// DamagePlayer itself.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "Player") {
            PlayerHp.instance.DamagePlayer();
        }
    }

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            PlayerHp.instance.DamagePlayer();
        }
    }

    private void OnCollisionStay2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            PlayerHp.instance.DamagePlayer();
        }
    }
}
