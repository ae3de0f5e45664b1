/*
 * Declares an animated score text, lerped by a coroutine on a host MonoBehaviour. UpdateScore sets
 * the new score, an optional end callback, and a previous score that defaults to 0.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngineWrapper;

public interface IScoreTextAnimator {

	uint CurrentScore { get; }
	MonoBehaviour Host { get; }
	bool LerpingScore { get; }
	WaitForSeconds LerpScoreWait { get; }
	IUnityText ScoreText { get; }
	uint TargetScore { get; }
	Action EndCallback { get; }

	IEnumerator LerpScoreText();
	void SetProperties(IUnityText Text, MonoBehaviour Host, float lerpWait);
	void UpdateScore(uint newScore, Action EndCallback = null, uint prevScore = 0);
	void Reset();

}
