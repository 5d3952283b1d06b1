/*
 * Shows a sign's tip text only while the player body is inside its trigger. The text is filled
 * from the LDtk multiline field "Tip" through the import callback. Awake throws if no text object
 * is assigned and otherwise hides the text.
 */
using UnityEngine;
using TMPro;
using LDtkUnity;

public class Panneau_Tips : MonoBehaviour, ILDtkImportedFields
{
    [SerializeField] private TextMeshPro goText;

    private void Awake() {
        if (goText == null) throw new System.Exception("goText introuvable!");
        goText.gameObject.SetActive(false);
    }

    public void OnLDtkImportFields(LDtkFields fields)
    {
        goText.SetText(fields.GetMultiline("Tip"));
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "PlayerBody")
        {
            goText.gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.tag == "PlayerBody")
        {
            goText.gameObject.SetActive(false);
        }
    }
}
