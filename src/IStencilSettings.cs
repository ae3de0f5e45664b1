/*
 * Declares a stencil's sprite, its unlock flag asset and its spray colour.
 */
using UnityEngine;

public interface IStencilSettings {

	Sprite Spr { get; }
	SakuraBoolSO Unlocked { get; }
	Color CanSprayColor { get; }

}
