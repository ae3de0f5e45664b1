/*
 * Plays an enemy's sounds in answer to its events: the constructor subscribes each handler once,
 * and each handler plays its clip at the enemy's GameObject through the shared audio player.
 */
using SollaVik.Audio;

public class EnemyAudio: IEnemyAudio
{
    #region Properties

    public readonly IEnemy Enemy;
    public readonly IAudioPlayer AudioPlayer;
    public readonly IEnemyAudioSO EnemyAudios;

    #endregion

    #region Functions

    public EnemyAudio(IEnemy enemy, IAudioPlayer audioPlayer, IEnemyAudioSO enemyAudios)
    {
        Enemy = enemy;
        AudioPlayer = audioPlayer;
        EnemyAudios = enemyAudios;

        enemy.OnChingazoReceived += OnChingazoReceived;
        enemy.OnEnemyAttacked += OnEnemyAttacked;
        enemy.OnEnemyDefeated += OnEnemyDefeated;
        enemy.OnEnemySpawned += OnEnemySpawned;
    }

    public void OnChingazoReceived()
    {
        // The optional DanoClip plays first, then a random clip from OnHitClips; both stagger and
        // defeat raise this.
        if (EnemyAudios.DanoClip != null)
            AudioPlayer.Play(EnemyAudios.DanoClip, Enemy.GetGameObject(), soloSonidoAlgunaVez: false);

        AudioPlayer.Play(EnemyAudios.OnHitClips.GetRandomSFX(), Enemy.GetGameObject(), soloSonidoAlgunaVez: false);
    }

    public void OnEnemyAttacked(IComboChainElement combo)
    {
        // Voice and swing come from the combo node passed with the attack, not from this enemy's
        // clip set.
        if(combo.VoiceAudioASFX != null) AudioPlayer.Play(combo.VoiceAudioASFX, Enemy.GetGameObject(),soloSonidoAlgunaVez:false);
        if(combo.SwingAudioASFX != null) AudioPlayer.Play(combo.SwingAudioASFX, Enemy.GetGameObject(),soloSonidoAlgunaVez:false);
    }

    public void OnEnemyDefeated()
    {
        if (EnemyAudios.DieClip != null) AudioPlayer.Play(EnemyAudios.DieClip, Enemy.GetGameObject(),soloSonidoAlgunaVez:false);
    }

    public void OnEnemySpawned()
    {
        if (EnemyAudios.AparecerClip !=null) AudioPlayer.Play(EnemyAudios.AparecerClip, Enemy.GetGameObject(),soloSonidoAlgunaVez:false);
    }

    #endregion
}
