/*
 * Holds two serialized tongue groups; deactivating group 0 turns off only those tongues whose
 * great-grandparent EnemyObject is not activated.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyLangues : MonoBehaviour
{
    public static EnemyLangues instance;

    [SerializeField] public List<EnemyLangue> ListeLangueGroup0;
    [SerializeField] public List<EnemyLangue> ListeLangueGroup1;

    public void DesactiveGroup0()
    {
        foreach (EnemyLangue ligne in ListeLangueGroup0)
        {
            if (ligne.transform.parent.parent.parent.GetComponent<EnemyObject>().isActivated == false)
                ligne.DeactivateLangue();
        }
    }

}
