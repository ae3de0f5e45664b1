/*
 * Pooled visual-effect object that plays one of several named animator states or its particle
 * systems, then returns itself to the pool. Awake wraps the transform, the animator and a
 * SpriteRenderer found with GetComponentInChildren. It also records each direct child's local
 * position. PlayParticles restores those positions, starts the particle systems, and schedules
 * EndVFX, which calls Despawn. OnDespawn resets sorting order, color, sprite and transform, ready
 * for the next spawn.
 */
using UnityEngine;
using UnityEngineWrapper;

public class VFX : APooledObject, IVFX {
	/// <summary>
	/// Indexed by (int)Effect, so entries must stay in the same order as the Effect enum, and each
	/// Effect member needs an entry here.
	/// </summary>
	string[] anims = new string[] { "vfx golpe debil", "vfx golpe fuerte", "vfx ultra charge", "vfx explosion", "vfx grafity spray", "vfx grafity cloud" };
	/// <summary>
	/// These values are cast straight to a sprite sorting order. OnDespawn resets the order to
	/// Default.
	/// </summary>
	public enum OrdingInLayer {
		Default = 10,
		ActorOrder = 0,
		AboveBackgroundBelowActor = 1,
		Background = -2
	}

	public enum Effect {
		GolpeDebil,
		GolpeFuerte,
		UltraCharge,
		Explosion,
		GrafitySpray,
		GraffitiCloud
	}
  #region Properties
  public IUnityAnimator Anim { get; private set; }
  public ParticleSystem[] ParticleSysts { get; private set; }
  public IUnityTransform[] ParticleChildrenTfms { get; private set; }
  public Vector3[] ParticleChildrenLocPos { get; private set; }
  public IUnitySpriteRenderer VFXSprite { get; private set; }
  public IUnityTransform Tfm { get; private set; }
  #endregion
  private void Awake() {
		Tfm = new UnityTransform(gameObject.transform);
		Anim = new UnityAnimator(GetComponent<Animator>());
    ParticleSysts = GetComponentsInChildren<ParticleSystem>();
		// These arrays count direct children only, while ParticleSysts comes from
		// GetComponentsInChildren, which also includes this object and deeper descendants, so the
		// counts can differ.
		ParticleChildrenTfms = new IUnityTransform[Tfm.childCount];
		ParticleChildrenLocPos = new Vector3[Tfm.childCount];
		for (int i = 0; i < Tfm.childCount; i++) {
			UnityTransform child = new UnityTransform(Tfm.GetChild(i));
			ParticleChildrenTfms[i] = child;
			ParticleChildrenLocPos[i] = child.localPosition;
		}
		VFXSprite = new UnitySpriteRenderer(GetComponentInChildren<SpriteRenderer>());
	}
  #region Pool
  public override void OnDespawn() {
		if (VFXSprite != null && VFXSprite.Value() != null) {
			VFXSprite.sortingOrder = (int)OrdingInLayer.Default;
			VFXSprite.color = Color.white;
			VFXSprite.sprite = null;
		}
		// Puts the transform back at the origin with identity rotation and unit scale, so each
		// reuse must set its own placement.
		Tfm.position = Vector3.zero;
		Tfm.rotation = Quaternion.identity;
		Tfm.localScale = Vector3.one;
	}
  #region Invoke
  public override void OnSpawn() {
	}
  #endregion Invoke
  #endregion Pool

  /// <summary>
  /// Sets the sprite sorting order, then plays the effect's state name on layer 0 from time 0.
  /// Example: Play(Effect.Explosion, OrdingInLayer.Background) sets order -2 and plays the fourth
  /// name in anims.
  /// </summary>
  public void Play(Effect effect, OrdingInLayer spawnLayerOrder = OrdingInLayer.Default) {
		VFXSprite.sortingOrder = (int)spawnLayerOrder;
		Anim.Play(anims[(int)effect], 0, 0f);
    
  }
	public void PlayParticles() {
		for (int i = 0; i < ParticleChildrenTfms.Length; i++) {
			ParticleChildrenTfms[i].localPosition = ParticleChildrenLocPos[i];
		}
		for (int i = 0; i < ParticleSysts.Length; i++) {
			ParticleSysts[i].Play();
		}
		// Cancelling first keeps repeated calls from stacking EndVFX invokes, so only the latest
		// schedule fires.
		CancelInvoke("EndVFX");
		// The despawn delay is the first system's main duration; an empty ParticleSysts array
		// throws IndexOutOfRangeException here.
		Invoke("EndVFX", ParticleSysts[0].main.duration);
	}

	public void EndVFX() {
    Despawn();
	}
}
