/*
 * Declares the level-select screen, which can return to the main menu.
 */
using SollaVik.Audio;

public interface IMenuLevelSelect : IMenuScreen {

	void ShowMainMenu();

}
