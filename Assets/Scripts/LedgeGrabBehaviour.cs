/*
 * Detects a ledge while the player falls and gives PlayerMovement the world point to snap to. Two
 * box probes are used: the lower one must touch ground while the upper one must not, which marks
 * the top of a wall. A tile picker point then finds the tilemap, and the corner of the tile under
 * that point becomes the grab position. After the player drops from a ledge, a short cooldown
 * stops the same ledge from being grabbed again at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class LedgeGrabBehaviour : MonoBehaviour
{
    [SerializeField] private BoxCollider2D emptyTileCol2D;
    [SerializeField] private BoxCollider2D fullTileCol2D;
    [SerializeField] private Transform tilePicker;
    [SerializeField] private LayerMask groundMask;

    private PlayerMovement playerMovement;
    private bool canGrabLedge = true;

    private void Awake() {
        playerMovement = GetComponent<PlayerMovement>();
    }

    // Changement d'etat pour un etat considéré comme Ledge grabbed
    private void FixedUpdate() {
        // A grab is only tried when the player is airborne, moving strictly downward, in the
        // Normal global state and outside the regrab cooldown.
        if (playerMovement.IsGrounded == true) return;
        if (playerMovement.Rb.velocity.y >= 0) return;
        if (playerMovement.currentPlayerStateGlobal != PlayerMovement.PlayerStateGlobal.Normal) return;
        if (!canGrabLedge) return;

        if (fullTileCol2D.IsTouchingLayers(groundMask) && !emptyTileCol2D.IsTouchingLayers(groundMask))
        {
            // A raycast with zero direction only reports the ground collider that overlaps the
            // picker point.
            var tilePickerHit = Physics2D.Raycast(tilePicker.position, Vector2.zero, 1f, groundMask);
            if (tilePickerHit.collider == null) return;
            
            Tilemap tilemap = tilePickerHit.collider.GetComponent<Tilemap>();

            // The returned point is the tile's cell corner moved up one unit. For example, a cell
            // whose origin is at (4,2) gives (4,3).
            Vector3 tileWorldPos = tilemap.GetTileWorldPosition(tilePicker.position);

            // When the player faces left, the grab edge is the other side of the tile, so (4,3)
            // becomes (5,3). This treats one cell as one world unit.
            if (!playerMovement.IsFacingRight) tileWorldPos += new Vector3(1f, 0f, 0f);

            playerMovement.ChangeGrabLedge(tileWorldPos);
        }
    }

    public void BeginCantGrabForDuration()
    {
        canGrabLedge = false;
        // Stopping before starting means repeated calls restart the full 0.3 s window instead of
        // running overlapping timers.
        StopCoroutine(nameof(PreventRegrabSameLedgeAfterRelease));
        StartCoroutine(nameof(PreventRegrabSameLedgeAfterRelease));
    }

    private IEnumerator PreventRegrabSameLedgeAfterRelease()
    {
        yield return new WaitForSeconds(0.3f);
        canGrabLedge = true;
    }
}
