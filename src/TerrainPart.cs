using UnityEngine;

public class TerrainPart : MonoBehaviour
{
    /// <summary>
    /// The part's place along the road, counting up from 0 at the start of a game.
    /// </summary>
    public int IndexNumber;
}
