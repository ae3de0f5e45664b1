/*
 * Declares menu sound effects for back, buttons, cursor movement and music.
 */
using SollaVik.Audio;

public interface IMenuAudiosSO {

	ISFX RegresarSFX{get;}
	ISFX BotonClip{ get; }
	ISFX MoverCursor{get;}
	ISFX Music{ get; }

}
