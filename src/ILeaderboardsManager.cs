/*
 * Declares score posting, which takes separate Android and iOS leaderboard identifiers.
 */
using UnityEngine;
using UnityEngineWrapper;


public interface ILeaderboardsManager {

	void AttemptToPostScore(long score, string androidLeaderboard, string iOsLeaderboard);

}
