/*
 * Builds the persistent first scene. It makes a manager root, an input root, the hero under "Hero
 * Root", the menu camera and the menu screens, each root made by Kit.PersistentRoot. The class
 * keeps no state of its own: every builder wires new components to static assets and settings made
 * elsewhere. Private fields are filled by name through Kit.Set, so those strings have to match the
 * component's field names. Buttons and sliders are bound to the handler methods of the screen or
 * manager they serve.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Lean.Touch;
using Sakura;
using SollaVik.Audio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Player
{
	/// <summary>
	/// The first scene, "Preload": the managers, the hero, the menu camera, every menu screen and the
	/// HUD. Its roots carry ScenePersistentGameObject, so the game keeps them across scene loads.
	/// </summary>
	static class Preload
	{
		/// <summary>
		/// InputObjects reads HeroSetup.Settings before HeroSetup.Build is called here. Menus runs
		/// last and reads Levels.Settings and Levels.EndlessMissions, which Levels.Build fills.
		/// </summary>
		public static void Build()
		{
			Managers();
			InputObjects();
			HeroSetup.Build(Kit.PersistentRoot("Hero Root").transform);
			MenuCamera();
			Menus();
		}

		static void Managers()
		{
			var root = Kit.PersistentRoot("Managers").transform;

			var settings = Kit.Obj<GameSettingsManager>("Game Settings Manager", root);
			settings.initializationSettings = new InitializationSettings();
			settings.audioSettings = new AudioSettings { preDefinedSettings = Assets.AudioSettings };
			settings.saveFileSettings = new SaveFileSettings { preDefinedSettings = Assets.SaveFileSettings };
			settings.videoSettings = new VideoSettings();
			Kit.Obj<CentralDatabase>("Central Database", root);
			Kit.Obj<ReleaseManager>("Release Manager", root).settings = Assets.Release;
			var stencils = Kit.Obj<StencilsManager>("Stencils Manager", root);
			stencils.settings = Assets.Stencils;
			stencils.selectedIndex = Assets.Var<SakuraInt>(Assets.SelectedStencil);
			Kit.Obj<AdsManager>("Ads Manager", root);
			Kit.Obj<LeaderboardsManager>("Leaderboards Manager", root);
			var pools = Kit.Obj<ObjectPoolManager>("Object Pool Manager", root);
			// Starts the pool manager with an empty pool table and the shared default pool
			// settings.
			pools.allObjectPools = new OrderedDictionary_GameObject_ObjectPool();
			pools.defaultSettings = Assets.PoolDefaults;
			Kit.Obj<LayersInfo>("Layers Info", root);
			Kit.Obj<AudioPlayer>("Audio Player", root);

			var levels = Kit.Obj<LevelManager>("Level Manager", root);
			levels.settings = Assets.LevelManager;
			levels.maxCompletedTutorialLevelNumber = Assets.Var<SakuraInt>(Assets.MaxCompletedTutorial);
			// Both events get empty instances, since a null UnityEvent field would throw on the
			// first AddListener or Invoke.
			levels.LevelIsCleared = new UnityEvent();
			levels.LevelIsLoaded = new UnityEvent();

			var items = Kit.Obj<ItemsManager>("Items Manager", root);
			var vfxs = Kit.Obj<VFXsManager>("VFXs Manager", root);
			var attackTriggers = Kit.Obj<AttackTriggersManager>("Attack Triggers Manager", root);
			// These run only after the managers above exist, because they configure them.
			// Items.SetUpManager wraps the glow prefab Items.Build made, so Items.Build has to
			// have run first.
			Combat.SetUpManagers(vfxs, attackTriggers);
			Graffiti.SetUpLevelManager(levels);
			Items.SetUpManager(items);
		}

		/// <summary>
		/// Gestures puts LeanTouch and the four gesture components on the "Input" root, then
		/// InputManager joins them on the same object.
		/// </summary>
		static void InputObjects()
		{
			var root = Kit.PersistentRoot("Input");
			Gestures(root);
			root.AddComponent<InputManager>();
		}

		/// <summary>
		/// LeanTouch and the four gestures an input manager reads, with the hero's settings; each
		/// level hooks them again.
		/// </summary>
		public static void Gestures(GameObject go)
		{
			go.AddComponent<LeanTouch>();
			var hero = HeroSetup.Settings;
			go.AddComponent<DragOnLeftScreen>().settings = hero.movementSettings;
			go.AddComponent<DoubleTapOnLeftScreen>().settings = hero.dodgeSettings;
			// The tap gesture carries three of the hero's settings (tap, combo and combo weapon),
			// while each other gesture carries one.
			var combo = go.AddComponent<TapOnRightScreen>();
			combo.tapSettings = hero.comboTapSettings;
			combo.comboSettings = hero.comboSettings;
			combo.comboWeaponSettings = hero.comboWeaponSettings;
			go.AddComponent<TapHoldOnRightScreen>().settings = hero.chargedAttackSettings;
		}

		/// <summary>
		/// Uses the same z of -10 and orthographic size 5 as each level's camera. The blur effect
		/// is added switched off.
		/// </summary>
		static void MenuCamera()
		{
			var go = Kit.PersistentRoot("Main Menu Camera");
			go.tag = "MainCamera";
			go.transform.position = new Vector3(0, 0, -10);
			go.AddComponent<Camera>().orthographicSize = 5;
			go.AddComponent<BlurOptimized>().enabled = false;
			go.AddComponent<CamMainMenu>();
		}

		/// <summary>
		/// Each builder parents its screen under "Menus". LevelSelect and Unlocks also put their
		/// manager objects directly on that root, beside the screens.
		/// </summary>
		static void Menus()
		{
			var root = Kit.PersistentRoot("Menus").transform;
			MainMenu(root);
			LevelSelect(root);
			StencilSelect(root);
			Settings(root);
			Endless(root);
			Unlocks(root);
			Pause(root);
			Confirmation(root);
			GameOver(root);
			LevelResults(root);
			Hud(root);
			Transition(root);
		}

		static RectTransform BannerZone(Transform menu)
		{
			// Kit.Ui makes the zone under the menu, and its size delta is zeroed.
			var zone = Kit.Ui("Banner Zone", menu).GetComponent<RectTransform>();
			// Stretched over the whole menu with no offsets, as laid out in Unity.
			zone.sizeDelta = Vector2.zero;
			return zone;
		}

		static void MainMenu(Transform root)
		{
			var menu = Kit.Screen<MenuMainMenu>("Main Menu", root);
			var t = menu.transform;
			menu.bannerAdaptingZone = BannerZone(t);
			menu.currentStencilImage = Kit.Image("Current Stencil", t);
			menu.heroDisplayPosition = Kit.Obj("Hero Display Position", t).transform;
			// Set in world space, not relative to the menu's transform.
			menu.heroDisplayPosition.position = new Vector3(-3, -2, 0);
			Kit.Text("Score Label", t, "Score");
			menu.scoreAmtText = Kit.Text("Score", t);
			Kit.Button("Play", t, menu.OnPlayButtonPressed);
			Kit.Button("Stencil", t, menu.OnStencilPressed);
			Kit.Button("Hero", t, menu.OnHeroChangePressed);
			Kit.Button("Settings", t, menu.OnSettingsPressed);
			Kit.Button("Leaderboards", t, menu.OnLeaderboardsPressed);
		}

		static void LevelSelect(Transform root)
		{
			// The loader's settings are Levels.Settings and the seen and cleared level counters
			// are saved ints, so Levels.Build must have run.
			var menu = Kit.Screen<MenuLevelSelect>("Level Select", root);
			var t = menu.transform;
			menu.bannerAdaptingZone = BannerZone(t);
			menu.backButton = Kit.Button("Back", t, menu.OnBackPressed);
			// The manager stays active while its screen is hidden, so the other menus find it.
			var loader = Kit.Obj<LevelLoaderManager>("Level Loader Manager", root);
			loader.settings = Levels.Settings;
			loader.maxSeenLevel = Assets.Var<SakuraInt>(Assets.MaxSeenLevel);
			loader.maxClearedLevel = Assets.Var<SakuraInt>(Assets.MaxClearedLevel);
			loader.leftButton = Kit.Button("Previous Levels", t, loader.ShowPreviousLevels);
			loader.rightButton = Kit.Button("Next Levels", t, loader.ShowNextLevels);
			loader.selectableLevelButtons = new List<LevelSelectButton>();
			// Ten slots, named "Level Slot 1" to "Level Slot 10", for a list of six levels. Each
			// slot's background image carries a Button that calls the slot's LoadLevel through a
			// persistent listener. Its best-score group starts hidden.
			for (int i = 1; i <= 10; i++)
			{
				var slot = Kit.Obj<LevelSelectButton>("Level Slot " + i, t);
				slot.levelBackgroundImage = Kit.Image("Level" + i, slot.transform);
				var button = slot.levelBackgroundImage.gameObject.AddComponent<Button>();
				button.onClick.AddPersistentListener(slot.LoadLevel);
				slot.levelOutlineImage = Kit.Image("Outline", slot.transform);
				slot.levelText = Kit.Text("Level Label", slot.transform);
				slot.levelNumber = Kit.Text("Level Number", slot.transform);
				slot.scoreGO = Kit.Ui("Best Score", slot.transform);
				slot.scoreAmtText = Kit.Text("Best Score Amount", slot.scoreGO.transform);
				slot.scoreGO.SetActive(false);
				loader.selectableLevelButtons.Add(slot);
			}
			// The loading screen covers the level select while a level loads.
			loader.backgroundImage = Kit.Image("Loading Screen", t);
			loader.tipText = Kit.Text("Tip", loader.backgroundImage.transform);
			// The prompt and the whole loading screen start hidden.
			loader.pressAnywhereToContinue = Kit.Text("Press Anywhere", loader.backgroundImage.transform, "Touch anywhere to continue").gameObject;
			loader.pressAnywhereToContinue.SetActive(false);
			loader.backgroundImage.gameObject.SetActive(false);
		}

		static void StencilSelect(Transform root)
		{
			var menu = Kit.Screen<MenuStencilSelect>("Stencil Select", root);
			var t = menu.transform;
			menu.bannerAdaptingZone = BannerZone(t);
			menu.stencilImg = Kit.Image("Stencil", t);
			Kit.Button("Previous", t, menu.PeviousStencil);
			Kit.Button("Next", t, menu.NextStencil);
			menu.backButton = Kit.Button("Back", t, menu.OnBackPressed);
		}

		static void Settings(Transform root)
		{
			// Volumes come from the saved music and effects variables; each slider's change calls
			// the matching Update method on the menu.
			var menu = Kit.Screen<MenuSettings>("Settings Menu", root);
			var t = menu.transform;
			menu.menuAudiosSettings = Assets.MenuAudios;
			menu.darkCurtainGO = Kit.Image("Dark Curtain", t).gameObject;
			menu.titleGO = Kit.Text("Title", t, "Settings").gameObject;
			menu.musicVolume = Assets.Var<SakuraFloat>(Assets.MusicVolume);
			menu.sfxVolume = Assets.Var<SakuraFloat>(Assets.SfxVolume);
			Kit.Text("Music Label", t, "Music");
			menu.musicSlider = Kit.Slider("Music", t, menu.UpdateMusicVolume);
			Kit.Text("Effects Label", t, "Effects");
			menu.sfxSlider = Kit.Slider("Effects", t, menu.UpdateSFXVolume);
			menu.backButton = Kit.Button("Back", t, menu.OnBackPressed);
		}

		static void Endless(Transform root)
		{
			// Title, tagline, high score and next-unlock fields are private on MenuEndless and set
			// by name. The text for them is left empty here.
			var menu = Kit.Screen<MenuEndless>("Endless Menu", root);
			var t = menu.transform;
			menu.bannerAdaptingZone = BannerZone(t);
			menu.settings = Assets.Endless;
			Kit.Set(menu, "_titleText", Kit.Text("Title", t));
			Kit.Set(menu, "_taglineText", Kit.Text("Tagline", t));
			Kit.Text("High Score Label", t, "High Score");
			Kit.Set(menu, "_highScore", Kit.Text("High Score", t));
			Kit.Set(menu, "_nextUnlockLabel", Kit.Text("Next Unlock Label", t));
			Kit.Set(menu, "_nextUnlockTitle", Kit.Text("Next Unlock Title", t));
			Kit.Set(menu, "_nextUnlockDescription", Kit.Text("Next Unlock Description", t));
			Kit.Set(menu, "_nextUnlockImage", Kit.Image("Next Unlock", t));
			Kit.Button("Play", t, menu.OnPlayButtonPressed);
			Kit.Button("Unlocks", t, menu.OnUnlocksPressed);
			Kit.Button("Leaderboards", t, menu.OnLeaderBoardsPressed);
			menu.backButton = Kit.Button("Back", t, menu.OnBackPressed);
		}

		static void Unlocks(Transform root)
		{
			// The back button is set first. The manager and its mission buttons are wired below.
			var menu = Kit.Screen<MenuUnlocks>("Unlocks Menu", root);
			var t = menu.transform;
			menu.bannerAdaptingZone = BannerZone(t);
			menu.backButton = Kit.Button("Back", t, menu.OnBackPressed);
			// The manager stays active while its screen is hidden, so the endless screen finds it.
			var manager = Kit.Obj<UnlockablesManager>("Unlockables Manager", root);
			manager.Settings = Assets.Unlockables;
			Kit.Set(manager, "_unlocksScreenTitle", Kit.Text("Title", t));
			manager.SelectedItemImage = Kit.Image("Selected Reward", t);
			manager.SelectedItemTitle = Kit.Text("Selected Reward Name", t);
			manager.SelectedItemDescription = Kit.Text("Selected Challenge", t);
			manager.LeftArrow = Kit.Button("Previous Missions", t, manager.ShowPreviousMissions).gameObject;
			manager.RightArrow = Kit.Button("Next Missions", t, manager.ShowNextMissions).gameObject;
			var buttons = new List<UnlockableMissionButton>();
			// Three mission buttons, named "Mission1" to "Mission3", for the four missions
			// Missions.Build lists. Each button's click calls its
			// UnlockableMissionButton.ButtonPressed. The button image is the Image on the button's
			// own object, with a lock image as its child.
			for (int i = 1; i <= 3; i++)
			{
				var button = Kit.Button("Mission" + i, t, null);
				var mission = button.gameObject.AddComponent<UnlockableMissionButton>();
				button.onClick.AddPersistentListener(mission.ButtonPressed);
				Kit.Set(mission, "_buttonImage", button.GetComponent<Image>());
				Kit.Set(mission, "_miniLockImage", Kit.Image("Lock", button.transform));
				buttons.Add(mission);
			}
			Kit.Set(manager, "_missionButtons", buttons);
			// The same list Levels.Build stored, so this manager and Levels.EndlessMissions refer
			// to one list object.
			Kit.Set(manager, "_releaseMissions", Levels.EndlessMissions);
		}

		static void Pause(Transform root)
		{
			var menu = Kit.Screen<MenuPause>("Pause Menu", root);
			var t = menu.transform;
			Kit.Text("Title", t, "Paused");
			menu.continueGO = Kit.Button("Resume", t, menu.OnBackPressed).gameObject;
			menu.settingsGO = Kit.Button("Settings", t, menu.OnSettingsPressed).gameObject;
			menu.quitGO = Kit.Button("Quit", t, menu.OnQuitPressed).gameObject;
			// The back button is the Resume button, so going back from pause resumes.
			menu.backButton = menu.continueGO.GetComponent<Button>();
		}

		static void Confirmation(Transform root)
		{
			var menu = Kit.Screen<MenuConfirmation>("Confirmation Menu", root);
			var t = menu.transform;
			Kit.Text("Question", t, "Are you sure?");
			Kit.Button("Yes", t, menu.OnYesPressed);
			// "No" is the back button, so going back answers no.
			menu.backButton = Kit.Button("No", t, menu.OnNoPressed);
		}

		static void GameOver(Transform root)
		{
			var menu = Kit.Screen<MenuGameOver>("Game Over Menu", root);
			var t = menu.transform;
			Kit.Text("Title", t, "Game Over");
			Kit.Button("Retry", t, menu.OnRetryPressed);
			// "Quit" is the back button, so going back quits, as pressing Quit does.
			menu.backButton = Kit.Button("Quit", t, menu.OnQuitPressed);
		}

		static void LevelResults(Transform root)
		{
			var menu = Kit.Screen<MenuLevelResults>("Level Results Menu", root);
			var t = menu.transform;
			menu.bannerAdaptingZone = BannerZone(t);
			menu.settings = Assets.LevelResults;
			menu.levelCompleteGraphic = Kit.Image("Level Complete", t);
			menu.frameImg = Kit.Image("Frame", t, "Results Frame");
			Kit.Text("Level Label", t, "Level");
			menu.levelNumberText = Kit.Text("Level Number", t);
			Kit.Text("Points Label", t, "Points");
			menu.pointsAmtText = Kit.Text("Points", t);
			Kit.Text("Bonus Label", t, "Bonus");
			menu.bonusAmtText = Kit.Text("Bonus", t);
			Kit.Text("Total Label", t, "Total");
			menu.totalAmtText = Kit.Text("Total", t);
			menu.itemUnlockedGameObject = Kit.Ui("Item Unlocked", t);
			Kit.Text("Item Unlocked Label", menu.itemUnlockedGameObject.transform, "Reward unlocked!");
			menu.itemUnlockedGraphic = Kit.Image("Item Unlocked Graphic", menu.itemUnlockedGameObject.transform);
			// The tip frame and its text are grouped as the menu's tip elements.
			menu.tipElements = new MaskableGraphic[]
			{
				Kit.Image("Tip Frame", t, "Tip Frame"),
				Kit.Text("Tip", t, "Ads keep this game free: with them on, your bonus counts!"),
			};
			menu.backButton = Kit.Button("Levels", t, menu.OnLevelsButtonPressed);
			Kit.Button("Next", t, menu.OnNextButtonPressed);
			// Each trigger shares its state's name. The Frame clip lasts 0.8 s and calls AddPoints
			// at 0.8 s, its last moment.
			var controller = new RuntimeAnimatorController();
			controller.AddState("Hidden", Kit.Clip("Results Hidden", 1f, true));
			controller.AddState("Off", Kit.Clip("Results Off", 0.1f));
			controller.AddState("Frame", Kit.Clip("Results Frame", 0.8f, false, (0.8f, "AddPoints")));
			controller.AddTransition("Off", "Off");
			controller.AddTransition("Frame", "Frame");
			Kit.Animator(menu.gameObject, controller);
		}

		public static void Hud(Transform root)
		{
			// The HUD's children include the HP and ultra bars and the ultra button with its two
			// images. The ultra button starts non-interactable and its images disabled.
			var hud = Kit.Screen<HUD>("HUD", root);
			var t = hud.transform;
			hud.bannerAdaptingZone = BannerZone(t);
			var bars = Kit.Ui("Bars Bg", t).transform;
			Kit.Image("HP", bars, "HP Bar");
			Kit.Image("Ultra", bars, "Ultra Bar");
			var ultraButton = Kit.Ui("Ultra Button", bars).transform;
			Kit.Button("Ultra Button Bg", ultraButton, hud.OnUltraButtonPressed).interactable = false;
			Kit.Image("Ultra Button Bg Img", ultraButton, "Ultra Button").enabled = false;
			Kit.Image("Arcade Button", ultraButton).enabled = false;
			// Two arcade button sprites, "Up" at index 0 and "Down" at index 1.
			hud.arcadeButtonSprites = new[] { Kit.Art("Arcade Button Up"), Kit.Art("Arcade Button Down") };
			// Four fill values at each quarter of the ultra bar, from 0.25 to 1.
			hud.ultraFlashFillVals = new[] { 0.25f, 0.5f, 0.75f, 1f };
			hud.scoreText = Kit.Text("Score", t);
			Kit.Button("Pause", t, hud.OnPausePressed);
			hud.youWinGO = Kit.Text("You Win", t, "You win!").gameObject;
			hud.youWinGO.SetActive(false);
			// The combo popup is a prefab. The two movement cursors are spawners of cursor prefabs
			// that stay through scene loads.
			hud.hudComboPrefab = Prefabs.HudCombo();
			hud.movementHelperCursor = Kit.Spawner(Prefabs.Cursor("Movement Cursor"));
			hud.movementBackgroundHelperCursor = Kit.Spawner(Prefabs.Cursor("Movement Origin Cursor"));
			hud.tutorial = TutorialHud(t);
			// The ultra overlay is built as its own screen under the menus root, not under the
			// HUD.
			HudUltra(root);
		}

		static HudTutorial TutorialHud(Transform hud)
		{
			// English and Spanish text fields sit side by side on each half, matching the En/Es
			// strings each tutorial level sets.
			var tutorial = Kit.Ui<HudTutorial>("Tutorial", hud);
			var t = tutorial.transform;
			tutorial.midLine = Kit.Image("Mid Line", t, "Mid Line").gameObject;
			tutorial.leftSide = Kit.Ui("Left Side", t);
			tutorial.leftTextEn = Kit.Text("Left Text En", tutorial.leftSide.transform);
			tutorial.leftTextEs = Kit.Text("Left Text Es", tutorial.leftSide.transform);
			tutorial.dodge = Kit.Image("Dodge", tutorial.leftSide.transform, "Dodge Hint").gameObject;
			tutorial.rightSide = Kit.Ui("Right Side", t);
			tutorial.rightTextEn = Kit.Text("Right Text En", tutorial.rightSide.transform);
			tutorial.rightTextEs = Kit.Text("Right Text Es", tutorial.rightSide.transform);
			// Every tutorial part starts hidden.
			foreach (var part in new[] { tutorial.midLine, tutorial.leftSide, tutorial.dodge, tutorial.rightSide })
				part.SetActive(false);
			return tutorial;
		}

		static void HudUltra(Transform root)
		{
			// Gets a background image and a hero banner image.
			var ultra = Kit.Screen<HudUltra>("HUD Ultra", root);
			var t = ultra.transform;
			ultra.bgImage = Kit.Image("Ultra Background", t, "Ultra Background");
			ultra.heroBannerImage = Kit.Image("Hero Banner", t, "Sollavik Banner");
			var controller = new RuntimeAnimatorController();
			controller.AddState("Hidden", Kit.Clip("Ultra Hidden", 1f, true));
			controller.AddState("Show Left", Kit.Clip("Ultra Show Left", 0.5f, false, (0.5f, "ShowBg")));
			controller.AddState("Show Right", Kit.Clip("Ultra Show Right", 0.5f, false, (0.5f, "ShowBg")));
			controller.AddState("Bg", Kit.Clip("Ultra Bg", 1f, true));
			// The triggers are "ShowLeft" and "ShowRight", without the space the state names have.
			// Both show clips call ShowBg at 0.5 s, the end of the clip.
			controller.AddTransition("ShowLeft", "Show Left");
			controller.AddTransition("ShowRight", "Show Right");
			controller.AddTransition("Bg", "Bg");
			Kit.Animator(ultra.gameObject, controller);
		}

		/// <summary>
		/// The curtain between screens: the Start trigger covers the screen and its clip's last frame
		/// calls ScreenCovered; the End trigger uncovers it and calls ScreenShown.
		/// </summary>
		static void Transition(Transform root)
		{
			var transition = Kit.Screen<MenuTransition>("Transition", root);
			Kit.Image("Curtain", transition.transform, "Curtain");
			var controller = new RuntimeAnimatorController();
			controller.AddState("Uncovered", Kit.Clip("Transition Idle", 1f, true));
			controller.AddState("Cover", Kit.Clip("Transition Cover", 0.3f, false, (0.3f, "ScreenCovered")));
			controller.AddState("Covered", Kit.Clip("Transition Covered", 1f, true));
			controller.AddState("Uncover", Kit.Clip("Transition Uncover", 0.3f, false, (0.3f, "ScreenShown")));
			controller.AddTransition("Start", "Cover");
			controller.AddExitTransition("Cover", "Covered");
			controller.AddTransition("End", "Uncover", "Covered");
			controller.AddExitTransition("Uncover", "Uncovered");
			// With unscaled time the curtain keeps animating while Time.timeScale is 0.
			Kit.Animator(transition.gameObject, controller).updateMode = AnimatorUpdateMode.UnscaledTime;
		}
	}
}
