/*
 * Plays the cursor-move sound each time the level loader pages backward or forward through its
 * levels.
 */
using SollaVik.Audio;

public class LevelLoaderAudios : ILevelLoaderAudios
{
    public readonly ILevelLoaderManager LevelLoaderManager;
    public readonly IMenuAudiosSO AudioSettings;
    public readonly IAudioPlayer AudioPlayer;

    //Constructor
    public LevelLoaderAudios(ILevelLoaderManager levelLoaderManager, IAudioPlayer audioPlayer, IMenuAudiosSO audioSettings)
    {
        LevelLoaderManager = levelLoaderManager;
        AudioSettings = audioSettings;
        AudioPlayer = audioPlayer;
        // Subscribing in the constructor means creating the object is all the wiring needed;
        // nothing here unsubscribes, so each extra instance on the same manager adds another sound
        // per page.
        LevelLoaderManager.OnShowPreviousLevels += OnShowPreviousLevels;
        LevelLoaderManager.OnShowNextLevels += OnShowNextLevels;
    }

    public void OnShowPreviousLevels()
    {
        AudioPlayer.Play(AudioSettings.MoverCursor);
    }

    public void OnShowNextLevels()
    {
        AudioPlayer.Play(AudioSettings.MoverCursor);
    }
}
