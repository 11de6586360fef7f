/*
 * Sets the renderer's main texture to survivalTexture in Survival mode and to normalTexture in any
 * other mode.
 */
using UnityEngine;

public class SurvivalObject : MonoBehaviour
{
    public Texture2D normalTexture;
    public Texture2D survivalTexture;

    public void SetTexture(GameController.GameMode mode)
    {
        renderer.material.mainTexture = mode == GameController.GameMode.Survival ? survivalTexture : normalTexture;
    }
}
