/*
 * Holds the five character animation objects and exposes the last instance to wake up as Instance.
 */
using UnityEngine;

public class CharactersProperties : MonoBehaviour
{
    public static CharactersProperties Instance { get; private set; }

    public GameObject TheFatDragonAnimation;
    public GameObject HoverBoardAnimation;
    public GameObject StolenCapeAnimation;
    public GameObject UFOFromPlutoAnimation;
    public GameObject RoosterAnimation;

    void Awake()
    {
        Instance = this;
    }
}
