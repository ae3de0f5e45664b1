/*
 * Declares a pooled item that can create, hold and remove an IItemGlow.
 */
using UnityEngine;

public interface IGlowingItem : IItem, IPooledObject {

	IItemGlow Glow{get;set;}

	bool ShouldCreateGlow();
	void CreateGlow();
	void RemoveGlow();

}
