/*
 * Describes a track item placed on a terrain part: its kind, lane, height and avoidance style are
 * set as fields, and InitObstacle turns them into a local position and per-kind setup. Static
 * helpers classify GameObjects by the Type of their Obstacle component, sorting kinds into
 * obstacles, power-ups and the rest. Stripe, Height and FreeStripes must be assigned before
 * InitObstacle runs, because it reads them. The Arc case reads FreeStripes, while the Dragon case
 * replaces it.
 */
using System.Collections.Generic;
using UnityEngine;
using IndexPair = DgLib.Pair<int, int>;
using DgLib;

public class Obstacle : MonoBehaviour
{
    #region Enums

    /// <summary>
    /// Kinds of track item. IsObstacleType counts eleven of them as obstacles and IsPowerUpType
    /// counts Claw, Portal, WineBooster and GoldenStaff as power-ups. Alcohol, Bonus and PortalEnd
    /// fall in neither group.
    /// </summary>
    public enum ObstacleType
    {
        Obstacle,
        Arc,
        Dragon,
        DragonRight,
        DragonLeft,
        Portal,
        Alcohol,
        Claw,
        Bonus,
        Bridge,
        WineBooster,
        GoldenStaff,
        ArcLanterns,
        DragonsFire,
        PortalEnd,
        ArcLeft,
        ArcMiddle,
        ArcRight
    };
    public ObstacleType Type;

    /// <summary>
    /// OnGround puts the item at the parent's zero height. CharacterLevel lifts it to the player's
    /// stationary height, measured in the parent's space.
    /// </summary>
    public enum ObstaclePosition
    {
        OnGround,
        CharacterLevel
    };
    public ObstaclePosition Position;

    public enum ObstacleWidth
    {
        OneStripe,
        AllStripes
    };
    public ObstacleWidth Width;

    /// <summary>
    /// Only Aside changes what InitObstacle does, and only for Arc items.
    /// </summary>
    public enum ObstacleAvoidWay
    {
        Aside,
        Up,
        Down,
        UpDown,
        None
    };
    public ObstacleAvoidWay AvoidWay;

    #endregion
    #region Fields

    public float lenght;
    public float Frequency;
    public List<BuildingsController.Environment.EnvironmentType> environmentTypes;



    #endregion
    #region Properties
    /// <summary>
    /// Lane multiplier. InitObstacle multiplies it by the player's stripeWidth to get local x, and
    /// the Dragon case rounds it to a lane index.
    /// </summary>
    public float Stripe { get; set; }
    /// <summary>
    /// Signed height in altitude steps. Positive values scale by movingUpAltitude; zero or negative
    /// values scale by movingDownAltitude. Both altitudes are taken as absolute values.
    /// </summary>
    public float Height { get; set; }
    /// <summary>
    /// Lanes left passable. An Arc with Aside reads the first entry, and a Dragon replaces the
    /// whole list.
    /// </summary>
    public List<int> FreeStripes { get; set; }
    #endregion

    #region Methods

    #region Unity Methods


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion

    /// <summary>
    /// Returns the index of the TerrainPart on the parent, or -1 when the parent has no
    /// TerrainPart.
    /// </summary>
    public int IndexNumber
    {
        get
        {
            var terrainPart = transform.parent.GetComponent<TerrainPart>();
            if(terrainPart != null)
            {
                return terrainPart.IndexNumber;
            }
            return -1;
        }
    }

    #region Static Methods



    public static bool IsObstacleRecursively(GameObject gObj)
    {
        return ObstacleRecursively(gObj) != null;
    }

    /// <summary>
    /// Walks up the hierarchy from gObj and returns the first Obstacle whose Type is an obstacle
    /// kind. An object without a parent ends the search with null before it is checked itself, so
    /// the topmost object is never tested. A power-up Obstacle fails IsObstacle, so the search
    /// skips it and continues upward.
    /// </summary>
    public static Obstacle ObstacleRecursively(GameObject gObj)
    {
        if (gObj.transform.parent == null)
        {
            return null;
        }
        if (Obstacle.IsObstacle(gObj))
        {
            return gObj.GetComponent<Obstacle>();
        }
        return Obstacle.ObstacleRecursively(gObj.transform.parent.gameObject);
    }

