/*
 * Declares a visual effect that is played by effect and layer order, with its particle systems and
 * an end step.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IVFX {

	IUnityAnimator Anim{ get; }
	ParticleSystem[] ParticleSysts { get; }
	void Play(VFX.Effect effect, VFX.OrdingInLayer spawnLayerOrder = VFX.OrdingInLayer.Default);
	void PlayParticles();
	void EndVFX();

}
