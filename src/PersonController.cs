/*
 * Drives the runner along z each frame and snaps it between three lanes on swipes. It turns each
 * new whole unit of distance into score through StatsController, and drains Alcohol until the run
 * stops. A trigger contact with a pooled item costs a life, refills alcohol or attaches a
 * power-up, and the item goes back to ObjectsPool. Awake only records the start position, so until
 * Restart runs, speed, lives and alcohol are 0 and an Update would stop the run at once unless
 * AlcoConsumptionZero is set. Stop sets the static stopped flag and calls GameOver only while
 * triggerOnce is false.
 */
using System;
using UnityEngine;

public class PersonController : MonoBehaviour
{
    public enum PlayerVehicle
    {
        TheFatDragon = 0,
        HoverBoard = 1,
        StolenCape = 2,
        UFOFromPluto = 3,
        None
    }

    public enum ViewType
    {
        FirstPerson,
        ThirdPerson
    }

    public static PersonController Instance;
    public static ViewType PersonView;
    /// <summary>
    /// Static, so it outlives Restart; nothing in this class sets it back to false.
    /// </summary>
    public static bool triggerOnce;
    public static bool stopped;

    #region Fields

    public Camera personCamera;
    public Camera followingCamera;
    public Transform Character;
    public Transform Person;
    /// <summary>
    /// Lane x is stripe times this width: -9.5, 0 or 9.5 at the default.
    /// </summary>
    public float stripeWidth = 9.5f;
    public float forwardMinMovingSpeed = 40.0f;
    public float movingUpAltitude = 4.0f;
    public float movingDownAltitude = -2.0f;
    /// <summary>
    /// Units of Alcohol lost per second: at 5, a full 100 lasts 20 seconds without a bottle.
    /// </summary>
    public float alcoholConsumption = 5.0f;

    private Vector3 startPosition;
    private int stripe;

    #endregion

    #region Properties

    public static PlayerVehicle Vehicle
    {
        // The vehicle is stored as an int; a missing key reads as 0, TheFatDragon.
        get { return (PlayerVehicle)PlayerPrefs.GetInt(StoreMenuController.PlayerVehicleKey, 0); }
    }

    public bool AlcoConsumptionZero { get; set; }
    public float Alcohol { get; private set; }
    public bool IsFlyMode { get; set; }
    public bool IsWormHole { get; set; }
    public float ForwardMovingSpeed { get; private set; }
    public int Lives { get; private set; }

    public Vector3 StationaryPosition
    {
        get { return Person.position; }
    }

    #endregion

    void Awake()
    {
        Instance = this;
        startPosition = transform.position;
    }

    public void Restart()
    {
        transform.position = startPosition;
        stripe = 0;
        stopped = false;
        ForwardMovingSpeed = forwardMinMovingSpeed;
        Lives = LivesOf(Vehicle);
        Alcohol = 100.0f;
        // Removing power-ups also switches their effects off, so a WineBooster left from the last
        // run sets Multiplier back to 1.
        PowerUp.UnattachPowerUps(gameObject);
    }

    /// <summary>
    /// The lives that the store's texts give each vehicle.
    /// </summary>
    static int LivesOf(PlayerVehicle vehicle)
    {
        switch (vehicle)
        {
            case PlayerVehicle.HoverBoard:
                return 2;
            case PlayerVehicle.StolenCape:
                return 3;
            case PlayerVehicle.UFOFromPluto:
                return 5;
            default:
                // TheFatDragon and None both land here.
                return 1;
        }
    }

    void Update()
    {
        if (stopped || GameController.IsPaused)
        {
            return;
        }
        if (InputController.Instance.IsInput(InputController.InputType.SwipeLeft))
        {
            stripe = Math.Max(-1, stripe - 1);
        }
        if (InputController.Instance.IsInput(InputController.InputType.SwipeRight))
        {
            stripe = Math.Min(1, stripe + 1);
        }
        var position = transform.position;
        // x jumps straight to the lane, and z moves speed times frame time, for example 40 × 0.02
        // = 0.8 units.
        transform.position = new Vector3(stripe * stripeWidth, position.y, position.z + ForwardMovingSpeed * Time.deltaTime);

        var stats = StatsController.Instance;
        var distance = Mathf.FloorToInt(transform.position.z - startPosition.z);
        // Only whole units gained since the last frame score: Distance 10 to 12 with Multiplier 2
        // adds 4.
        stats.Score += (distance - stats.Distance) * stats.Multiplier;
        stats.Distance = distance;

        if (!AlcoConsumptionZero)
        {
            Alcohol = Mathf.Max(0, Alcohol - alcoholConsumption * Time.deltaTime);
            if (Alcohol <= 0)
            {
                Stop();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (stopped)
        {
            return;
        }
        var obstacle = Obstacle.ObstacleRecursively(other.gameObject);
        if (obstacle != null)
        {
            var powerUp = GetComponent<PowerUp>();
            // An obstacle costs a life unless the attached power-up is TigerClaw; it is pulled
            // back to the pool either way.
            if (powerUp == null || powerUp.powerUpType != PowerUp.PowerUpType.TigerClaw)
            {
                Lives--;
            }
            ObjectsPool.Pull(obstacle.transform);
            if (Lives <= 0)
            {
                Stop();
            }
        }
        else if (Obstacle.IsAlcohol(other.gameObject))
        {
            // Bottles count even when alcohol does not drain, but they refill it to 100 only when
            // it does.
            StatsController.Instance.BottlesCount += 1;
            if (!AlcoConsumptionZero)
            {
                Alcohol = 100.0f;
            }
            ObjectsPool.Pull(other.transform);
        }
        else if (other.GetComponent<Obstacle>() != null && Obstacle.IsPowerUp(other.gameObject))
        {
            PowerUp.AttachPowerUp(gameObject, PowerUpTypeOf(other.gameObject));
            ObjectsPool.Pull(other.transform);
        }
    }

    static PowerUp.PowerUpType PowerUpTypeOf(GameObject item)
    {
        if (Obstacle.IsGoldenStaff(item))
        {
            return PowerUp.PowerUpType.GoldenStaff;
        }
        if (Obstacle.IsPortal(item))
        {
            return PowerUp.PowerUpType.WormHole;
        }
        if (Obstacle.IsWineBooster(item))
        {
            return PowerUp.PowerUpType.WineBooster;
        }
        // Any power-up item that matches none of the checks above is a TigerClaw.
        return PowerUp.PowerUpType.TigerClaw;
    }

    private void Stop()
    {
        stopped = true;
        if (!triggerOnce)
        {
            triggerOnce = true;
            GameController.Instance.GameOver();
        }
    }
}
