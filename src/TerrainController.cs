/*
 * Each frame, parts whose start lies more than two lengths behind the person go back to
 * ObjectsPool from the front of the list. New parts are then pushed at z = index × partLength
 * until the road reaches partsAhead lengths past the person, and each is numbered and filled by
 * ObstaclesController. Restart empties the list and lays parts from index 0 at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps pooled road parts laid ahead of the person and pulls those left behind.
/// </summary>
public class TerrainController : MonoBehaviour
{
    public static TerrainController Instance;

    public Transform roadPart;
    public float partLength = 60.0f;
    public int partsAhead = 4;

    private readonly List<TerrainPart> parts = new List<TerrainPart>();
    private int nextIndex;

    void Awake()
    {
        Instance = this;
    }

    public void Restart()
    {
        parts.Clear();
        nextIndex = 0;
        Update();
    }

    void Update()
    {
        var personZ = PersonController.Instance.transform.position.z;
        while (parts.Count > 0 && parts[0].transform.position.z + 2 * partLength < personZ)
        {
            ObjectsPool.Pull(parts[0].transform);
            parts.RemoveAt(0);
        }
        while (nextIndex * partLength < personZ + partsAhead * partLength)
        {
            LayPart();
        }
    }

    void LayPart()
    {
        var index = nextIndex++;
        var part = ObjectsPool.Push(roadPart, new Vector3(0, 0, index * partLength), Quaternion.identity);
        // The index is used up even when the pool gives nothing, so the laying loop still ends.
        if (part == null)
        {
            return;
        }
        var terrainPart = part.GetComponent<TerrainPart>();
        terrainPart.IndexNumber = index;
        parts.Add(terrainPart);
        ObstaclesController.Instance.FillTerrainPart(terrainPart, partLength);
    }
}
