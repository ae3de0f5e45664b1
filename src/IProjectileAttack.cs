/*
 * Declares an attacking projectile launched by an actor, with an attack trigger, a flasher and
 * optional constant velocity.
 */
using UnityEngine;

public interface IProjectileAttack : IProjectile {

	ISpriteFlasher Flasher{ get; }
	bool ConstantVel{ get; }
	IAttackTrigger AtkTrig{ get; }
	void Launch(IActor shooter, Vector2 pos, float minY);
	bool CanApplyConstantVel();

}
