using UnityEngine;
using UnityEngine.Tilemaps;

public static class ExtensionMethods
{
    /// <summary>
    /// Returns world position of the center of the tile on which the 'tilePickerPosition' is
    /// </summary>
    public static Vector3 GetTileWorldPosition(this Tilemap tilemap, Vector3 tilePickerPosition)
    {
        Vector3 tileWorldPos = tilemap.CellToWorld(tilemap.WorldToCell(tilePickerPosition));
        // Adds one world unit on y to the cell origin; a cell at (3,5) gives (3,6,0).
        return tileWorldPos + new Vector3(0f, 1f, 0f);
    }
}
