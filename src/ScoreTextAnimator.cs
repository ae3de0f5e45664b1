/*
 * Counts a displayed score toward a target inside a coroutine hosted on a MonoBehaviour, writing
 * the text after each step and waiting LerpScoreWait between steps. UpdateScore sets the target
 * and starts the coroutine only when none is running, so a running count simply picks up the new
 * target. Reset stops a running count and shows 0.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngineWrapper;

/// <summary>
/// Lerps the text of the target IUnityText to the target score
/// </summary>
public class ScoreTextAnimator : IScoreTextAnimator
{
    public IUnityText ScoreText { get; private set; }
    public MonoBehaviour Host { get; private set; }


    public uint CurrentScore { get; private set; }
    public uint TargetScore { get; private set; }


    const float DEFAULT_LERP_WAIT = 0.01f;
    public WaitForSeconds LerpScoreWait { get; private set; }
    public bool LerpingScore { get; private set; }
    public Action EndCallback { get; private set; }
    private Coroutine lerpRoutine;
    /// <summary>
    /// The parameterless form needs SetProperties before UpdateScore, which uses Host and the text.
    /// </summary>
    public ScoreTextAnimator() { }
    public ScoreTextAnimator(IUnityText Text, MonoBehaviour Host, float lerpWait = DEFAULT_LERP_WAIT)
    {
        SetProperties(Text, Host, lerpWait);
    }

    public void SetProperties(IUnityText Text, MonoBehaviour Host, float lerpWait = DEFAULT_LERP_WAIT)
    {
        ScoreText = Text;
        this.Host = Host;
        LerpScoreWait = new WaitForSeconds(lerpWait);
    }
    public void UpdateScore(uint newScore, Action EndCallback = null, uint prevScore = 0)
    {
        TargetScore = newScore;
        this.EndCallback = EndCallback;

        // A prevScore of 0 keeps the current value, so a count cannot be restarted from 0 this
        // way; Reset does that.
        if (prevScore != 0)
        {
            CurrentScore = prevScore;
        }

        if (!LerpingScore)
        {
            lerpRoutine = Host.StartCoroutine(LerpScoreText());
        }
    }
    public IEnumerator LerpScoreText()
    {
        LerpingScore = true;

        while (CurrentScore != TargetScore)
        {
            // The step is a tenth of the power of ten at or below the gap, never less than 1. From
            // 0 to 1234 it takes 3 steps of 100 to reach 300, then 84 steps of 10 to reach 1140,
            // then 94 steps of 1.
            var diff = Mathf.Abs((float)TargetScore - (float)CurrentScore);
            int digits = Mathf.FloorToInt(Mathf.Log10(diff) + 1);
            // With digits 1, the clamp's max is 0, which gives 0; the loop below is then skipped
            // and the step stays 1.
            digits = Mathf.Clamp(digits, 1, digits - 1);

            int increment = TargetScore > CurrentScore ? 1 : -1;
            for (int i = 1; i < digits; i++)//start at 1 due to increment = 1 | //for digits 4 i 10 becomes 1000
            {
                increment *= 10;
            }

            float newScoreVal = Mathf.Clamp(CurrentScore + increment, 0, uint.MaxValue);
            CurrentScore = (uint)newScoreVal;

            // Thousands separators for nonzero values, e.g. 1024 shows as 1,024 and 5 as 5; 0 shows
            // plainly as 0.
            var format = CurrentScore > 0 ? "#,0" : null;                       //0 -> 0     42 -> 42      1024 -> 1,024
            ScoreText.text = CurrentScore.ToString(format);

            yield return LerpScoreWait;
        }


        // The flag is cleared before the callback runs, so a callback that calls UpdateScore
        // starts a new count.
        LerpingScore = false;
        if (EndCallback != null)            
        { 
            EndCallback.Invoke();
        }

        yield return null;
    }

    public void Reset()
    {
        // A count still running is stopped, so a later UpdateScore does not run beside it.
        if (LerpingScore)
        {
            Host.StopCoroutine(lerpRoutine);
        }
        LerpingScore = false;
        CurrentScore = 0;
        if (ScoreText != null)
        {
            ScoreText.text = "0";
        }
    }
}
