using UnityEngine;
using System;
using Sakura;

/// <summary>
/// Class that contains the local, as of right now, audio settings.
/// </summary>
[Serializable]
public class AudioSettings : Settings
{
    #region Pre-Defined Settings

    /// <summary>
    /// Object that contains all of the pre-defined audio settings.
    /// </summary>
    [Header( "Pre-Defined Settings" )]
    public AudioSettingsSO preDefinedSettings;

    #endregion

    #region Functions

    /// <summary>
    /// Sends the BGM level to the mixer's "BGMVolume" parameter. newValue is read as a linear 0–1
    /// level and converted to decibels, unless gaveDirectDB is true, in which case it is passed on
    /// unchanged as dB.
    /// </summary>
    public void UpdateBGMVolume( float newValue, bool gaveDirectDB = false )
    {
        preDefinedSettings.audioMixer.SetFloat(
            "BGMVolume",
            ( gaveDirectDB == false ) ? LinearToDecibel( newValue ) : newValue
        );
    }

    /// <summary>
    /// Same as UpdateBGMVolume, but for the mixer's "SEVolume" parameter.
    /// </summary>
    public void UpdateSEVolume( float newValue, bool gaveDirectDB = false )
    {
        preDefinedSettings.audioMixer.SetFloat(
            "SEVolume",
            ( gaveDirectDB == false ) ? LinearToDecibel( newValue ) : newValue
        );
    }

    /// <summary>
    /// Maps a linear level to decibels, kept within -80..0 dB. Anything below 0.0001 returns -80,
    /// so Log10 never receives zero or a negative value. Examples: 0.5 gives about -6.02 dB, 0.0001
    /// gives exactly -80 dB, and anything above 1 gives 0 dB.
    /// </summary>
    private float LinearToDecibel( float linear )
    {
        if ( linear < .0001 ) return -80f;
        if ( linear > 1f ) return 0f;
        else
            return Mathf.Log10( linear ) * 20f;
    }

    /// <summary>
    /// Inverse of LinearToDecibel, computed as 10^(dB/20). For example, -6.02 dB gives about 0.5
    /// and -80 dB gives 0.0001. Inputs below -80 give 0.0001 and inputs above 20 give 1.
    /// </summary>
    private float DecibelToLinear( float dB )
    {
        if ( dB < -80f ) return .0001f;
        if ( dB > 20f ) return 1f;
        else
            return Mathf.Pow( 10, dB / 20f );
    }

    /// <summary>
    /// Function that changes the current master volume of the game.
    /// </summary>
    public void ChangeMasterVolume( float newValue )
    {
        // Master must be stored first, because every group line below reads it.
        preDefinedSettings.masterVolume.LocalValue = newValue;

        // Each group volume is rebuilt as ratio * master, so the groups keep their relative levels
        // when master moves. For example, ratio 0.5 with master 0.8 gives 0.4.
        preDefinedSettings.bGM.volume.LocalValue = preDefinedSettings.bGM.ratio.LocalValue * preDefinedSettings.masterVolume.LocalValue;
        preDefinedSettings.sE.volume.LocalValue = preDefinedSettings.sE.ratio.LocalValue * preDefinedSettings.masterVolume.LocalValue;
        preDefinedSettings.mE.volume.LocalValue = preDefinedSettings.mE.ratio.LocalValue * preDefinedSettings.masterVolume.LocalValue;
        preDefinedSettings.voice.volume.LocalValue = preDefinedSettings.voice.ratio.LocalValue * preDefinedSettings.masterVolume.LocalValue;
        preDefinedSettings.ambient.volume.LocalValue = preDefinedSettings.ambient.ratio.LocalValue * preDefinedSettings.masterVolume.LocalValue;
    }

    /// <summary>
    /// Function that changes the current BGM volume of the game.
    /// </summary>
    public void ChangeBGMVolume( float newValue )
    {
        // The group volume is clamped to [0, master], so a group never goes louder than master.
        preDefinedSettings.bGM.volume.LocalValue = Mathf.Clamp( newValue, 0, preDefinedSettings.masterVolume.LocalValue );
        // The ratio is stored as volume / master (for example 0.3 / 0.6 = 0.5) so that
        // ChangeMasterVolume can rescale the group later. When master is 0, the ratio is kept, as
        // volume / master would be a float 0/0, which is NaN.
        if ( preDefinedSettings.masterVolume.LocalValue > 0 )
            preDefinedSettings.bGM.ratio.LocalValue = preDefinedSettings.bGM.volume.LocalValue / preDefinedSettings.masterVolume.LocalValue;
    }

