/*
 * Extends the hero state with a skateboard projectile pool and origin, an ultra-beam origin, and
 * events for the skateboard launch, the charged attack and the ultra beam.
 */
using System;
using UnityEngine;
using UnityEngineWrapper;

public interface ISollavikState : IHeroState {

	IObjectPool SkateboardPool { get; }
	IUnityTransform SkateboardOrigin { get; }
	IUnityTransform UltraBeamOrigin { get; }
	void LaunchSkateboardProjectile();
	void CreateUltraBeam();
	void EndUltraBeam();
	event Action OnLaunchedSkatedboard;
	event Action OnAttackedCharged;
	event Action OnCreateUltraBeam;
}
