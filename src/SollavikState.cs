/*
 * Adds Sollavik's skateboard projectile and ultra beam to HeroState. Initialize wraps the
 * serialized origins and audio asset before Start builds SollavikAudio from them. The ultra runs
 * as CreateUltraBeam, then EndUltraBeam after ultraBeamDuration, then EndUltra after
 * endUltraDelay, and CleanUltra despawns the last beam. Launch, charged-attack and beam events
 * feed SollavikAudio.
 */
using System;
using SollaVik.Audio;
using Sakura;
using UnityEngine;
using UnityEngineWrapper;
using static UnityEngine.Mathf;

/// <summary>
/// Sollavik's states add a skateboard projectile and a timed ultra beam. The beam runs for
/// ultraBeamDuration, then EndUltra follows after endUltraDelay.
/// </summary>
public class SollavikState : HeroState, ISollavikState
{
	[Header("Sollavik State")] public ObjectSpawner skateboardPool;
	public Transform skateboardOrigin;
	public float skateboardAngle = 27;
	[Header("Ultra")] public ObjectSpawner ultraBeamSpawner;
	public Transform ultraBeamOrigin;
	public ComboSettingsSO ultraComboSettings;
	public float ultraBeamDuration = 2f;
	public float endUltraDelay = .7f;

	public IObjectPool SkateboardPool { get; set; }
	public IUnityTransform SkateboardOrigin { get; set; }
	public IUnityTransform UltraBeamOrigin { get; private set; }
	public ISollavikAudioSO SollavikAudioSO { get; set; }
	public SollaVik.Audio.SollavikAudioSO sollavikAudioSo;
	public ISollavikAudio SollavikAudio { get; set; }

	public void Start()
	{
		// Runs on Start, after Initialize has set SollavikAudioSO from the serialized field.
		SollavikAudio = new SollavikAudio(this, ServiceLocator.AudioPlayer, SollavikAudioSO);
	}

	public event Action OnLaunchedSkatedboard = () => { };

	public event Action OnAttackedCharged = () => { };

	public override void Initialize(IHero character)
	{
		SkateboardPool = skateboardPool;
		base.Initialize(character);
		SkateboardOrigin = new UnityTransform(skateboardOrigin);
		UltraBeamOrigin = new UnityTransform(ultraBeamOrigin);
		SollavikAudioSO = sollavikAudioSo;
	}

	public void LaunchSkateboardProjectile()
	{
		var projSpawned = AttackLaunchProjectile(SkateboardPool, SkateboardOrigin.position, Hero.FloorY);
		// The tilt follows facing: 27 degrees facing right, and -27 facing left.
		projSpawned.Tfm.rotation = Quaternion.Euler(0, 0, skateboardAngle * Hero.FacingSide);
		OnLaunchedSkatedboard();
	}

	public event Action OnCreateUltraBeam = () => { };

	AttackTrigger _ultraBeamAttackTrigger;
	APooledObject _spawnedUltra;

	public void CreateUltraBeam()
	{
		var ultra = ultraBeamSpawner.Spawn();
		_spawnedUltra = ultra.GetComponent<APooledObject>();
		
		var localScale = ultra.transform.localScale;
		// Flips only on mismatch. A scale x of 1 with FacingSide -1 gives |1 - (-1)| = 2, so x
		// becomes -1; a matching beam keeps its scale.
		if (Abs(Mathf.Sign(localScale.x) -  System.Math.Sign(Hero.FacingSide)) > 0.01f)
		{
			localScale.x *= -1;
		}
		ultra.transform.localScale = localScale;
		
		_ultraBeamAttackTrigger = ultra.GetComponent<AttackTrigger>();
		
		var pos = UltraBeamOrigin.position;
		// Uses the first chain value of ultraComboSettings, which must have at least one entry.
		_ultraBeamAttackTrigger.BasicSetup(pos, Hero, ultraComboSettings.ComboChainValues[0]);
		_ultraBeamAttackTrigger.SetAnimTrigger("Start");
		_ultraBeamAttackTrigger.Follow.FollowTarget(UltraBeamOrigin);
		// A second beam restarts the timer instead of stacking two.
		CancelInvoke("EndUltraBeam");
		Invoke("EndUltraBeam", ultraBeamDuration);
		OnCreateUltraBeam();
	}

	public void EndUltraBeam()
	{
		Hero.SetAnimTrigger("UltraEnd");
		_ultraBeamAttackTrigger.DisableDamage();
		_ultraBeamAttackTrigger.SetAnimTrigger("End");
		// With defaults, EndUltra runs 2 + 0.7 = 2.7 s after CreateUltraBeam.
		Invoke("EndUltra", endUltraDelay);
	}

	public override void CleanUltra()
	{
		base.CleanUltra();
		// Uses the last spawned beam; none yet when the ultra is quit before CreateUltraBeam.
		if (_spawnedUltra != null) _spawnedUltra.Despawn();
	}

	public override void AttackCharged()
	{
		base.AttackCharged();
		// Raised after the base, so the state is already AttackingCharged when the sound plays.
		OnAttackedCharged();
	}
}
