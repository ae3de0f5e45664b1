/*
 * Turns the game-over menu's show event into a sound: the constructor stores the menu, player and
 * settings and then subscribes, so each later show plays the settings' game-over clip.
 */
#region USING
using UnityEngine;
using SollaVik.Audio;
using Sakura;
#endregion

public class MenuGameOverAudios : IMenuGameOverAudios
{
	#region REFERENCES
	public IMenuGameOver MenuGameOver;
	public readonly IAudioPlayer AudioPlayer;
	public readonly ILevelManagerSettingsSO AudioSettings;
	#endregion

	public MenuGameOverAudios (IMenuGameOver menuGameOver, IAudioPlayer audioPlayer, ILevelManagerSettingsSO audioSettings)
	{
		// Set references //
		MenuGameOver = menuGameOver;
		AudioPlayer = audioPlayer;
		AudioSettings = audioSettings;
		// Register to events //
		MenuGameOver.OnShowGameOver += OnShowGameOver;
	}
	#region General Methods
	public void OnShowGameOver ()
	{
		AudioPlayer.Play (AudioSettings.GameOverClip);
	}
	#endregion
}
