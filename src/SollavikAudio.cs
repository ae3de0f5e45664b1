/*
 * Subscribes to three SollavikState events, playing each clip without a game object, unlike
 * HeroAudio.
 */
using SollaVik.Audio;

/// <summary>
/// Plays Sollavik's extra sounds in response to the skateboard, charged attack and ultra beam
/// events.
/// </summary>
public class SollavikAudio : ISollavikAudio
{
	public readonly ISollavikState SollavikState;
	public readonly IAudioPlayer AudioPlayer;
	public readonly ISollavikAudioSO AudioSettings;

	public SollavikAudio(ISollavikState sollavikState, IAudioPlayer audioPlayer, ISollavikAudioSO audioSettings)
	{
		SollavikState = sollavikState;
		AudioPlayer = audioPlayer;
		AudioSettings = audioSettings;
		SollavikState.OnLaunchedSkatedboard += OnLaunchedSkateboard;
		SollavikState.OnAttackedCharged += OnAttackedCharged;
		SollavikState.OnCreateUltraBeam += OnCreateUltraBeam;
	}
	
	public void OnLaunchedSkateboard()
	{
		// Plays once for each projectile launch.
		AudioPlayer.Play(AudioSettings.PatinetaSale);
	}

	public void OnAttackedCharged()
	{
		AudioPlayer.Play(AudioSettings.PatinetaKickFlip);
	}
	
	public void OnCreateUltraBeam()
	{
		AudioPlayer.Play(AudioSettings.OnCreateUltra);
	}
}
