/*
 * Hero behaviour unchanged, only tagged with ISollavik.
 */
using Sakura;
using UnityEngine;

public class Sollavik : Hero, ISollavik
{
}
