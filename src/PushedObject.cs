using UnityEngine;

public class PushedObject : MonoBehaviour
{
    public bool Pushed;

    /// <summary>
    /// Whether the object is a pool instance that is now pushed.
    /// </summary>
    public static bool IsPushedObject(GameObject gObj)
    {
        var pushedObject = gObj.GetComponent<PushedObject>();
        return pushedObject != null && pushedObject.Pushed;
    }
}
