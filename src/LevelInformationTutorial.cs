/*
 * Level information for tutorial levels. When a tutorial is assigned, enemies are not created
 * automatically, and TutorialCompleted starts the first enemies through LevelManager.
 */
using Sakura;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelInformationTutorial : LevelInformation
{
	#region inspector
	[Header("Tutorial")]
	[SerializeField]
	[Tooltip("The tutorial that should be completed before the level actually starts")]
	private Tutorial tuto;
	#endregion

	#region attributes
	
	#endregion

	#region properties
	#endregion

	#region methods
	protected override void CreateSpawnedEnemiesInfo()
	{
		// With no tutorial set, the level starts normally.
		bool willCreateEnemiesAutomatically = tuto == null;

		new SpawnedEnemiesInformation(this.EnemySpawnSettings, willCreateEnemiesAutomatically);
	}
	public void TutorialCompleted()
	{
		Singleton<LevelManager>.Instance.SpawnedEnemiesInfo.CreateFirstEnemies();
	}
	#endregion
}
