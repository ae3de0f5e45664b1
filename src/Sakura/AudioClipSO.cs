using SollaVik.Audio;

namespace Sakura {
	/// <summary>
	/// The sound asset as the game's scripts name it: one asset type under two names, so an
	/// AudioClipSO is an SFX and an ISFX.
	/// </summary>
	public class AudioClipSO : SFX {
	}

}
