using LDtkUnity;
using UnityEngine;

public class Panneau_Tips : MonoBehaviour, LDtkUnity.ILDtkImportedFields
{
    /*
     * get back the information from LDKT, in this case, the ID of the panneau
     */

    public void OnLDtkImportFields(LDtkFields fields)
    {
    }
}
