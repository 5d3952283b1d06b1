/*
 * Builds the test level in code and returns it with references to the parts the host reports on.
 * Build creates objects through Spawn, adds their components and fills their private fields
 * through Set. Only after all of that does it activate the roots, in creation order, so each
 * script's Awake runs once with its fields already set. Box and Trigger size the colliders, and
 * Tongue assembles one tongue enemy with its LDtk field strings. Clear destroys every object in
 * Host.Scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Tilemaps;
using TMPro;
using LDtkUnity;

// The host's part of loading a scene: builds the small level that the README draws from the game's own classes,
// sets their serialized fields as Unity's serializer would, then activates them.
public class Level
{
    /// <summary>
    /// A layer index, not a mask: Build shifts it to 1 &lt;&lt; 8 = 256. Ground is put on this
    /// layer so that both ground masks see the floor and the block.
    /// </summary>
    public const int GroundLayer = 8;
    public const string Tip = "Saut pour sauter, Dash pour foncer !";

    public GameObject Player;
    public PlayerMovement Movement;
    public PlayerAbilities Abilities;
    public Animator PlayerAnim;
    public Transform LedgeGrabPoint;
    public TextMeshPro MindControlText;
    public AudioSource DashAudio;
    public AudioSource GrabAudio;
    public TextMeshPro SignText;
    public List<EnemyLangue> Tongues = new List<EnemyLangue>();
    public Animator FlowerAnim;

    public static Level Build()
    {
        var level = new Level();
        LayerMask groundMask = 1 << GroundLayer;

        Spawn("EnemyLangues", 0f, 0f).AddComponent<EnemyLangues>();
        // The prefab is a bare GameObject made without Spawn, so it is an active root left at the
        // origin. Instantiate names its copies "ExplosionSang(Clone)", which is the name Program
        // counts as explosions.
        Set(Spawn("PrefabManager", 0f, 0f).AddComponent<PrefabManager>(), "pref_ExplosionSang", new GameObject("ExplosionSang"));

        #region Ground: the floor from x -12 to 30, top at y 0; the block from x 6 to 9, top at y 2
        var ground = Spawn("Ground", 0f, 0f);
        ground.layer = GroundLayer;
        ground.AddComponent<Tilemap>();
        Box(ground, 9f, -0.5f, 42f, 1f, false);
        Box(ground, 7.5f, 1f, 3f, 2f, false);
        #endregion

        #region Player
        // At y 0.5 the 1-high Body box spans y 0 to 1, exactly on the floor top. The y overlap is
        // 0, below the push-out skin, so the first step does not shove the player.
        var player = level.Player = Spawn("Player", 0f, 0.5f);
        // With gravity at -9.81 and a scale of 3, each 0.02 s step adds about -0.59 to the
        // vertical speed.
        player.AddComponent<Rigidbody2D>().gravityScale = 3f;
        var movement = level.Movement = player.AddComponent<PlayerMovement>();
        var abilities = level.Abilities = player.AddComponent<PlayerAbilities>();
        var animator = player.AddComponent<PlayerAnimator>();
        var ledge = player.AddComponent<LedgeGrabBehaviour>();
        Box(Spawn("Body", 0f, 0f, player), 0f, 0f, 0.8f, 1f, false).gameObject.tag = "PlayerBody";

        Set(movement, "movementSpeed", 6f);
        Set(movement, "jumpForce", 12f);
        Set(movement, "fallMultiplier", 1.5f);
        Set(movement, "lowJumpMultiplier", 2f);
        Set(movement, "groundMask", groundMask);
        // The 0.1-high trigger sits at world y 0, half inside the floor, so it touches the ground
        // layer while the player stands.
        Set(movement, "groundCheckCollider2d", Box(Spawn("GroundCheck", 0f, -0.5f, player), 0f, 0f, 0.6f, 0.1f, true));
        Set(movement, "grabAudio", level.GrabAudio = Spawn("GrabAudio", 0f, 0f, player).AddComponent<AudioSource>());
        Set(movement, "teleportPointAfterClimb", Spawn("TeleportPointAfterClimb", 0.9f, 1.1f, player).transform);
        Set(movement, "ledgeGrabPoint", level.LedgeGrabPoint = Spawn("LedgeGrabPoint", 0.4f, 0.5f, player).transform);

        Set(abilities, "dashAudio", level.DashAudio = Spawn("DashAudio", 0f, 0f, player).AddComponent<AudioSource>());
        Set(abilities, "textMindControl", level.MindControlText = Spawn("MindControlText", 0f, 1.5f, player).AddComponent<TextMeshPro>());

        Set(animator, "animator", level.PlayerAnim = Spawn("Sprite", 0f, 0f, player).AddComponent<Animator>());
        // This is the only clip length given, so GetCurrentAnimatorStateInfo reports 0 s for every
        // other state.
        level.PlayerAnim.clipLengths["Player_ledgeClimb"] = 0.25f;

        Set(ledge, "emptyTileCol2D", Box(Spawn("EmptyTile", 0.5f, 0.8f, player), 0f, 0f, 0.2f, 0.2f, true));
        Set(ledge, "fullTileCol2D", Box(Spawn("FullTile", 0.5f, 0.2f, player), 0f, 0f, 0.2f, 0.2f, true));
        Set(ledge, "tilePicker", Spawn("TilePicker", 0.55f, 0.2f, player).transform);
        Set(ledge, "groundMask", groundMask);
        #endregion

        #region Sign, imported from LDtk
        var sign = Trigger("Panneau_Tips", 3f);
        var tips = sign.AddComponent<Panneau_Tips>();
        Set(tips, "goText", level.SignText = Spawn("Text", 0f, 1.5f, sign).AddComponent<TextMeshPro>());
        var fields = sign.AddComponent<LDtkFields>();
        fields.values["Tip"] = Tip;
        // The import hook is called by hand once the field is set. It goes to the first component
        // on the sign that implements the interface.
        sign.GetComponent<ILDtkImportedFields>().OnLDtkImportFields(fields);
        #endregion

        level.Tongues.Add(Tongue("Langue_Nothing", 12f, 0, GlobalParameters.TypeLangue.Nothing));
        level.Tongues.Add(Tongue("Langue_PreventLeft", 15f, 0, GlobalParameters.TypeLangue.PreventLeft));
        Trigger("Lumiere", 18f).AddComponent<Lumiere>();
        level.Tongues.Add(Tongue("Langue_ForceRight", 21f, 1, GlobalParameters.TypeLangue.ForceRight));
        var flower = Trigger("Flower", 25f);
        Set(flower.AddComponent<Flower>(), "anim", level.FlowerAnim = flower.AddComponent<Animator>());
        Trigger("Ronces", -8f).AddComponent<Ronces>();
        Spawn("Deactivator", 28f, 0f).AddComponent<Deactivator>();

        // ToList takes a snapshot because any Awake that creates an object adds it to Host.Scene.
        // Roots wake in creation order, and children wake with their root, so EnemyLangues and
        // PrefabManager get Awake first.
        foreach (var root in Host.Scene.Where(o => o.transform.parent == null).ToList())
        {
            root.SetActive(true);
        }
        return level;
    }

    // A tongue as LDtk imports it, hanging at y 1.5, still inactive.
    public static EnemyLangue Tongue(string name, float x, int group, GlobalParameters.TypeLangue type)
    {
        var tongue = Spawn(name, x, 1.5f);
        var fields = tongue.AddComponent<LDtkFields>();
        fields.values["LangueGroup"] = group.ToString();
        fields.values["EnumTypeLangue"] = type.ToString();
        fields.values["radius"] = "1";
        // The stub's default radius of 0.5 is kept, so the trigger circle spans y 1 to 2.
        tongue.AddComponent<CircleCollider2D>().isTrigger = true;
        tongue.AddComponent<LineRenderer>();
        var langue = tongue.AddComponent<EnemyLangue>();
        Set(langue, "anim", tongue.AddComponent<Animator>());
        return langue;
    }

    // What Unity's serializer does for a [SerializeField] field.
    public static void Set(object target, string field, object value)
    {
        // GetField finds private fields declared on the target's own class, but not private fields
        // of a base class. An unknown name gives null and so a NullReferenceException, and a value
        // of the wrong type makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Clear()
    {
        // The snapshot is needed because Destroy removes each object, and its children, from
        // Host.Scene.
        foreach (var o in Host.Scene.ToList())
        {
            Object.Destroy(o);
        }
    }

    // A root object starts inactive, so that its fields are set before Awake; a child follows its parent.
    private static GameObject Spawn(string name, float x, float y, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent == null) go.SetActive(false);
        else go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    private static BoxCollider2D Box(GameObject go, float x, float y, float width, float height, bool isTrigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(x, y);
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    // A 1 x 2 trigger standing on the floor.
    private static GameObject Trigger(string name, float x)
    {
        // Centred at y 1 with a height of 2, the box spans y 0 to 2.
        var go = Spawn(name, x, 1f);
        Box(go, 0f, 0f, 1f, 2f, true);
        return go;
    }
}
