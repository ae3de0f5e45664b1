/*
 * Declares a tutorial with a delay, begin, completion and abandon steps, and hero-action
 * notifications.
 */
using UnityEngine;

public interface ITutorial {

	float Delay{ get; }

	bool Begin();
	void Completed(bool tutorialWasCleared = true);
	void Abandon();
	void HeroMoved();
	void HeroAttacked();
	void HeroDodged();
	void HeroAttackedCharged();

}
