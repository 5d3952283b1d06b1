/*
 * Reads its group, behaviour type and trigger radius from LDtk entity fields, then registers
 * itself in the matching group list of EnemyLangues. When the player body enters its trigger, it
 * first wakes and reactivates every tongue of its own group, then attaches itself. Once attached,
 * it draws a line to the player each frame and applies one movement restriction through
 * PlayerMovement. DeactivateLangue puts a tongue back to sleep and hides its line. A tongue of
 * type Nothing starts deactivated and goes back to that state on each DeactivateLangue, so
 * touching it does nothing until ActivateLangue is called.
 */
using UnityEngine;
using LDtkUnity;

public class EnemyLangue : MonoBehaviour
{
    [SerializeField] private Animator anim;

    public bool isAttachedToPlayer = false;
    private LineRenderer lr;

    GlobalParameters.TypeLangue typeLangue;

    int numGroup;

    bool isAwake;
    bool isDeactivated;

    private void Awake() {
        // Only groups 0 and 1 are accepted; any other value makes Awake throw below.
        // EnemyLangues.instance must already be assigned when this runs, otherwise the Add calls
        // fail.
        numGroup = GetComponent<LDtkFields>().GetInt("LangueGroup");
        typeLangue = GetComponent<LDtkFields>().GetEnum<GlobalParameters.TypeLangue>("EnumTypeLangue");
        // The radius field is read as an int, so the trigger radius is always a whole number of
        // units.
        GetComponent<CircleCollider2D>().radius = GetComponent<LDtkFields>().GetInt("radius");

        lr = GetComponent<LineRenderer>();
        // The line stays hidden until the tongue attaches to the player.
        lr.enabled = false;

        if (typeLangue == GlobalParameters.TypeLangue.Nothing) isDeactivated = true;

        switch (numGroup)
        {
            case 0:
                EnemyLangues.instance.ListeLangueGroup0.Add(this);
                break;
            case 1:
                EnemyLangues.instance.ListeLangueGroup1.Add(this);
                break;
            
            default :
                throw new System.Exception("_numGroup inconnu!");
        }
    }

    private void Update() {
        if (isAttachedToPlayer)
        {
            Vector3 ma_position = gameObject.transform.position;
            Vector3 playerPos = PlayerMovement.instance.transform.position;

            // Both ends are set again every frame, so the line follows the tongue and the player
            // as they move.
            lr.positionCount = 2;
            lr.SetPosition(0, ma_position);
            lr.SetPosition(1, playerPos);
        }
    }

    public void LancerAnimReveil()
    {
        // While the tongue is already awake, the waking trigger is not sent again.
        if (isAwake) return;
        anim.SetTrigger("Trigger_GoWaking");
        isAwake = true;
    }

    public void LancerAnimSleep()
    {
        anim.SetTrigger("Trigger_GoSleep");
        isAwake = false;
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag != "PlayerBody") return;
        if (isDeactivated) return;

        // The group reset runs first because it clears this tongue's attach flag and hides the
        // group's lines. AttachToPlayer then sets the flag again and shows only this tongue's
        // line.
        DetacheAndActivateAll();
        AttachToPlayer();
    }

    private void DetacheAndActivateAll()
    {
        // No default case is needed here because Awake already throws for any group other than 0
        // or 1.
        switch (numGroup)
        {
            case 0:
                foreach (var langue in EnemyLangues.instance.ListeLangueGroup0)
                {
                    DetacheToPlayer(langue);
                }
                break;
            case 1:
                foreach (var langue in EnemyLangues.instance.ListeLangueGroup1)
                {
                    DetacheToPlayer(langue);
                }
                break;
        }
    }

    private void AttachToPlayer()
    {
        isAttachedToPlayer = true;

        lr.enabled = true;

        // Each PlayerAbilities setter clears any earlier restriction first, so the last tongue
        // grabbed decides the effect.
        switch (typeLangue)
        {
            case GlobalParameters.TypeLangue.Nothing: break;
            case GlobalParameters.TypeLangue.PreventRight: PlayerMovement.instance.AppliquerPreventMoveRight(); break;
            case GlobalParameters.TypeLangue.PreventLeft: PlayerMovement.instance.AppliquerPreventMoveLeft(); break;
            case GlobalParameters.TypeLangue.ForceRight: PlayerMovement.instance.AppliquerMoveRightAuto(); break;
            case GlobalParameters.TypeLangue.ForceLeft: PlayerMovement.instance.AppliquerMoveLeftAuto(); break;
        }

        // The grab sound plays on every attach, including for the Nothing type once it has been
        // activated.
        PlayerMovement.instance.PlayGrabAudio();
    }

    public void ActivateLangue()
    {
        LancerAnimReveil();
        // Clears the deactivated flag even for a Nothing tongue, which stays usable until its next
        // DeactivateLangue.
        isDeactivated = false;
    }

    public void DeactivateLangue()
    {
        LancerAnimSleep();
        isAttachedToPlayer = false;
        lr.enabled = false;

        // Only Nothing tongues fall back to the deactivated state; the other types stay grabbable
        // while asleep.
        if (typeLangue == GlobalParameters.TypeLangue.Nothing) isDeactivated = true;
    }

    /// <summary>
    /// Wakes and reactivates _langue and hides _langue's line. The isAttachedToPlayer flag cleared
    /// here belongs to the instance running this method, not to _langue.
    /// </summary>
    public void DetacheToPlayer(EnemyLangue _langue)
    {
        _langue.ActivateLangue();
        // This second call returns at once, because ActivateLangue has already set isAwake.
        _langue.LancerAnimReveil();

        isAttachedToPlayer = false;
        _langue.lr.enabled = false;
    }
}
