using UnityEngine;
using System;
using Sakura;

/// <summary>
/// Class that contains the local settings that should be in place before/when the game starts.
/// </summary>
[Serializable]
public class InitializationSettings : Settings
{
	#region Pre-Defined Settings

	/// <summary>
	/// Object that contains all the pre-defined initialization settings.
	/// </summary>
	[Tooltip( "Collection of Pre-Defined values that will be set when initializing the game that are \"hard-coded\" into the settings." )]
	public InitializationSettingsSO preDefinedSettings;

	#endregion

	#region Functions

	/// <summary>
	/// Function that checks if there are any null values within the initialization settings object.
	/// </summary>
	public override void CheckPreDefinedSettings()
	{
		// With no pre-defined asset assigned, there is nothing to check.
		if ( preDefinedSettings == null )
			return;

		// Range(30, 60) only limits the inspector slider, so the value stored in the asset is what
		// this condition reads.
		if ( // Target FrameRate
			preDefinedSettings.targetFrameRate >= 0
		) { // Messy, but better than a lot of IFs
		}
	}

	/// <summary>
	/// Function that checks whether the debug mode is on.
	/// </summary>
	public override void CheckIfDebugModeIsOn()
	{
		
	}


	/// <summary>
	/// Function that sets the 'default' values that the game will play with.
	/// 
	/// Some settings are changed to stop working once set (I.E. multi-display output).
	/// </summary>
	public override void InitializeRuntimeValues()
	{
	}

	#endregion
}
