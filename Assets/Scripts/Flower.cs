/*
 * Kills the player when the player body enters its trigger, then plays the eating animation.
 */
using UnityEngine;

public class Flower : MonoBehaviour
{
    [SerializeField] private Animator anim;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "PlayerBody")
        {
            PlayerMovement.instance.Tuer();
            anim.SetTrigger("Trigger_mange");
        }
    }
}
