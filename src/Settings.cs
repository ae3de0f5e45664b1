using System.Diagnostics;
using Sakura;

/// <summary>
/// Base class for each settings group. Subclasses supply the null check, the debug check and the
/// runtime initialization, and CheckEverything runs the two checks.
/// </summary>
public abstract class Settings : CustomBaseClass
{
    #region Abstract Functions

    /// <summary>
    /// Function that checks if there are any null values within the initialization settings object.
    /// </summary>
    public abstract void CheckPreDefinedSettings();

    /// <summary>
    /// Function that checks whether the debug mode is on.
    /// </summary>
    public abstract void CheckIfDebugModeIsOn();

    /// <summary>
    /// Function that sets the 'default' values that the game will play with.
    /// 
    /// Some settings are changed to stop working once set (I.E. multi-display output).
    /// </summary>
    public abstract void InitializeRuntimeValues();

    #endregion

    /// <summary>
    /// Fires all the checks of the settings.
    /// </summary>
    [Conditional( "DEBUG_MASTER" )]
    public void CheckEverything()
    {
        // Because the method is marked Conditional, every call to it is dropped at compile time
        // unless the calling code defines DEBUG_MASTER. When it runs, the null check comes before
        // the debug-mode check.
        CheckPreDefinedSettings();
        CheckIfDebugModeIsOn();
    }
}
