/*
 * Plays MoverCursor whenever the stencil selector steps to the previous or next stencil. The
 * constructor subscribes both handlers to the selector's events, so a second instance on the same
 * selector would play the clip twice per step.
 */
#region USING
using SollaVik.Audio;
#endregion

public class MenuStencilSelectAudio 
{
	#region REFERENCES
	public readonly IMenuStencilSelect StencilSelect;
	public readonly IAudioPlayer AudioPlayer;
	public readonly IMenuAudiosSO MenuAudioSettings;
	#endregion

	public MenuStencilSelectAudio(IMenuStencilSelect stencilSelect, IAudioPlayer audioPlayer, IMenuAudiosSO menuAudioSettings)
	{
		//References//
		StencilSelect = stencilSelect;
		AudioPlayer = audioPlayer;
		MenuAudioSettings = menuAudioSettings;

		//Subscribe to events//
		StencilSelect.OnShowPreviousStencil += OnShowPreviousStencil;
		StencilSelect.OnShowNextStencil += OnShowNextStencil;
	}	

	#region General Methods
	public void OnShowPreviousStencil()
	{
		AudioPlayer.Play(MenuAudioSettings.MoverCursor);
	}
	public void OnShowNextStencil()
	{
		AudioPlayer.Play(MenuAudioSettings.MoverCursor);
	}
	#endregion
}
