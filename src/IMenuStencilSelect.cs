/*
 * Declares the stencil selector: a single stencil image, previous and next paging with matching
 * events, and selection.
 */
using UnityEngine;
using System;
using UnityEngineWrapper;

public interface IMenuStencilSelect : IMenuScreen {

	IUnityImage StencilImage{get;}
	void PeviousStencil();
	void NextStencil();
	void ShowMainMenu();
	void SetSelectedSprite();
	event Action OnShowNextStencil;
	event Action OnShowPreviousStencil;

}
