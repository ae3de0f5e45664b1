/*
 * A base for pooled Unity objects that records its owning pool and slot index, keeps that index in
 * step when the pool deletes entries, and enables or disables itself when a scene loads. Unity's
 * OnEnable and OnDisable drive OnSpawn and OnDespawn, so activation state and spawn callbacks stay
 * in step. Despawn returns the object to its pool, or destroys it if SetPool was never called.
 */
using Sakura;
using Sakura.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class APooledObject : CustomMonoBehaviour, IPooledObject
{
	public SceneLoadedAction.EActionToTake defaultSceneLoadedAction;

	[SerializeField]
	[HideInInspector]
	public List<SceneLoadedAction> actionsToTakeOnLoadedScenes;

	public int             PoolIndex { get; set; }
	public IObjectPool          Pool { get; set; }

	public void SetPool( IObjectPool pool, int poolIndex )
	{
		Pool      = pool;
		PoolIndex = poolIndex;
	}

	public void UpdateIndex( object sender, ObjectPool.NullReferenceIsDeletedEventArgs args )
	{
		// Only deletions below this slot shift it. For example, deleting index 2 moves PoolIndex 5
		// to 4, while deleting index 5 or higher leaves it unchanged.
		if ( args.deletedIndex < PoolIndex )
			PoolIndex--;
	}

	public void OnSceneChange( object sender, SakuraSceneManager.NewSceneWasLoadedEventArgs args )
	{
		// With no per-scene entries, the default action applies to every scene load.
		if ( actionsToTakeOnLoadedScenes == null || actionsToTakeOnLoadedScenes.Count <= 0 )
		{
			switch ( defaultSceneLoadedAction )
			{
				case SceneLoadedAction.EActionToTake.Enable:
					gameObject.SetActive( true );
					break;
				case SceneLoadedAction.EActionToTake.Disable:
					gameObject.SetActive( false );
					// Deactivation has already called OnDespawn through OnDisable. It is handed
					// back even under the pool's transform, so the pool frees its index.
					Despawn();
					break;
				default:
					break;
			}

			return;
		}

		// The first entry whose scene name matches decides. If its load mode differs, the default
		// action is used. If no entry matches, nothing changes.
		foreach ( SceneLoadedAction actionToCheck in actionsToTakeOnLoadedScenes )
		{
			if ( actionToCheck.sceneName.Equals( args.sceneName ) )
			{
				if ( actionToCheck.loadSceneMode != args.loadSceneMode )
				{
					switch ( defaultSceneLoadedAction )
					{
						case SceneLoadedAction.EActionToTake.Enable:
							gameObject.SetActive( true );
							break;
						case SceneLoadedAction.EActionToTake.Disable:
							gameObject.SetActive( false );
							Despawn();
							break;
						default:
							break;
					}
					break;
				}

				switch ( actionToCheck.actionToTake )
				{
					case SceneLoadedAction.EActionToTake.Enable:
						gameObject.SetActive( true );
						break;
					case SceneLoadedAction.EActionToTake.Disable:
						gameObject.SetActive( false );
						Despawn();
						break;
					default:
						break;
				}
				break;
			}
		}
	}

	public abstract void OnSpawn();

	public abstract void OnDespawn();

	public virtual void Despawn()
	{
		// Without a pool there is nowhere to return the object, so it is destroyed.
		if ( Pool == null )
		{
			Destroy( gameObject );
			return;
		}

		Pool.Despawn( gameObject );
	}

	protected virtual void OnEnable()
	{
		OnSpawn();
	}

	protected virtual void OnDisable()
	{
		OnDespawn();
	}
}
