using UnityEngine;

/// <summary>
/// Moves a vector from one value to another over time. An abstract motion moves nothing on the
/// scene: its callers read AbstractVector. A from-to motion eased by the square root is the one
/// kind of each type that the menus use.
/// </summary>
public class Motion : MonoBehaviour
{
    public enum MotionType
    {
        Abstract
    }

    public enum BehaviourType
    {
        FromTo
    }

    public enum FunctionType
    {
        SquareRoot
    }

    public delegate void MotionEventHandler(Motion motion);

    public event MotionEventHandler OnMotionEnd;

    public float time;
    public float delay;
    public Vector3 from;
    public Vector3 to;
    public bool loop;
    public bool ignoreTimeScale;

    private float startTime;

    public Vector3 AbstractVector { get; private set; }

    public bool IsEnded { get; private set; }

    private float Now
    {
        get { return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time; }
    }

    public static Motion AddMotion(GameObject target, MotionType motionType, BehaviourType behaviourType, FunctionType functionType, float time, float delay, Vector3 from, Vector3 to, bool loop, bool ignoreTimeScale)
    {
        var motion = target.AddComponent<Motion>();
        motion.time = time;
        motion.delay = delay;
        motion.from = from;
        motion.to = to;
        motion.loop = loop;
        motion.ignoreTimeScale = ignoreTimeScale;
        motion.startTime = motion.Now;
        motion.AbstractVector = from;
        return motion;
    }

    void Update()
    {
        var progress = Mathf.Clamp01((Now - startTime - delay) / time);
        AbstractVector = Vector3.Lerp(from, to, Mathf.Sqrt(progress));
        if (progress < 1)
        {
            return;
        }
        if (loop)
        {
            startTime = Now;
            return;
        }
        IsEnded = true;
        Destroy(this);
        if (OnMotionEnd != null)
        {
            OnMotionEnd(this);
        }
    }
}
