/*
 * Declares an object that follows a target transform through a Rigidbody2D, with damping and an
 * enable flag.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IFollow {

	IUnityTransform Target{get;set;}
	IUnityRigidbody2D Rbody{ get; }
	bool Enabled {get; set;}
	float Damp {get; set;}

	void FollowTarget(IUnityTransform newTarget);
	bool CanFollow();
	void PhysicsFollow();

}
