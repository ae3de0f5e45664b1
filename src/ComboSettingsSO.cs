/*
 * Asset holding the ordered list of combo steps, with index 0 as the first attack.
 * TapOnRightScreen picks an element by chain position modulo the list count, so the sequence
 * repeats from the start.
 */
using System;
using System.Collections.Generic;
using Sakura;
using UnityEngine;

[Serializable]
public class ComboSettingsSO : CustomScriptableObject, IComboSettingsSO
{
	[HideInInspector]
	[Tooltip("Linear list containing the different ComboChainElements that are possible to be done.\n\n" +
           "Needless to say, the first position belongs to the first combo attack, the second for the second and so on.")]
	public List<ComboChainElement> comboChainValues = new List<ComboChainElement>();

	public List<ComboChainElement> ComboChainValues => comboChainValues;
}
