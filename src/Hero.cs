/*
 * Runs the player character on top of Actor. It keeps health, invulnerability, the carried weapon
 * and the ultra meter, and raises events that HeroAudio listens to. Awake makes this the static
 * Instance, gets the HeroState component, binds it to this hero and installs it as the actor's
 * State. Awake must run before Start: Start calls HeroState.InitializeInput, which reads the Hero
 * that Initialize set, and then builds HeroAudio from Settings. Hits go to HeroState through
 * BeStaggered and BeDefeated. HeroState also reads and writes Invulnerable, which is shared state.
 */
using System;
using SollaVik.Audio;
using Sakura;
using UnityEngine;
using UnityEngineWrapper;

[RequireComponent(typeof(UnityAnimator))]
public class Hero : Actor, IHero
{
	[Header("Hero")] [Tooltip("Relevant information about the character, also contains the settings that will be hooked to the input manager.")]
	public HeroSettingsSO settings;
	[Tooltip("Transform which will serve as parent for wielded weapons")]
	public Transform weaponParent;
	[Tooltip("Transform where the can spray will originate from.")]
	public Transform paintCanParent;
	[Tooltip("Banner with the hero face displayed when the hero ultra is activated")]
	public Sprite ultraBanner;
	private const float INVULNERABLE_FLASH_INTERVAL = 0.07f;
	private const int INVULNERABLE_FLASHES = 24;

	/// <summary>
	/// Each event starts with an empty delegate, so raising it never needs a null check, even when
	/// nothing has subscribed.
	/// </summary>
	public event Action OnHeal = () => { };

	public event Action OnUltra = () => { };

	public event Action<IComboChainElement> OnHeroAttacked = a => { };

	public event Action OnDodge = () => { };

	public event Action OnHeroDefeated = () => { };

	public event Action OnStaggered = () => { };

	public event Action OnChingazoReceived = () => { };

	/// <summary>
	/// Awake sets this, so the last hero to wake is the one stored. SetNewInstance can replace it
	/// with any IHero.
	/// </summary>
	public static IHero Instance { get; private set; }
	public IHeroSettingsSO Settings { get; set; }
	public IHeroState HeroState { get; set; }
	public IUnityTransform WeaponParent { get; private set; }
	public IUnityTransform PaintCanParent { get; private set; }
	public bool UsingWeapon => CurrentWeapon != null;
	public IWeapon CurrentWeapon { get; private set; }
	public bool Invulnerable { get; set; }
	public IInputManager Input => InputManager.Instance;
	public IAudioPlayer AudioPlayer { get; set; }
	public ISpriteFlasher InvulnerabilityFlasher { get; private set; }
	public IHeroAudios HeroAudios { get; set; }

	public override float CurrentHP
	{
		get { return base.CurrentHP; }
		// Every write refreshes the HUD, including the writes from Heal and RestoreHP.
		set
		{
			base.CurrentHP = value;
			ServiceLocator.HUD.UpdateHp();
		}
	}

	/// <summary>
	/// Reads the serialized settings field, not the Settings property. With 30 HP left and
	/// settings.HP of 120 it gives 0.25.
	/// </summary>
	public override float CurrentHpPercent => CurrentHP / settings.HP;
	public float UltraPercent { get; set; }

	protected override void Awake()
	{
		base.Awake();
		Instance = this;
		Settings = settings;
		HeroState = GetComponent<HeroState>();
		HeroState.Initialize(this);
		State = HeroState;
		WeaponParent = new UnityTransform(weaponParent);
		PaintCanParent = new UnityTransform(paintCanParent);
		// Takes a snapshot of the current renderer list for the flasher to toggle.
		InvulnerabilityFlasher = new SpriteFlasher(Rdrs.ToArray(), INVULNERABLE_FLASH_INTERVAL, INVULNERABLE_FLASHES);
	}

	protected override void Start()
	{
		HeroState.InitializeInput();
		base.Start();
		AudioPlayer = ServiceLocator.AudioPlayer;
		// The HeroAudio constructor subscribes to this hero's events, so no hero sound plays
		// before Start.
		HeroAudios = new HeroAudio(this, AudioPlayer, Settings.AudioSettings);
	}

	public static void SetNewInstance(IHero newHero)
	{
		Instance = newHero;
	}

	public override bool CanReceiveAttack()
	{
		// A hero with 0 HP, or one that is dodging, staggered or performing an ultra (all of which
		// set Invulnerable), cannot be hit.
		return CurrentHP > 0 && !Invulnerable && base.CanReceiveAttack();
	}

	/// <summary>
	/// Raises both events, so HeroAudio plays the death clip and a random hit clip.
	/// </summary>
	public override void BeDefeated(Vector2 impulse, float breakDamp)
	{
		HeroState.Die(impulse, breakDamp);
		base.BeDefeated(impulse, breakDamp);
		OnHeroDefeated();
		OnChingazoReceived();
	}

