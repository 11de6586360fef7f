/*
 * Awake registers a pool entry for each obstacle and item prefab. Restart sets the first position
 * ahead of the person. Each FillTerrainPart call places objects from nextZ until that part ends.
 * Because nextZ persists between calls, spacing carries over from one road part to the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Lays the obstacles and items on the road parts, one after another along the road.
/// </summary>
public class ObstaclesController : MonoBehaviour
{
    public static ObstaclesController Instance;

    public int poolCount = 12;
    public float freeDistance = 60.0f;

    private float nextZ;

    void Awake()
    {
        Instance = this;
        // This needs the Instances of HidrancesProperties, ItemsProperties and ObjectsPool to
        // exist before this Awake runs.
        foreach (var obstacle in HidrancesProperties.Instance.obstacles.Concat(ItemsProperties.Instance.obstacles))
        {
            ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement { obj = obstacle.transform, count = poolCount });
        }
    }

    public void Restart()
    {
        // With the person at z 0, the first object lands at z 60.
        nextZ = PersonController.Instance.transform.position.z + freeDistance;
    }

    /// <summary>
    /// Fills a new road part from where the last one ended, each object spaced by its length.
    /// </summary>
    public void FillTerrainPart(TerrainPart part, float partLength)
    {
        var partZ = part.transform.position.z;
        var environment = BuildingsController.Instance.CurrentEnvironment.environmentType;
        var candidates = HidrancesProperties.Instance.obstacles.Concat(ItemsProperties.Instance.obstacles)
            .Where(o => o.environmentTypes.Contains(environment)).ToList();
        // The loop runs while nextZ is inside the part, so the last object may reach past the
        // part's end, and nextZ carries into the next part.
        while (nextZ < partZ + partLength)
        {
            var prefab = PickObstacle(candidates);
            if (prefab == null)
            {
                return;
            }
            var z = nextZ;
            // nextZ advances before the push, so when the pool gives nothing, that stretch of road
            // stays empty.
            nextZ += prefab.lenght;
            var pushed = ObjectsPool.Push(prefab.transform);
            if (pushed == null)
            {
                continue;
            }
            var obstacle = pushed.GetComponent<Obstacle>();
            obstacle.Height = 0;
            if (obstacle.Width == Obstacle.ObstacleWidth.OneStripe)
            {
                // The integer Random.Range excludes its upper bound, so the stripe is -1, 0 or 1,
                // and the other two stripes stay free.
                obstacle.Stripe = Random.Range(-1, 2);
                obstacle.FreeStripes = new List<int> { -1, 0, 1 };
                obstacle.FreeStripes.Remove(Mathf.RoundToInt(obstacle.Stripe));
            }
            else
            {
                obstacle.Stripe = 0;
                obstacle.FreeStripes = new List<int> { Random.Range(-1, 2) };
            }
            pushed.parent = part.transform;
            obstacle.InitObstacle(null);
            // The parent is set first, so z is local: with the part at z 100 and the object due at
            // 130, the local z is 30.
            pushed.localPosition = new Vector3(pushed.localPosition.x, pushed.localPosition.y, z - partZ);
        }
    }

    /// <summary>
    /// One of the obstacles and items of the current environment, picked by their frequencies.
    /// </summary>
    static Obstacle PickObstacle(List<Obstacle> candidates)
    {
        // Frequencies 3, 1 and 4 with a pick of 3.5 leave 0.5 after the first candidate and -0.5
        // after the second, so the second is picked. With no candidates the sum is 0 and the
        // result is null, which ends the fill.
        var pick = Random.Range(0, candidates.Sum(o => o.Frequency));
        foreach (var candidate in candidates)
        {
            pick -= candidate.Frequency;
            if (pick < 0)
            {
                return candidate;
            }
        }
        return null;
    }
}
