/*
 * A loading-screen tip text paired with the lowest release number that may show it.
 */
using UnityEngine;
using Sakura;

[System.Serializable]
public class LoadingSceneTip : CustomBaseClass
{
    public string tip;
    public int neededRelease;
}
