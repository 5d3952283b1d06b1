// Stand-in for UnityEngine.Tilemaps.Tilemap: cells of size 1 from its transform's position, and no tiles drawn.
// It is not Unity and holds none of Unity's code.
using System;

namespace UnityEngine.Tilemaps
{
    /// <summary>
    /// Unlike Unity, this ignores the grid's rotation and scale.
    /// </summary>
    public class Tilemap : Behaviour
    {
        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            Vector3 p = worldPosition - transform.position;
            return new Vector3Int((int)Math.Floor(p.x), (int)Math.Floor(p.y), (int)Math.Floor(p.z));
        }

        // The cell's lower-left corner.
        public Vector3 CellToWorld(Vector3Int cellPosition)
        {
            return transform.position + new Vector3(cellPosition.x, cellPosition.y, cellPosition.z);
        }
    }
}
