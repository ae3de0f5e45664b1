/*
 * Settings for a skill button: a name, and the seconds that skill buttons stay disabled after a
 * press; zero or less leaves them usable.
 */
using Sakura;
using UnityEngine;

public class UIButtonSkillSettingsSO : CustomScriptableObject, IUIButtonSkillSettingsSO
{
    public string actionName;

    [Tooltip("Time in seconds the action the UI button will trigger should last for.\n\n" +
             "Leave on lower than 0 if no timer is needed.")]
    public float actionTimer = -1;

    public float ActionTimer => actionTimer;

    public string ActionName => actionName;
}
