/*
 * Groups motions and raises OnMotionsEnd once all of them have ended.
 */
using System.Collections.Generic;
using System.Linq;

public class MotionsCollection
{
    public delegate void MotionsEventHandler();

    public event MotionsEventHandler OnMotionsEnd;

    private readonly List<Motion> motions = new List<Motion>();

    public Motion this[int index]
    {
        get { return motions[index]; }
    }

    public void AddMotion(Motion motion)
    {
        motions.Add(motion);
        // Motion sets IsEnded before it raises OnMotionEnd, so the handler of the last motion to
        // end sees them all ended. A looping motion never ends, and an empty collection never
        // raises the event.
        motion.OnMotionEnd += ended =>
        {
            if (motions.All(m => m.IsEnded) && OnMotionsEnd != null)
            {
                OnMotionsEnd();
            }
        };
    }
}
