/*
 * Looks up the "Heroes" and "Enemies" layer indices once in Awake and serves them read-only; both
 * read 0 until Awake runs.
 */
using UnityEngine;
using Sakura;

public class LayersInfo : Singleton<LayersInfo>, ILayersInfo
{
    private int heroesLayer;
    private int enemiesLayer;

    public int EnemiesLayer
    {
        get
        {
            return enemiesLayer;
        }
    }
    public int HeroesLayer
    {
        get
        {
            return heroesLayer;
        }
    }

    public void Awake()
    {
        heroesLayer = LayerMask.NameToLayer("Heroes");
        enemiesLayer = LayerMask.NameToLayer("Enemies");
    }
}
