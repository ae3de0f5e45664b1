/*
 * Exposes three read-only ISFX sound effects and nothing else.
 */
namespace SollaVik.Audio
{
    public interface ISollavikAudioSO
    {
        ISFX PatinetaSale { get; }
        ISFX PatinetaKickFlip { get; }
        ISFX OnCreateUltra { get; }
    }
}
