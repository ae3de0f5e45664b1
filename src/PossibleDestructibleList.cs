/*
 * Component whose Start and Update hooks are both empty.
 */
using Sakura;
using UnityEngine;
using UnityEngine.UI;


public class PossibleDestructibleList : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
		
	}
}
