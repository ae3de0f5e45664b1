/// <summary>
/// Declares the story-select screen with play and return-to-main-menu actions.
/// </summary>
public interface IMenuStorySelect : IMenuScreen {

	void PlayStory();
	void ShowMainMenu();

}
