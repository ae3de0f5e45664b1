/*
 * Turns hero events into sounds. The constructor subscribes one handler to each of the seven
 * events on IHero, and each handler plays a clip from the audio settings at the hero's game
 * object. Only clips treated as optional are null-checked; the heal, death, damage and hit clips
 * are played as given.
 */
using SollaVik.Audio;
using UnityEngineWrapper;

public class HeroAudio : IHeroAudios
{
	public readonly IHero Hero;
	

	public HeroAudio(IHero hero, IAudioPlayer audioPlayer, IHeroAudioSO heroAudioSettings)
	{
		Hero = hero;
		AudioPlayer = audioPlayer;
		AudioSettings = heroAudioSettings;
		Hero.OnHeal += OnHeal;
		Hero.OnHeroAttacked += OnHeroAttacked;
		Hero.OnUltra += OnUltra;
		Hero.OnDodge += OnDodge;
		Hero.OnHeroDefeated += OnHeroDefeated;
		Hero.OnStaggered += OnStaggered;
		Hero.OnChingazoReceived += OnChingazoReceived;
	}

	IAudioPlayer AudioPlayer { get; set; }
	IHeroAudioSO AudioSettings { get; set; }

	public void OnHeal()
	{
		AudioPlayer.Play(AudioSettings.HealClip, Hero.GetGameObject());
	}

	
	/// <summary>
	/// Voice and swing sounds are independent, and a combo node may supply either, both or neither.
	/// </summary>
	public void OnHeroAttacked(IComboChainElement combo)
	{
		if (combo.VoiceAudioASFX != null)
		{
			AudioPlayer.Play(combo.VoiceAudioASFX, Hero.GetGameObject());
		}

		if (combo.SwingAudioASFX != null)
		{
			AudioPlayer.Play(combo.SwingAudioASFX, Hero.GetGameObject());
		}
	}

	public void OnUltra()
	{
		if (AudioSettings.UltraClip != null)
		{
			AudioPlayer.Play(AudioSettings.UltraClip, Hero.GetGameObject());
		}

		// The button click plays with no game object and plays even when UltraClip is missing.
		AudioPlayer.Play(AudioSettings.OnUltraButtonClick);
	}
	
	public void OnDodge()
	{
		if (AudioSettings.DodgeClip != null)
		{
			AudioPlayer.Play(AudioSettings.DodgeClip, Hero.GetGameObject());
		}
	}

	public void OnHeroDefeated()
	{
		AudioPlayer.Play(AudioSettings.DieClip, Hero.GetGameObject());
	}

	public void OnStaggered()
	{
		AudioPlayer.Play(AudioSettings.RandomDamageAudio, Hero.GetGameObject());
	}

	public void OnChingazoReceived()
	{
		// Plays one clip drawn from OnHitClips each time; Hero raises this event on both stagger
		// and defeat.
		AudioPlayer.Play(AudioSettings.OnHitClips.GetRandomSFX(), Hero.GetGameObject());
	}
}
