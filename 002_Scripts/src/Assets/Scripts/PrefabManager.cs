/*
 * Loads the PS_explosionSang particle prefab from Resources on every call, with no caching.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    public static PrefabManager instance;

    //Particles
    public GameObject GetParticles_ExplosionSang()
    {
        return Resources.Load<GameObject>("Particles3/PS_explosionSang");
    }
}
