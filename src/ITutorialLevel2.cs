/*
 * Declares the dodge tutorial, with English and Spanish text and required and counted dodges.
 */
using UnityEngine;

public interface ITutorialLevel2 : ITutorial {

	string DodgeTutoTextEn{ get; }
	string DodgeTutoTextEs{ get; }
	int RequiredDodges{ get; }
	int DodgesCounter{ get; }
	void ShowDodgeTutorial();

}
