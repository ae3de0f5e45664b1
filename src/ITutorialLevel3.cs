/*
 * Declares the charged-attack tutorial, with English and Spanish text and required and counted
 * charged attacks.
 */
using UnityEngine;

public interface ITutorialLevel3 : ITutorial {

	string ChargedAttackTutoTextEn {get;}
	string ChargedAttackTutoTextEs {get;}

	int RequiredChargedAttacks { get; }
	int ChargedAttacksCounter {get;}
	void ShowChargedAttackTutorial();

}
