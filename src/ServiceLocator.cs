/*
 * A static registry of interface-typed global services. Each property stays null until some
 * component assigns it, as AttackTriggersManager does in its Awake, so readers depend on that
 * assignment having run first.
 */
using UnityEngine;
using SollaVik.Audio;

public static class ServiceLocator
{
    public static ILevelManager LevelManager { get; set; }
    public static IHUD HUD { get; set; }
    public static ILevelInformation LevelInformation { get; set; }
    public static IAudioPlayer AudioPlayer { get; set; }
    public static IAttackTriggersManager AttackTriggersManager { get; set; }
    public static IVFXsManager VfXsManager { get; set; }
    public static IMenuSettings MenuSettings { get; set; }
    public static IUnlockablesManager UnlockablesManager { get; set; }
}
