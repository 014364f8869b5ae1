using UnityEngine;

namespace Levels
{
    /// <summary>
    /// Marks a tile of the generated floor.
    /// </summary>
    public class FloorTile : MonoBehaviour
    {
    }
}
