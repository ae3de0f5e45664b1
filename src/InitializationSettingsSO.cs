using UnityEngine;
using System;
using Sakura;

/// <summary>
/// Class that contains default values meant to only alter owner/non-save file variables.
/// 
/// Changes made here will be loaded the next time the game is started.
/// </summary>
[Serializable]
public class InitializationSettingsSO : CustomScriptableObject
{
	#region Possible Behaviours

	/// <summary>
	/// Target frame rate the game should aim to render the game at.
	/// 
	/// Framerate is more than just image rendering, as it also affects the amount of input frames the game has, so keep it in mind.
	/// 
	/// Needs to be set, in order to prevent system overheating or uneven gameplay results because of volatile frame range.
	/// </summary>
	[Range( 30, 60 )]
    [Tooltip( "Target frame rate the game should aim to render the game at.\n\nFramerate is more than just image rendering, as it also affects the amount of input frames the game has, so keep it in mind.\n\nNeeds to be set, in order to prevent system overheating or uneven gameplay results because of volatile frame range." )]
    public int targetFrameRate = 60;

	#endregion
}
