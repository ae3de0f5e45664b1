using UnityEngine;
using System;
using System.Collections.Generic;
using Sakura;

/// <summary>
/// Class that contains the local, as of right now, video settings.
/// </summary>
[Serializable]
public class VideoSettings : Settings
{
	#region Constructors

	/// <summary>
	/// Default Constructor
	/// </summary>
	public VideoSettings()
    {
        // Runs Init so that both resolution lists exist and neither index points into them.
        Init();
    }

	#endregion

	#region Runtime Settings
	
	/// <summary>
	/// Will contain all the supported windowed resolutions (borderless or normal) for the current device, already in a usuable format for the application.
	/// </summary>
	[HideInInspector]
	[Header( "Runtime Settings" )]
	[Tooltip( "Will contain all the supported windowed resolutions (borderless or normal) for the current device, already in a usuable format for the application." )]
	public List<Vector2> windowedResolutions;

	/// <summary>
	/// Will contain all the supported fullscreen resolutions for the current device, already in a usuable format for the application.
	/// </summary>
	[Tooltip( "Will contain all the supported fullscreen resolutions for the current device, already in a usuable format for the application." )]
	[HideInInspector]
	public List<Vector2> fullscreenResolutions;

	/// <summary>
	/// Will contain the current windowed display index, so that when changing windowed resolution via key press, it will play nicely with the resolution list.
	/// </summary>
	[ReadOnly]
	public int currentWindowedIndex;

	/// <summary>
	/// Will contain the current fullscreen resolution index, so that when changing windowed resolution via key press, it will play nicely with the resolution list.
	/// </summary>
	[ReadOnly]
	public int currentFullscreenIndex;

	/// <summary>
	/// Refresh rate and resolution height/width of the current display.
	/// </summary>
	[ReadOnly]
	public Resolution displayResolution;

	#endregion Runtime Settings
	
	#region Functions
	
	/// <summary>
	/// Function that initializes all values of the SO preferences
	/// </summary>
	public void Init()
	{
		// Both lists start empty, so code that fills them must not assume any earlier contents.
		windowedResolutions   = new List<Vector2>();
		fullscreenResolutions = new List<Vector2>();

		// A default Resolution struct has zero width, height and refresh rate until it is filled
		// in.
		displayResolution   = new Resolution();

		// -1 means no entry is selected in the matching list. Valid indices start at 0.
		currentWindowedIndex   = -1;
		currentFullscreenIndex = -1;
	}
	
	public override void CheckPreDefinedSettings()
	{
	}
	
	/// <summary>
	/// Function that checks whether the debug mode is on.
	/// </summary>
	public override void CheckIfDebugModeIsOn()
	{
	}

	public override void InitializeRuntimeValues()
	{
	}

	#endregion
}
