/*
 * Forwards SaveAllValues to the CentralDatabase singleton from a component instance.
 */
using UnityEngine;
using Sakura;

public class Save : MonoBehaviour
{
	public void SaveAllValues()
	{
		Singleton<CentralDatabase>.Instance.SaveAllValues();
	}
}
