/// <summary>
/// Declares audio handlers that match Sollavik's skateboard, charged-attack and ultra-beam events.
/// </summary>
public interface ISollavikAudio {

	void OnLaunchedSkateboard();
	void OnAttackedCharged();
	void OnCreateUltraBeam();

}
