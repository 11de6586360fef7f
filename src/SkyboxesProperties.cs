/*
 * Scene-wide holder of the normal and survival skybox materials, reached through Instance.
 */
using UnityEngine;

public class SkyboxesProperties : MonoBehaviour
{
    public static SkyboxesProperties Instance { get; private set; }

    public Material normalSkybox;
    public Material survivalSkybox;

    void Awake()
    {
        Instance = this;
    }
}
