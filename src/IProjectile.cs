/*
 * Declares a projectile launched with a velocity, a position and a minimum Y. It reports whether
 * it has bounced or landed, and it can optionally be kept inside the level area.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IProjectile {

	IUnityTransform Tfm { get; }
	IUnityRigidbody2D Rbody { get; }
	IUnityAnimator Anim { get; }
	IUnitySpriteRenderer Rdr { get; }
	Vector2 LaunchVel { get; }
	float MinY { get; }
	bool Bounced { get; }
	bool Landed { get; }
	bool KeepInLevelArea {get; set; }
	
	void Launch(Vector2 launchVel, Vector2 pos, float minY);
	void ApplyLaunchVel();
	bool CanHitFloor();
	void HitFloor();
	void Land();
	void Bounce();
	void EnforceInLevelArea();
	void SetEnabled(bool activeSelf);

}
