/*
 * Maps a menu screen's two button events to sounds: back presses play RegresarSFX, and every other
 * hooked button plays BotonClip. Subscription happens in the constructor, so the screen must exist
 * before this is built.
 */
#region USING
using SollaVik.Audio;
#endregion

public class MenuScreenAudios : IMenuScreenAudios
{
	#region REFERENCES
	public readonly IMenuScreen MenuScreen;
	public readonly IAudioPlayer AudioPlayer;
	public readonly IMenuAudiosSO MenuAudioSettings;
	#endregion

	public MenuScreenAudios(IMenuScreen menuScreen, IAudioPlayer audioPlayer, IMenuAudiosSO menuAudioSettings)
	{
		//References//
		MenuScreen = menuScreen;
		AudioPlayer = audioPlayer;
		MenuAudioSettings = menuAudioSettings;

		//Subscribe to events//
		MenuScreen.OnBackButtonPressed += OnBackButtonPressed;
		MenuScreen.OnNoneBackButtonPressed += OnNoneBackButtonPressed;
	}	

	#region General Methods
	public void OnBackButtonPressed()
	{
		AudioPlayer.Play(MenuAudioSettings.RegresarSFX);
	}
	public void OnNoneBackButtonPressed()
	{
		AudioPlayer.Play(MenuAudioSettings.BotonClip);
	}
	#endregion
}
