/*
 * When the player body enters, every group-0 tongue goes back to sleep and any mind-control effect
 * on the player is cleared.
 */
using UnityEngine;

public class Lumiere : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag != "PlayerBody") return;

        EnemyLangues.instance.DesactiveGroup0();
        PlayerMovement.instance.AnnulerMindControl();
    }
}
