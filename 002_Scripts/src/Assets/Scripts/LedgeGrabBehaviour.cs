/*
 * Runs the player's CantGrabForDuration coroutine on this component, so it stops if this object is
 * disabled.
 */
using UnityEngine;

public class LedgeGrabBehaviour : MonoBehaviour
{
    public void BeginCantGrabForDuration()
    {
        StartCoroutine(Gameplay.instance.player.CantGrabForDuration());
    }
}
