/*
 * Thorns that kill the player as soon as the player body enters their trigger.
 */
using UnityEngine;

public class Ronces : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "PlayerBody")
        {
            PlayerMovement.instance.Tuer();
        }
    }
}
