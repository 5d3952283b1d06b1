/*
 * On LDtk import, copies the entity's "Text" field into the TextMeshPro label at child 1, child 0.
 */
using LDtkUnity;
using UnityEngine;

public class Panneau_Tips : MonoBehaviour, ILDtkImportedFields
{
    public void OnLDtkImportFields(LDtkFields fields)
    {
        transform.GetChild(1).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = fields.GetString("Text");
    }
}
