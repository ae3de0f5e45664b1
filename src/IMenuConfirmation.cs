/*
 * Declares a yes/no dialog that holds the two actions passed to Ask.
 */
using System;
using UnityEngine;

public interface IMenuConfirmation : IMenuScreen {

	Action YesAction{get;}
	Action NoAction{get;}
	void Ask(Action YesAction, Action NoAction);
	void OnYesPressed();
	void OnNoPressed();

}
