/*
 * Toggles the blinking text every blinkingRate seconds and plays a random sound each time the text
 * turns on. OnEnable resets the timer and hides the text, so each enable starts hidden and first
 * shows the text after about one period.
 */
using Sakura;
using Sakura.Core;
using UnityEngine;

public class PressAnywhereBlinking : MonoBehaviour
{
    public float blinkingRate = 1f;
    public RandomAudioClipSO blinkingSE;
    public GameObject blinkingText;
    float _currentTimer;
    void OnEnable()
    {
        _currentTimer = blinkingRate;
        blinkingText.SetActive(false);
    }

    void Update()
    {
        if (_currentTimer > 0)
        {
            _currentTimer -= Time.deltaTime;
        }
        else
        {
            _currentTimer = blinkingRate;
            blinkingText.SetActive(!blinkingText.activeSelf);
            if (blinkingText.activeSelf)
            {
                ServiceLocator.AudioPlayer.Play(blinkingSE.GetRandomSFX());
            }
        }

    }
}
