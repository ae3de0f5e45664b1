/*
 * Declares a grabbable glowing weapon with combo settings and a combo node, total and current
 * durability, a trigger collider, and breaking.
 */
using UnityEngine;
using UnityEngineWrapper;

public interface IWeapon : IGlowingItem {

	IComboSettingsSO ComboSettings{ get; }
	IComboChainElement ComboNode{ get; }
	float Durability {get;}
	float CurrentDurability{get;}
	bool Grabbed {get;}

	void Initialize();
	void GrabbedByPlayer(IUnityTransform parent);
	void DamagedEnemyWithWeapon();
	void Break();
	IUnityCollider2D Trigger{get;}

}
