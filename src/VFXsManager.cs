/*
 * Scene singleton that exposes three ObjectSpawner fields as IObjectPool properties and registers
 * itself with ServiceLocator. VfxPool and VfxSpawner return the same spawner, and so do the two
 * UltraCharge properties.
 */
using UnityEngine;
using Sakura;

public class VFXsManager : Singleton<VFXsManager>, IVFXsManager {
	[Header("VFX")]
	public ObjectSpawner vfxSpawner;
	public IObjectPool VfxPool { get { return vfxSpawner; } }

	[Header("VFX Ultra Charge")]
	public ObjectSpawner vfxUltraChargeSpawner;
	public IObjectPool VfxUltraChargePool { get { return vfxUltraChargeSpawner; } }
	public IObjectPool VfxUltraChargeSpawner { get { return vfxUltraChargeSpawner; } }
	public IObjectPool VfxSpawner { get { return vfxSpawner; } }

	[Header("VFX Heal")]
	public ObjectSpawner healVfxSpawner;
	public IObjectPool VfxHealSpawner { get { return healVfxSpawner; } }

	/// <summary>
	/// ServiceLocator holds this instance only once Awake has run.
	/// </summary>
	void Awake() {
		ServiceLocator.VfXsManager = this;
	}
}
