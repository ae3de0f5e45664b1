/*
 * Crate asset pairing a destructible with a weighted item drop list that RandomItem draws from;
 * locked items add nothing to TotalWeight and are never drawn.
 */
using UnityEngine;
using Sakura;
using System;
using System.Collections.Generic;


public class CrateSO : CustomScriptableObject
{

	#region attributes
	[HideInInspector]
	public List<ItemEntry> dropList;
	public DestructibleSO destructible;
	#endregion

	#region properties
	public float TotalWeight
	{
		get
		{
			float total = 0;
			foreach (ItemEntry entry in dropList)
			{
				if (entry.toSpawn.unlocked.SimulatedLocalValue)
				{
					total += entry.RealWeight;
				}
			}

			return total;
		}
	}
	public ItemSO RandomItem
	{
		get
		{
			// Subtracts each unlocked entry's weight from a draw in [0, TotalWeight], and the
			// entry that reaches zero or below wins. With weights 2 and 6 and a draw of 3: 3-2=1,
			// then 1-6=-5, so the second item. No unlocked entries gives null.
			float randomNumber = UnityEngine.Random.Range(0, TotalWeight);
			ItemEntry entryToConsider = null;

			foreach (ItemEntry entry in dropList)
			{
				if (!entry.toSpawn.unlocked.SimulatedLocalValue){
					continue;
				}

				randomNumber -= entry.RealWeight;

				if (randomNumber <= 0)
				{
					entryToConsider = entry;
					break;
				}
			}

			return entryToConsider != null ? entryToConsider.toSpawn : null;
		}
		
	}

	public bool Debug_AreAllWeightsValid
	{
		get
		{
			foreach (ItemEntry entry in dropList)
			{
				if (entry.weight <= 0)
				{
					return false;
				}
			}
			return true;
		}
	}

	#endregion

	#region methods
	public CrateSO()
	{
		Init();
	}

	protected override void Init()
	{
		base.Init();

		dropList = new List<ItemEntry>();
	}
	#endregion

}
