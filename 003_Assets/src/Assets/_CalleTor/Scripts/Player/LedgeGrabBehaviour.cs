/*
 * Runs a coroutine that ends the player's ledge grab through the PlayerMovement singleton, then
 * waits one second of unscaled real time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

public class LedgeGrabBehaviour : MonoBehaviour
{
    public void BeginCantGrabForDuration()
    {
        StartCoroutine(cantGrabCoroutine());
    }

    private IEnumerator cantGrabCoroutine()
    {
        PlayerMovement.instance.EndGrabLedge();

        yield return new WaitForSecondsRealtime(1.0f);
        StopCoroutine(cantGrabCoroutine());
    }
}
