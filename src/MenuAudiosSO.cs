/*
 * Exposes the menu's serialized audio clip assets through IMenuAudiosSO, casting each to SFX on
 * every property read. Music is cast to SFX like the effects. MoverCursor is the clip the level
 * loader plays when paging.
 */
using SollaVik.Audio;
using Sakura;
using UnityEngine;

[System.Serializable]
public class MenuAudiosSO: CustomScriptableObject, IMenuAudiosSO
{
    #region Fields
    #region SFX
    public AudioClipSO serializedRegresarClip;
    public AudioClipSO serializedBotonClip;
    public AudioClipSO serializedMoverCursorClip;
    #endregion

    #region Music
    public AudioClipSO music;
    #endregion
    #endregion

    #region Properties
    #region IMenuAudiosSO
    public ISFX RegresarSFX => (SFX)serializedRegresarClip;
    public ISFX BotonClip => (SFX)serializedBotonClip;
    public ISFX MoverCursor => (SFX)serializedMoverCursorClip;
    public ISFX Music => (SFX)music;
    #endregion
    #endregion
}
