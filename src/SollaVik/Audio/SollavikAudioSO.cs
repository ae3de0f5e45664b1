/*
 * Holds the three sound assets for Sollavik's skateboard and ultra, assigned in the editor. Each
 * getter returns its field as ISFX, so ISollavikAudioSO callers never touch the concrete asset
 * type.
 */
using UnityEngine;

namespace SollaVik.Audio
{
    /// <summary>
    /// Audio asset for Sollavik's skateboard and ultra.
    /// </summary>
    public class SollavikAudioSO : ScriptableObject, ISollavikAudioSO
    {
        public Sakura.AudioClipSO serializedPatinetaSale;
        public Sakura.AudioClipSO serializedPatinetaKickFlip;
        public Sakura.AudioClipSO serializedOnCreateUltra;

        public ISFX PatinetaSale => serializedPatinetaSale;
        public ISFX PatinetaKickFlip => serializedPatinetaKickFlip;
        public ISFX OnCreateUltra => serializedOnCreateUltra;
    }
}
