/*
 * Declares the first tutorial: English and Spanish move and attack texts, and required move frames
 * and attacks checked against counters.
 */
using UnityEngine;

public interface ITutorialLevel1 : ITutorial {

	string MoveTutoTextEn {get;}
	string MoveTutoTextEs {get;}
	string AttackTutoTextEn {get;}
	string AttackTutoTextEs {get;}

	int RequiredMoveFrames { get; }
	int RequiredAttacks { get; }
	int MoveCounter {get;}
	int AttackCounter {get;}
	bool OnAttackTutorial {get;}

	void ShowMoveTutorial();
	void ShowAttackTutorial();

}
