/*
 * Holds shared tag name strings so comparisons use one definition.
 */
using Sakura;
using UnityEngine;

public static class TagsManager
{
    public static readonly string HERO_TAG = "Hero";
}
