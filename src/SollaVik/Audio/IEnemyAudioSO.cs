/*
 * Read-only access to four ISFX sounds and one IRandomAudioClipSO group for an enemy.
 */
namespace SollaVik.Audio
{
    public interface IEnemyAudioSO
    {
        ISFX AparecerClip { get; }
        ISFX AtaqueClip { get; }
        ISFX DanoClip { get; }
        ISFX DieClip { get; }
        Sakura.IRandomAudioClipSO OnHitClips { get; }
    }
}
