using System;
using System.Collections;
using UnityEngine;
using UnityEngineWrapper;

/// <summary>
/// Flashes the renderer sprite for the given amount of times at the given interval.
/// </summary>
public class SpriteFlasher : ISpriteFlasher
{
    /// <summary>
    /// Amount of time between each flash.
    /// </summary>
    public float Interval { get; private set; }
    /// <summary>
    /// WaitForSeconds instance bount to the interval.
    /// </summary>
    public WaitForSeconds IntervalWait { get; private set; }
    /// <summary>
    /// Amount of flashes that will be executed.
    /// </summary>
    public int Flashes { get; private set; }
    /// <summary>
    /// Graphics that will have the SpriteFlasher enabled property toggled.
    /// </summary>
    public IUnityImage[] Imgs { get; private set; }
    /// <summary>
    /// Renderers that will have the Enabled property toggled.
    /// </summary>
    public IUnitySpriteRenderer[] Rdrs { get; private set; }
    /// <summary>
    /// Amount of times the sprite has flashed already.
    /// </summary>
    int counter;
    /// <summary>
    /// Kept so a new start can stop the running flash first; null once a flash has finished.
    /// </summary>
    Coroutine flashCoroutine;

    public SpriteFlasher(IUnityImage img, float interval, int flashes)
    {
        Imgs = new IUnityImage[] { img };
        SharedConstructor(interval, flashes);
    }
    public SpriteFlasher(IUnityImage[] imgs, float interval, int flashes)
    {
        Imgs = imgs;
        SharedConstructor(interval, flashes);
    }
    public SpriteFlasher(IUnitySpriteRenderer rdr, float interval, int flashes)
    {
        Rdrs = new IUnitySpriteRenderer[] { rdr };
        SharedConstructor(interval, flashes);
    }
    public SpriteFlasher(IUnitySpriteRenderer[] rdrs, float interval, int flashes)
    {
        Rdrs = rdrs;
        SharedConstructor(interval, flashes);
    }

    #region Contructors
    /// <summary>
    /// Sets common parameters for all constructors.
    /// </summary>
    public void SharedConstructor(float interval, int flashes)
    {
        Interval = interval;
        IntervalWait = new WaitForSeconds(Interval);
        Flashes = flashes;
    }
    #endregion

    /// <summary>
    /// Starts the flashing behaviour and optionally a call back to be executed.
    /// </summary>
    public void StartFlashing(MonoBehaviour coroutineHost, Action EndCallback = null, Action ToggleCallback = null)
    {
        // if flashing right now, stop to not overlap, setting back sprites left flipped mid-cycle
        if (flashCoroutine != null)
        {
            coroutineHost.StopCoroutine(flashCoroutine);
            if (counter % 2 == 1)
            {
                ToggleSprites();
            }
        }

        flashCoroutine = coroutineHost.StartCoroutine(FlashCoroutine(EndCallback, ToggleCallback));
    }
    /// <summary>
    /// Flashing behaviour.
    /// </summary>
    public IEnumerator FlashCoroutine(Action EndCallback, Action ToggleCallback)
    {
        counter = 0;
        // Each pass toggles once, so an even Flashes leaves the renderers in their starting state
        // and an odd count leaves them flipped.
        while (counter < Flashes)
        {
            counter++;

            ToggleSprites();
            if (ToggleCallback != null)
            {
                ToggleCallback.Invoke();
            }

            yield return IntervalWait;
        }
        flashCoroutine = null;

        if (EndCallback != null)
        {
            EndCallback.Invoke();
        }

        yield return null;
    }

    /// <summary>
    /// Toggles the on/off state of every single renderer of the renderer collection.
    /// </summary>
    public void ToggleSprites()
    {
        if (Imgs != null)
        {
            for (int i = 0; i < Imgs.Length; i++)
            Imgs[i].enabled = !Imgs[i].enabled;
        }

        if (Rdrs != null)
        {
            for (int i = 0; i < Rdrs.Length; i++)
                Rdrs[i].enabled = !Rdrs[i].enabled;
        }
    }

    /// <summary>
    /// Force stops the flashing and ends the counter.
    /// </summary>
    public void ForceEndFlashing()
    {
        // Pushing the counter past Flashes ends the loop after the current wait, and EndCallback
        // still runs.
        counter = Flashes + 1;
    }
}
