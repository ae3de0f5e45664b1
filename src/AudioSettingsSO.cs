using Sakura;
using System;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Class that contains the audio volume data of a given group.
/// 
/// Changes made here will be saved to the save file and will be loaded the next time the game is started.
/// </summary>
[Serializable]
public class AudioOption
{
    /// <summary>
    /// Local volume value of the actual volume preference.
    /// </summary>
    public SakuraFloat volume;

    /// <summary>
    /// Ratio of how volatile the volume preference is against the Master Volume.
    /// </summary>
    public SakuraFloat ratio;
}

/// <summary>
/// Class that contains the default preferences for the audio settings.
/// 
/// Changes made here will be loaded the next time the game is started.
/// </summary>
[Serializable]
public class AudioSettingsSO : CustomScriptableObject
{
    #region Audio Mixer

    /// <summary>
    /// The actual Audio Mixer of the game.
    /// </summary>
    [Header( "Audio Mixer" )]
    public AudioMixer audioMixer;

    #endregion

    #region Master Volume

    /// <summary>
    /// Variable that contains locally, the master volume of the game.
    /// </summary>
    [Header( "Master Volume" )]
    public SakuraFloat masterVolume;

    #endregion

    #region Music

    /// <summary>
    /// The volume of the BGM group, being volumeRatio the ratio of the BGM group against the Master Volume. (0.0f - 1.0f)
    /// 
    /// BGMVolume = masterVolume * volumeRatio
    /// 
    /// </summary>
    [Header( "Audio Options" )]
    public AudioOption bGM;

    #endregion

    #region SE

    /// <summary>
    /// The volume of the SE group, being volumeRatio the ratio of the SE group against the Master Volume. (0.0f - 1.0f)
    /// 
    /// SEVolume = masterVolume * volumeRatio
    /// </summary>
    public AudioOption sE;

    #endregion

    #region ME

    /// <summary>
    /// The volume of the ME group, being volumeRatio the ratio of the ME group against the Master Volume. (0.0f - 1.0f)
    /// 
    /// MEVolume = masterVolume * volumeRatio
    /// </summary>
    public AudioOption mE;

    #endregion

    #region Voice

    /// <summary>
    /// The volume of the voice group, being volumeRatio the ratio of the voice group against the Master Volume. (0.0f - 1.0f)
    /// 
    /// VoiceVolume = masterVolume * volumeRatio
    /// </summary>
    public AudioOption voice;

    #endregion

    #region Ambient

    /// <summary>
    /// The volume of the ambient group, being volumeRatio the ratio of the ambient group against the Master Volume. (0.0f - 1.0f)
    /// 
    /// AmbientVolume = masterVolume * volumeRatio
    /// </summary>
    public AudioOption ambient;

    #endregion
}
