/*
 * Power-ups live as components on the person. AttachPowerUp removes any that are present, adds one
 * whose duration is read from PlayerPrefs, and switches its effect on. Each frame the component
 * checks Progress and, once it reaches 1, removes itself and switches the effect off. Only
 * WineBooster and WormHole change shared state, on StatsController and PersonController; the other
 * types do nothing here.
 */
using UnityEngine;

/// <summary>
/// A power-up on the person: on for its duration, then it removes itself.
/// </summary>
public class PowerUp : MonoBehaviour
{
    public enum PowerUpType
    {
        None,
        GoldenStaff,
        WormHole,
        WineBooster,
        TigerClaw
    }

    public const float BaseDurationTime = 10.0f;
    public const float DurationTimePerLevel = 2.0f;

    private const string DurationTimePlayerPrefsPostfix = "DurationTime";

    public PowerUpType powerUpType;
    public float durationTime;

    private float startTime;

    /// <summary>
    /// From 0 when it is put on to 1 when its duration is over.
    /// </summary>
    public float Progress
    {
        get { return Mathf.Clamp01((Time.time - startTime) / durationTime); }
    }

    public static void SetPowerUpDurationTimeForPowerUpType(PowerUpType type, int level)
    {
        // Duration grows by 2 seconds per level from 10: level 3 stores 16, under a key such as
        // WineBoosterDurationTime.
        PlayerPrefs.SetFloat(type + DurationTimePlayerPrefsPostfix, BaseDurationTime + level * DurationTimePerLevel);
    }

    public static float GetPowerUpDurationTime(PowerUpType type)
    {
        return PlayerPrefs.GetFloat(type + DurationTimePlayerPrefsPostfix, BaseDurationTime);
    }

    /// <summary>
    /// Puts a power-up on, in place of the one that is on.
    /// </summary>
    public static PowerUp AttachPowerUp(GameObject person, PowerUpType type)
    {
        // Switching the old effect off before the new one goes on keeps a replaced WineBooster
        // from setting Multiplier back to 1 after the new one has set it to 2.
        UnattachPowerUps(person);
        var powerUp = person.AddComponent<PowerUp>();
        powerUp.powerUpType = type;
        powerUp.durationTime = GetPowerUpDurationTime(type);
        powerUp.startTime = Time.time;
        powerUp.SetEffect(true);
        return powerUp;
    }

    public static void UnattachPowerUps(GameObject person)
    {
        foreach (var powerUp in person.GetComponents<PowerUp>())
        {
            powerUp.SetEffect(false);
            Destroy(powerUp);
        }
    }

    void Update()
    {
        if (Progress >= 1)
        {
            UnattachPowerUps(gameObject);
        }
    }

    private void SetEffect(bool on)
    {
        switch (powerUpType)
        {
            case PowerUpType.WineBooster:
                // Going off sets 1, not whatever Multiplier was before.
                StatsController.Instance.Multiplier = on ? 2 : 1;
                break;
            case PowerUpType.WormHole:
                PersonController.Instance.IsWormHole = on;
                PersonController.Instance.IsFlyMode = on;
                break;
        }
    }
}
