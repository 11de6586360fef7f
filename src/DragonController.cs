/*
 * Holds a stripe and a starting x, with no behaviour of its own.
 */
using UnityEngine;

public class DragonController : MonoBehaviour
{
    public int stripe;
    public float acrossStartX;
}
