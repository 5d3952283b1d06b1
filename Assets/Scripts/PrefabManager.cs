/*
 * Gives global access, through one static instance, to the blood explosion prefab that
 * PlayerMovement spawns on death. A second instance only logs a warning and leaves the first in
 * place.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    public static PrefabManager instance;

    [Header("Effets")]
    [SerializeField] private GameObject pref_ExplosionSang;

    private void Awake() {
        if(instance != null)
        {
            Debug.LogWarning("More than one instance of PrefabManager found !");
            return;
        }

        instance = this;
    }

    public GameObject GetParticles_ExplosionSang()
    {
        return pref_ExplosionSang;
    }
}
