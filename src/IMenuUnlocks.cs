/// <summary>
/// Declares the unlocks screen, with item unlocking and a return to the endless menu.
/// </summary>
public interface IMenuUnlocks : IMenuScreen {

	void UnlockItem();
	void ShowEndlessMenu();
}
