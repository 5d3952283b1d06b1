/*
 * Snaps a grid-local position to the centre of its tilemap cell by converting to cell coordinates,
 * then interpolating at cell index plus 0.5.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public static class ExtensionMethods
{
    public static Vector3 GetTileWorldPosition(this Tilemap tilemap, Vector3 tilePickerPosition)
    {
        var tilePosition = tilemap.layoutGrid.LocalToCell(tilePickerPosition);
        var worldPosition3 = tilemap.CellToLocalInterpolated(tilePosition + new Vector3(0.5f, 0.5f, 0f));
        return worldPosition3;
    }
}
