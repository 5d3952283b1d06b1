/*
 * Holds one shared registry of tongues split into two groups. Each EnemyLangue fills it in its own
 * Awake, and a tongue reads it when grabbed. A second instance only logs a warning and leaves the
 * first one in place. DesactiveGroup0 sends every group-0 tongue back to sleep.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyLangues : MonoBehaviour
{
    public static EnemyLangues instance;

    public List<EnemyLangue> ListeLangueGroup0 = new List<EnemyLangue>();
    public List<EnemyLangue> ListeLangueGroup1 = new List<EnemyLangue>();

    private void Awake() {
        if(instance != null)
        {
            Debug.LogWarning("More than one instance of EnemyLangues found !");
            return;
        }
        instance = this;
    }

    public void DesactiveGroup0()
    {
        foreach (var langue in ListeLangueGroup0)
        {
            langue.DeactivateLangue();
        }
    }
}
