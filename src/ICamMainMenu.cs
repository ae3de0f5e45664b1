/*
 * Declares a camera exposing its object, a BlurOptimized effect and a blur toggle.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngineWrapper;

public interface ICamMainMenu
{
    IUnityGameObject GO { get; }

    BlurOptimized Blur { get; }

    bool Started { get; }

    void ToggleBlur(bool on);
}
