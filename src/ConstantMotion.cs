using UnityEngine;

public class ConstantMotion : MonoBehaviour
{
    /// <summary>
    /// The distance moved each second while enabled.
    /// </summary>
    public Vector3 position;

    void Update()
    {
        transform.localPosition += position * Time.deltaTime;
    }
}