	public override void BeStaggered(Vector2 impulse, float breakDamp)
	{
		base.BeStaggered(impulse, breakDamp);
		HeroState.Stagger(impulse, breakDamp);
		Invulnerable = true;
		// The flasher calls EndInvulnerabilityFlashing when it finishes; until then hits are
		// refused.
		InvulnerabilityFlasher.StartFlashing(this,EndInvulnerabilityFlashing);
		OnStaggered();
		OnChingazoReceived();
	}

	public void EndInvulnerabilityFlashing()
	{
		// Forces every renderer back on, whichever phase the last flash ended in.
		for (var i = 0; i < Rdrs.Count; i++)
		{
			Rdrs[i].enabled = true;
		}

		// A dodge or ultra started during the flashing has set its own invulnerability. EndDodge
		// and EndUltra clear that themselves, so the flag stays on here.
		var canEndInvulnerability = HeroState.MyState != global::HeroState.State.Dodging && 
		                    HeroState.MyState != global::HeroState.State.PerformingUltra;
		if (canEndInvulnerability)
		{
			Invulnerable = false;
		}
	}

	public void HeroAttacked(IComboChainElement combo) => 
		OnHeroAttacked(combo);

	public void Heal(float healAmt)
	{
		// A dying hero cannot heal, so no effect plays either.
		if (HeroState.MyState == global::HeroState.State.Dying)
		{
			return;
		}

		// Clamped to [0, max]. With max 100, 90 + 50 gives 100. A large negative amount stops at
		// 0.
		CurrentHP = Mathf.Clamp(CurrentHP + healAmt, 0, Settings.HP);

		var floorHealEffect = ServiceLocator.VfXsManager.VfxHealSpawner.Spawn();
		var position = Position;
		// Places the effect at the top of the vulnerable collider and parents it to the hero, so
		// it follows movement.
		position.y = VulnerableZone.bounds.max.y;
		floorHealEffect.transform.position = position;
		floorHealEffect.transform.SetParent(Tfm.transform);
		floorHealEffect.transform.localScale = Vector3.one;

		floorHealEffect.GetComponent<IVFX>().PlayParticles();
		OnHeal();
	}

	public void GrabWeapon(IWeapon weapon)
	{
		CurrentWeapon = weapon;
		CurrentWeapon.GrabbedByPlayer(WeaponParent);
	}

	public void LoseWeapon()
	{
		// Only drops the reference; the weapon object is not told.
		CurrentWeapon = null;
	}

	public void FillUltra(float toAdd)
	{
		// Adds without clamping. HeroState resets it to 0 on ultra and on death.
		UltraPercent += toAdd;
		HUD.Instance.UpdateUltra();
	}

	public void PerformUltra() =>
		OnUltra();

	public void Dodge()
	{
		OnDodge();
	}

	public override bool CanChangeAnimation()
	{
		return base.CanChangeAnimation() && HeroState.MyState != global::HeroState.State.Dying;
	}

	/// <summary>
	/// Resets the hero for a new run. It moves the hero to the level's middle only while gameplay
	/// input is active.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		FacingSide = NaturalFacingSide;
		Tfm.localScale = Vector3.one;
		Invulnerable = false;
		RestoreHP();
		HeroState.Wait();
		UltraPercent = 0;
		if (InputManager.Instance.InActiveGameplay)
		{
			Rbody.position = LevelInformation.Instance.LevelArea.ValidMiddle;
		}
	}

	public override void RestoreHP()
	{
		CurrentHP = Settings.HP;
	}

	public void HookCharacterControlsWithManager()
	{
		// Points each input manager at this hero's assets, so taps, drags, combos and the charged
		// hold follow this hero's rules.
		InputManager.Instance.MovementManager.Settings = Settings.MovementSettings;
		InputManager.Instance.DodgeManager.Settings = Settings.DodgeSettings;
		InputManager.Instance.ComboManager.TapSettings = Settings.ComboTapSettings;
		InputManager.Instance.ComboManager.ComboSettings = Settings.ComboSettings;
		InputManager.Instance.ComboManager.ComboWeaponSettings = Settings.ComboWeaponSettings;
		InputManager.Instance.ChargedAttackManager.Settings = Settings.ChargedAttackSettings;
	}

	public override void SetPositionAtFloor(Vector2 position, int newFacingSide = 1)
	{
		// Drops pending named timers on both components, such as EndDodge, EndAttack or EndUltra,
		// so they cannot fire after the reposition. The cast is needed because IHeroState does not
		// expose CancelInvoke.
		CancelInvoke();
		((MonoBehaviour)HeroState).CancelInvoke();
		HeroState.Wait();
		EndImpulse();
		base.SetPositionAtFloor(position, newFacingSide);
	}

	public UnityGameObject GetGameObject()
	{
		return new UnityGameObject(gameObject);
	}
}