    /// <summary>
    /// Function that changes the current SE volume of the game.
    /// </summary>
    public void ChangeSEVolume( float newValue )
    {
        // Same clamp and ratio rule as ChangeBGMVolume.
        preDefinedSettings.sE.volume.LocalValue = Mathf.Clamp( newValue, 0, preDefinedSettings.masterVolume.LocalValue );
        if ( preDefinedSettings.masterVolume.LocalValue > 0 )
            preDefinedSettings.sE.ratio.LocalValue = preDefinedSettings.sE.volume.LocalValue / preDefinedSettings.masterVolume.LocalValue;
    }

    /// <summary>
    /// Function that changes the current ME volume of the game.
    /// </summary>
    public void ChangeMEVolume( float newValue )
    {
        // Same clamp and ratio rule as ChangeBGMVolume.
        preDefinedSettings.mE.volume.LocalValue = Mathf.Clamp( newValue, 0, preDefinedSettings.masterVolume.LocalValue );
        if ( preDefinedSettings.masterVolume.LocalValue > 0 )
            preDefinedSettings.mE.ratio.LocalValue = preDefinedSettings.mE.volume.LocalValue / preDefinedSettings.masterVolume.LocalValue;
    }

    /// <summary>
    /// Function that changes the current Voice volume of the game.
    /// </summary>
    public void ChangeVoiceVolume( float newValue )
    {
        // Same clamp and ratio rule as ChangeBGMVolume.
        preDefinedSettings.voice.volume.LocalValue = Mathf.Clamp( newValue, 0, preDefinedSettings.masterVolume.LocalValue );
        if ( preDefinedSettings.masterVolume.LocalValue > 0 )
            preDefinedSettings.voice.ratio.LocalValue = preDefinedSettings.voice.volume.LocalValue / preDefinedSettings.masterVolume.LocalValue;
    }

    /// <summary>
    /// Function that changes the current Ambient volume of the game.
    /// </summary>
    public void ChangeAmbientVolume( float newValue )
    {
        // Same clamp and ratio rule as ChangeBGMVolume.
        preDefinedSettings.ambient.volume.LocalValue = Mathf.Clamp( newValue, 0, preDefinedSettings.masterVolume.LocalValue );
        if ( preDefinedSettings.masterVolume.LocalValue > 0 )
            preDefinedSettings.ambient.ratio.LocalValue = preDefinedSettings.ambient.volume.LocalValue / preDefinedSettings.masterVolume.LocalValue;
    }

    /// <summary>
    /// Function that normalizes the volume settings, making sure every value is 'logged' up to 2 decimals.
    /// </summary>
    public void NormalizeVolumeSettings()
    {
        // Math.Round rounds midpoints to even by default, for example 0.125 becomes 0.12. Ratios
        // are left unrounded, so a rounded volume may differ slightly from ratio * master.
        preDefinedSettings.masterVolume.LocalValue   = ( float )Math.Round( preDefinedSettings.masterVolume, 2 );

        preDefinedSettings.bGM.volume.LocalValue     = ( float )Math.Round( preDefinedSettings.bGM.volume,     2 );
        preDefinedSettings.sE.volume.LocalValue      = ( float )Math.Round( preDefinedSettings.sE.volume,      2 );
        preDefinedSettings.mE.volume.LocalValue      = ( float )Math.Round( preDefinedSettings.mE.volume,      2 );
        preDefinedSettings.ambient.volume.LocalValue = ( float )Math.Round( preDefinedSettings.ambient.volume, 2 );
        preDefinedSettings.voice.volume.LocalValue   = ( float )Math.Round( preDefinedSettings.voice.volume,   2 );
    }

    /// <summary>
    /// Function that checks if there are any null values within the initialization settings object.
    /// </summary>
    public override void CheckPreDefinedSettings()
    {
        // With no pre-defined asset assigned, there is nothing to check.
        if ( preDefinedSettings == null )
            return;
        
        if ( // Master Volume
            preDefinedSettings.masterVolume != null &&

            // BGM
            preDefinedSettings.bGM.volume != null &&
            preDefinedSettings.bGM.ratio != null &&

            // SE
            preDefinedSettings.sE.volume != null &&
            preDefinedSettings.sE.ratio != null &&

            // ME
            preDefinedSettings.mE.volume != null &&
            preDefinedSettings.mE.ratio != null &&

            // Voice
            preDefinedSettings.voice.volume != null &&
            preDefinedSettings.voice.ratio != null &&

            // Ambient
            preDefinedSettings.ambient.volume != null &&
            preDefinedSettings.ambient.ratio == null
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
