/*
 * Runs one graffiti on a level: a pooled UI image with buttons and a 2D trigger that moves through
 * sprite stages on a countdown until it becomes permanent, unless the hero paints over it first.
 * GraffitiSpawner assigns information, calls LateInitialization to start the countdown, then calls
 * UpdateArea every frame to advance the timer, the fill and the stage. The hero entering or
 * leaving the trigger turns the buttons and the arrow or push prompts on or off. DrawOverGraffiti
 * locks the graffiti, asks the hero to paint and, if the hero enters Painting, has the spawner run
 * AttemptToGraffiti. Success swaps in the selected stencil and adds score, and a cancel restores
 * the removable state.
 */
using System.Collections;
using System.Collections.Generic;using UnityEngine;
using UnityEngine.UI;
using Sakura;
using SollaVik.Audio;

[RequireComponent(typeof(BoxCollider2D))]
public class GraffitiSpawn : APooledObject
{
	/// <summary>
	/// Combo levels per extra score multiple in SuccessfulGraffitiOverwrite: with combo level 20
	/// the score is multiplied by 1 + 20 / 10 = 3.
	/// </summary>
	public const int HITS_NEEDED_TO_MULTIPLY_GRAFFITI_SCORE = 10;
	
	#region Variables
	#region Pre-Defined Settings
	[Header("Pre-Defined Settings")]
	public GameObject arrowAnimation;
	public GameObject pushAnimation;
	[SerializeField] private Button _graffitiAnimationButton;
	[SerializeField] private Image _graffitiAnimationButtonImage;
	public GameObject timerAnimation;
	public Image timerFill;
	
	#endregion

	#region Runtime Definable
	[Header("Runtime Definable")]
	[ReadOnly] public BoxCollider2D interactableArea;
	[ReadOnly] public GraffitiSettingsSO information;
	[ReadOnly] public Image graffitiImage;

	/// <summary>
	/// Seconds left before the graffiti becomes unremovable; LateInitialization sets it from
	/// timeBeforeUnremovable and only UpdateArea lowers it.
	/// </summary>
	float _internalTimer;
	/// <summary>
	/// Stage shown now. The value -1 after OnSpawn means no stage yet, so the next UpdateGraphic
	/// always applies a sprite.
	/// </summary>
	int _currentImageIndex = -1;
	/// <summary>
	/// Set by MakePermanent and cleared by RevertPermanentState; while it is set, UpdateArea stops
	/// the countdown.
	/// </summary>
	bool _isPermanent = false;
	Button _graffitiImageButton;
	#endregion
	#endregion

	#region Properties
	/// <summary>
	/// Maps elapsed time to a stage by splitting timeBeforeUnremovable into Count - 1 equal slices.
	/// With 10 seconds and 3 stages each slice is 5: elapsed 0 gives stage 0, elapsed 6 gives stage
	/// 1 (5 is not above 6 but 10 is), and elapsed 10 gives stage 2, the last.
	/// </summary>
	int CurrentGraffitiImageIndex
	{
		get
		{
			var timePerStage = information.timeBeforeUnremovable / (information.spriteProgression.Count - 1);
			for (int i = 1; i <= information.spriteProgression.Count; i++)
			{
				if (i * timePerStage > information.timeBeforeUnremovable - _internalTimer)
				{
					return i - 1;
				}
			}

			return information.spriteProgression.Count - 1;
		}
	}

	/// <summary>
	/// Valid only once UpdateGraphic has set _currentImageIndex; with -1 the list lookup fails.
	/// </summary>
	GraffitiPhase CurrentPhase
	{
		get
		{
			return information.spriteProgression[_currentImageIndex];
		}
	}
	#endregion