    public static bool IsObstacleType(ObstacleType type)
    {
        return type == ObstacleType.Obstacle  || type == ObstacleType.Arc 
            || type == ObstacleType.ArcLeft || type == ObstacleType.ArcRight || type == ObstacleType.ArcMiddle
            || type == ObstacleType.Dragon || type == ObstacleType.DragonRight 
            || type == ObstacleType.DragonLeft || type == ObstacleType.Bridge || type == ObstacleType.ArcLanterns || type == ObstacleType.DragonsFire;
    }

    /// <summary>
    /// Returns false when gObj has no Obstacle component; otherwise the Type decides.
    /// </summary>
    public static bool IsObstacle(GameObject gObj)
    {
        var obstacle = gObj.GetComponent<Obstacle>();
        if (obstacle == null)
        {
            return false;
        }
        return IsObstacleType(obstacle.Type);
    }

    public static bool IsPowerUpType(ObstacleType type)
    {
        return type == ObstacleType.Claw || type == ObstacleType.Portal || type == ObstacleType.WineBooster 
            || type == ObstacleType.GoldenStaff;
    }

    /// <summary>
    /// Requires gObj to carry an Obstacle component. The other helpers instead return false when it
    /// is missing.
    /// </summary>
    public static bool IsPowerUp(GameObject gObj)
    {
        var type = gObj.GetComponent<Obstacle>().Type;
        return IsPowerUpType(type);
    }

    /// <summary>
    /// Exact-kind check shared by IsAlcohol, IsPortal, IsWineBooster, IsGoldenStaff and IsClaw. It
    /// returns false when no Obstacle component is present.
    /// </summary>
    static bool IsObstacleType(GameObject gObj, ObstacleType type)
    {
        var obstacle = gObj.GetComponent<Obstacle>();
        if (obstacle == null)
        {
            return false;
        }
        return obstacle.Type == type;
    }

