/*
 * Declares level-loader events for paging levels forward and back, with matching audio handlers.
 */
using System;
using UnityEngine;

public interface ILevelLoaderAudios {

	void OnShowPreviousLevels();
	void OnShowNextLevels();

}

public interface ILevelLoaderManager {

	event Action OnShowNextLevels;
	event Action OnShowPreviousLevels;

}
