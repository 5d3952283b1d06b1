/*
 * Hides its own GameObject as soon as the object wakes, so the object starts out inactive.
 */
using UnityEngine;

public class Deactivator : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }
}
