/*
 * Loads a particle prefab by Resources path on each call, yielding null if the path has none.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    public static PrefabManager instance;
    #region "Particules"

    public GameObject GetParticles_ExplosionSang()
    {
        return Resources.Load<GameObject>("_Prefab/Particules/Particules_GrenSelector");
    }

    #endregion
}