	#region Methods
	#region Interactable Area
	public void Debug_DrawInteractableArea()
	{
		if (interactableArea == null)
		{
			return;
		}
		Gizmos.color = Color.yellow;
	}
	/// <summary>
	/// Only the hero's tag counts. The trigger decides whether the buttons respond, not whether the
	/// graffiti is shown.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag(TagsManager.HERO_TAG))
		{
			EnableInteractions();
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.CompareTag(TagsManager.HERO_TAG))
		{
			DisableInteractions();
		}
	}
	#endregion

	#region Unity Events
	void Awake()
	{
		// Components on the same object, cached here before OnSpawn in Start needs them.
		graffitiImage = GetComponent<Image>();
		_graffitiImageButton = GetComponent<Button>();
		interactableArea = GetComponent<BoxCollider2D>();
	}

	void Start()
	{
		OnSpawn();
	}
	#endregion

	#region Initialization Methods
	/// <summary>
	/// Restores everything MakePermanent turned off, then sets the prompts from the hero's current
	/// floor position directly instead of waiting for a trigger event.
	/// </summary>
	public override void OnSpawn()
	{
		interactableArea.enabled = true;
		_graffitiImageButton.enabled = true;
		_graffitiAnimationButton.enabled = true;
		graffitiImage.raycastTarget = true;
		_graffitiAnimationButtonImage.raycastTarget = true;

		if (Hero.Instance != null && interactableArea.bounds.Contains(Hero.Instance.FloorPosition))
		{
			EnableInteractions();
		}
		else
		{
			DisableInteractions();
		}

		// Forces UpdateGraphic to reapply a stage sprite, replacing any stencil sprite left from
		// an earlier use of this pooled object.
		_currentImageIndex = -1;
		timerAnimation.SetActive(true);
		_isPermanent = false;
	}
	public override void OnDespawn()
	{
	}
	/// <summary>
	///  Cannot be used on Awake() because SettingsSO for object are not yet loaded by then.
	/// </summary>
	public void LateInitialization()
	{
		// GraffitiSpawner.SpawnOne calls this right after assigning information, so the countdown
		// starts full.
		_internalTimer = information.timeBeforeUnremovable;
	}
	#endregion

	#region Enabling / Disabling
	/// <summary>
	/// Only interactable and raycastTarget change here. The buttons stay enabled, because enabling
	/// and disabling them is left to MakePermanent and RevertPermanentState.
	/// </summary>
	void EnableInteractions()
	{
		_graffitiImageButton.interactable = true;
		graffitiImage.raycastTarget = true;
		_graffitiAnimationButton.interactable = true;
		_graffitiAnimationButtonImage.raycastTarget = true;
		pushAnimation.SetActive(true);
		arrowAnimation.SetActive(false);
	}
	void DisableInteractions()
	{
		_graffitiImageButton.interactable = false;
		graffitiImage.raycastTarget = false;
		_graffitiAnimationButton.interactable = false;
		_graffitiAnimationButtonImage.raycastTarget = false;
		pushAnimation.SetActive(false);
		arrowAnimation.SetActive(true);
	}
	#endregion

	public void DrawOverGraffiti()
	{
		// Only one graffiti can be painted at a time: the spawner holds the one in progress until
		// AttemptToGraffiti clears it.
		if (LevelManager.Instance.GraffitiSpawner.graffitiHeroIsPainting != null)
		{
			return;
		}

		// Locks this graffiti first so it cannot be clicked again while the hero tries to paint
		// it.
		MakePermanent();
		Hero.Instance.HeroState.InterruptAttack();
		Hero.Instance.HeroState.AttemptToPaint();

		var sfxInstance = ServiceLocator.AudioPlayer.Play(LevelManager.Instance.settings.canSpraySE, true);
		// AttemptToPaint may leave the hero in another state. Only a hero in Painting goes on, and
		// the spawner then starts AttemptToGraffiti with this sound.
		if (Hero.Instance.HeroState.MyState == HeroState.State.Painting)
		{
			LevelManager.Instance.GraffitiSpawner.GraffitiBeingPainted(this, sfxInstance);			
		}
		else
		{
			// The sound may be null. The lock is undone, so the graffiti stays removable and keeps
			// counting down.
			sfxInstance?.Stop();
			RevertPermanentState();			
		}
	}
	/// <summary>
	/// Runs once per frame for the length of the painting animation. Leaving the Painting state
	/// early cancels the overwrite and makes the graffiti removable again. The audio player can
	/// return no sound, so the sound is only paused, played and stopped when there is one.
	/// </summary>
	public IEnumerator AttemptToGraffiti(VFX dustCloud, UnityEngineWrapper.IUnityAudioSource sprayingSE )
	{
		// Get Info
		float timer = Hero.Instance.HeroState.Painting.length;
		// Delay, within the painting animation, before the spray effect starts.
		float sfxSpawnTimer = LevelManager.Instance.settings.beforeSprayEffectWaitTime;
		bool hasSFXStarted = false;
		// Spawned under the paint can and reset to its local origin, rotation and scale, so the
		// effect follows the can.
		GameObject vfxGO = VFXsManager.Instance.vfxSpawner.Spawn(Hero.Instance.PaintCanParent.transform.position, Quaternion.identity, Hero.Instance.PaintCanParent.transform, true);
		
		vfxGO.transform.localRotation = Quaternion.identity;
		vfxGO.transform.localPosition = Vector3.zero;
		vfxGO.transform.localScale = Vector3.one;
		VFX canSpray = vfxGO.GetComponent<VFX>();

		// Tints the spray with the selected stencil's colour.
		canSpray.VFXSprite.color = StencilsManager.Instance.SelectedStencil.CanSprayColor;
		

		// Mark amount of graffitis hit
		HUD.Instance.IncreaseCombos(gameObject.transform.position);

		// Holds the last pause state seen, so Pause and Play are called once per change rather
		// than every frame.
		var previousPauseState = false;
		// Do method once a frame till timer runs out
		while (timer > 0 && Hero.Instance.HeroState.MyState == HeroState.State.Painting)
		{
			timer -= Time.deltaTime;
			sfxSpawnTimer -= Time.deltaTime;
			
			if (sfxSpawnTimer <= 0 && !hasSFXStarted)
			{
				hasSFXStarted = true;
				canSpray.Play(VFX.Effect.GrafitySpray, VFX.OrdingInLayer.AboveBackgroundBelowActor);
			}
			if (HUD.Instance.GamePaused && !previousPauseState)
			{
				previousPauseState = true;
				sprayingSE?.Pause();
			}
			else if (!HUD.Instance.GamePaused && previousPauseState)
			{
				previousPauseState = false;
				sprayingSE?.Play();
			}
			yield return null;
		}
		// This cleanup runs whether the loop ended because time ran out or because the hero left
		// Painting.
		canSpray.Despawn();
		dustCloud.EndVFX();
		sprayingSE?.Stop();

		// Frees the spawner so DrawOverGraffiti can start another overwrite.
		LevelManager.Instance.GraffitiSpawner.graffitiHeroIsPainting = null;

		// Check if it finished or somebody canceled the painting mid-way
		if (timer <= 0)
		{
			// Change Hero Animation
			Hero.Instance.HeroState.Wait("Idle");
			// Successful Graffiti overwrite
			SuccessfulGraffitiOverwrite();
		}
		else
		{
			// Time was left, so the hero left Painting early: the graffiti becomes removable again
			// and UpdateArea resumes its countdown.
			RevertPermanentState();			
		}

		yield return null;
	}
	public void SuccessfulGraffitiOverwrite()
	{
		// The stencil sprite replaces the stage sprite, and MakePermanent then stops the
		// countdown, so UpdateGraphic no longer changes it.
		graffitiImage.sprite = StencilsManager.Instance.SelectedStencil.Spr;
		graffitiImage.color = Color.white;
		MakePermanent();
		// The score comes from the stage shown at the moment of the overwrite. The combo level is
		// read after the IncreaseCombos call at the start of AttemptToGraffiti and before the one
		// below, so a completed overwrite raises the combo twice.
		var scoreToGain = CurrentPhase.score * (1 + HUD.Instance.ComboLevel / HITS_NEEDED_TO_MULTIPLY_GRAFFITI_SCORE);
		// The cast to uint drops any fraction.
		LevelManager.Instance.AddBonus((uint)scoreToGain);
		ServiceLocator.AudioPlayer.Play(ServiceLocator.LevelManager.Settings.SuccessfulSpray, false);
		HUD.Instance.IncreaseCombos(gameObject.transform.position);
	}
	public void MakeGraffitiUnremovable()
	{
		MakePermanent();
	}
	/// <summary>
	/// Unlike DisableInteractions, this disables the buttons and the trigger themselves and hides
	/// the timer. Neither the hero nor UpdateArea affects the graffiti again until
	/// RevertPermanentState runs.
	/// </summary>
	void MakePermanent()
	{
		_graffitiImageButton.enabled = false;
		graffitiImage.raycastTarget = false;
		_graffitiAnimationButton.enabled = false;
		_graffitiAnimationButtonImage.raycastTarget = false;
		interactableArea.enabled = false;
		pushAnimation.SetActive(false);
		arrowAnimation.SetActive(false);
		timerAnimation.SetActive(false);
		_isPermanent = true;
	}
	void RevertPermanentState()
	{
		interactableArea.enabled = true;
		_graffitiImageButton.enabled = true;
		_graffitiAnimationButton.enabled = true;
		timerAnimation.SetActive(true);
		_isPermanent = false;
		graffitiImage.raycastTarget = true;
		_graffitiAnimationButtonImage.raycastTarget = true;

		if (Hero.Instance != null && interactableArea.bounds.Contains(Hero.Instance.FloorPosition))
		{
			EnableInteractions();
		}
		else
		{
			DisableInteractions();
		}
	}
	/// <summary>
	/// The sprite and colour are written only when the stage index changes, not every frame.
	/// </summary>
	public void UpdateGraphic()
	{
		if (_currentImageIndex != CurrentGraffitiImageIndex)
		{
			_currentImageIndex = CurrentGraffitiImageIndex;
			graffitiImage.sprite = CurrentPhase.sprite;
			graffitiImage.color = CurrentPhase.spriteColor;
		}
	}
	public void UpdateArea()
	{
		// The countdown freezes while the graffiti is permanent or the hero is performing an
		// ultra.
		if (_isPermanent || Hero.Instance.HeroState.MyState == HeroState.State.PerformingUltra)
		{
			return;
		}
		// The stage is chosen from the timer as it was before this frame's decrement.
		UpdateGraphic();
		_internalTimer -= Time.deltaTime;
		timerFill.fillAmount = _internalTimer / information.timeBeforeUnremovable;
		// Ends when under 1% of the time is left, for example under 0.1 s of 10 s. Image clamps
		// fillAmount to 0..1, so a timer that goes below zero still reads 0 here.
		if (Mathf.Abs(timerFill.fillAmount) < 0.01f)
		{
			// Shows the last stage even if the index has not reached it yet.
			graffitiImage.sprite = information.spriteProgression[information.spriteProgression.Count - 1].sprite;
			MakeGraffitiUnremovable();
		}
	}
	#endregion
}
