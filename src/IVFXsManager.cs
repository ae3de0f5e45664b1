/// <summary>
/// Declares the pools for general, ultra-charge and heal visual effects.
/// </summary>
public interface IVFXsManager {

	IObjectPool VfxPool{ get; }
	IObjectPool VfxUltraChargePool { get; }
	IObjectPool VfxUltraChargeSpawner { get; }
	IObjectPool VfxSpawner { get; }
	IObjectPool VfxHealSpawner{ get; }

}
