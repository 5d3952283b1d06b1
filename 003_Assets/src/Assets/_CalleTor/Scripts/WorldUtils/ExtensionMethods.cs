using UnityEngine;

/// <summary>
/// set of shared methods, add more by launching them as you develop into here, or create your own extension methods file!
/// </summary>
public static class ExtensionMethods
{
    public static Vector3 GetTileWorldPosition(this UnityEngine.Tilemaps.Tilemap tilemap, Vector3 tilePickerPosition) 
    {
        //https://forum.unity.com/threads/need-to-get-position-of-tilemap-tile.581693/
        Vector3Int cellPosition = tilemap.WorldToCell(tilePickerPosition);
        return tilemap.CellToWorld(cellPosition);
    }
}