    public static bool IsAlcohol(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.Alcohol);
    }

    public static bool IsPortal(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.Portal);
    }

    public static bool IsWineBooster(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.WineBooster);
    }

    public static bool IsGoldenStaff(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.GoldenStaff);
    }

    public static bool IsClaw(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.Claw);
    }


    /// <summary>
    /// Sideways dragon speed, equal to half of forwardMinMovingSpeed. With a minimum of 40 it is
    /// 20*(40/40) = 20.
    /// </summary>
    private float DragonAsideDefaultMovingSpeed
    {
        get { return 20.0f * (PersonController.Instance.forwardMinMovingSpeed/40.0f); }
    }
    /// <summary>
    /// Places the item inside its parent first, then runs the setup for its kind.
    /// </summary>
    public void InitObstacle(object initObject)
    {
        // Lane x: with Stripe -1 and stripeWidth 9.5 the item sits at x = -9.5.
        var sWidth = Stripe * PersonController.Instance.stripeWidth;
        // Height 2 with movingUpAltitude 3 gives 6. Height -1 with movingDownAltitude -3 gives
        // -1*3 = -3, so the sign comes from Height. Alcohol gets height 0 while the player is in a
        // wormhole.
        var sHeight = (PersonController.Instance.IsWormHole && Type == ObstacleType.Alcohol ? 0 : Height) * Mathf.Abs(Height > 0 ? PersonController.Instance.movingUpAltitude : PersonController.Instance.movingDownAltitude); 
        float levelHeightPos;
        if (Position == ObstaclePosition.OnGround)
        {
            levelHeightPos = 0;
        }
        else
        {
            // Converts the player's stationary world position into the parent's local space, so y
            // matches the character's level.
            levelHeightPos = transform.parent.InverseTransformPoint(PersonController.Instance.StationaryPosition).y;
        }
        transform.localPosition = new Vector3(sWidth, sHeight + levelHeightPos, 0);
        transform.localRotation = Quaternion.identity;
        switch (Type)
        {
            case ObstacleType.Arc:
            {
                // Hides the arc's parts over the free lane. FreeStripes[0] of -1 hides box1 and
                // plane01; a value of 1 hides box3 and plane03. FreeStripes must hold at least one
                // entry here.
                if (AvoidWay == ObstacleAvoidWay.Aside)
                {
                    var index = FreeStripes[0];
                    transform.FindChild("ModelHolder").FindChild("box" + (index + 2)).gameObject.active = false;
                    transform.FindChild("ModelHolder").FindChild("plane0" + (index + 2)).gameObject.active = false;
                }
            }
                break;
            case ObstacleType.Dragon:
            {
                // Rounds Stripe to a lane index, and FreeStripes becomes the other lanes: Stripe 0
                // leaves {-1, 1}. A Stripe outside -1..1 removes nothing, so all three lanes stay
                // free.
                GetComponent<DragonController>().stripe = Mathf.RoundToInt(Stripe);
                FreeStripes = new List<int>() {-1, 0, 1};
                FreeStripes.Remove(Mathf.RoundToInt(Stripe));
            }
                break;
            case ObstacleType.DragonsFire:
            {
                var dragonsFire = GetComponent<DragonsFireController>();
                // Without a DragonsFireController, setup stops here.
                if (dragonsFire == null)
                    return;
                dragonsFire.SetRoadHeight(BuildingsController.IsMountains ? 2.35f : 0.5f);
            }
                break;
            case ObstacleType.DragonRight:
            {
                // Moves the dragon to its crossing start x, keeping the height computed above.
                // ConstantMotion is left disabled, so the dragon does not move yet. Its motion is
                // negative x scaled by current over minimum forward speed: with minimum 40 and
                // current 60 it is -20*60/40 = -30.
                transform.localPosition = new Vector3(GetComponent<DragonController>().acrossStartX,
                    transform.localPosition.y, transform.localPosition.z);
                GetComponent<ConstantMotion>().enabled = false;
                GetComponent<ConstantMotion>().position = new Vector3(-DragonAsideDefaultMovingSpeed, 0, 0) *
                                                          PersonController.Instance.ForwardMovingSpeed /
                                                          PersonController.Instance.forwardMinMovingSpeed;
            }
                break;
            case ObstacleType.DragonLeft:
            {
                // Mirror of DragonRight with positive x motion, so this dragon crosses the other
                // way.
                transform.localPosition = new Vector3(GetComponent<DragonController>().acrossStartX,
                    transform.localPosition.y, transform.localPosition.z);
                GetComponent<ConstantMotion>().enabled = false;
                GetComponent<ConstantMotion>().position = new Vector3(DragonAsideDefaultMovingSpeed, 0, 0) *
                                                          PersonController.Instance.ForwardMovingSpeed /
                                                          PersonController.Instance.forwardMinMovingSpeed;
            }
                break;
            // Portal, Alcohol and Claw get only the position set above. Kinds with no case, such
            // as Bridge, are skipped by the switch.
            case ObstacleType.Portal:
            {
            }
                break;
            case ObstacleType.Alcohol:
            {
            }       
                break;
            case ObstacleType.Claw:
            {
            }  
                break;
        }
    }

    /// <summary>
    /// Sets local x to one of three lanes 9.5 apart and returns the lane index. A null argument
    /// picks a random lane; the int form of Random.Range excludes its upper bound, so it yields -1,
    /// 0 or 1. A non-null argument must be a boxed int.
    /// </summary>
    private int InitPositionByStripe(object indexObj)
    {
        int index;
        if (indexObj == null)
        {
            index = Random.Range(-1, 2);
        }
        else
        {
            index = (int)indexObj;
        }
        transform.localPosition = new Vector3(index * 9.5f, transform.localPosition.y, transform.localPosition.z);
        return index;
    }

    

    #endregion
    #endregion
}
