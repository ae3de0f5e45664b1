/*
 * Declares a pooled item with a game object, transform, sprite renderer, projectile and z-position
 * updater.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IItem : IPooledObject {

	IUnityGameObject GO {get;}
	IUnityTransform Tfm{get;}
	IUnitySpriteRenderer SprRdr {get;}
	IProjectile Projectile{get;}
	IActorZPositionUpdater ZPositionUpdater{get;}

}
