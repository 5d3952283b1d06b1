/*
 * Toggles an enemy tongue: activating enables its first two BoxCollider2D components and plays the
 * wake animation, deactivating disables them and plays sleep, and detaching ends the player's mind
 * control.
 */
using UnityEngine;

public class EnemyLangue : MonoBehaviour
{
    public bool isAttachedToPlayer;

    public void LancerAnimReveil()
    {
        // Clears the opposite trigger first so a still-pending sleep request cannot fire after
        // waking.
        transform.GetComponent<Animator>().ResetTrigger("TongueSleep");
        transform.GetComponent<Animator>().SetTrigger("TongueReveil");
    }

    public void LancerAnimSleep()
    {
        transform.GetComponent<Animator>().ResetTrigger("TongueReveil");
        transform.GetComponent<Animator>().SetTrigger("TongueSleep");
    }

    public void ActivateLangue()
    {
        // Needs at least two BoxCollider2D components on this object, or the index throws.
        transform.GetComponents<BoxCollider2D>()[0].enabled = true;
        transform.GetComponents<BoxCollider2D>()[1].enabled = true;

        LancerAnimReveil();
    }

    public void DeactivateLangue()
    {
        transform.GetComponents<BoxCollider2D>()[0].enabled = false;
        transform.GetComponents<BoxCollider2D>()[1].enabled = false;

        LancerAnimSleep();
    }

    public void DetacheToPlayer(EnemyLangue _langue)
    {
        if (_langue.isAttachedToPlayer)
        {
            PlayerMovement.instance.AnnulerMindControl();
            _langue.isAttachedToPlayer = false;
        }
    }
}
