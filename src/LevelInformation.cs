/*
 * Scene singleton describing the current level: enemy spawn settings, the movement and item area,
 * music and camera bounds. Start registers it with ServiceLocator, tells LevelManager the level is
 * loaded, builds the enemy info and sets up a camera room. It then grows that room whenever an ad
 * banner appears. Music calls go through ServiceLocator.AudioPlayer, using the SFX set in Awake.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using SollaVik.Audio;
using Sakura;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelInformation : Singleton<LevelInformation>, ILevelInformation
{
	#region attributes
	[SerializeField]
	[Tooltip("Determines the enemies that will be spawned throughout the level.")]
	private EnemySpawnSO _enemySpawnSettings;
	[SerializeField]
	[Tooltip("Determines the area where the characters can move at and where items can be spawned.")]
	private CompoundArea2D _levelArea;
	[SerializeField]
	[Tooltip("The music to play in the level")]
	private AudioClipSO music;
	[Tooltip("Determines a random time that needs to be waited before enemies can be spawned.")]
	[RangedFloat(0f, 3f)]
	public RangedFloat enemySpawnTimeOffset = new RangedFloat(0f, 3f);

	private bool toAdaptBannerHeight = false;
	private float bannerPxHeight = 0;
	[Range(0, 1)]
	[SerializeField]
	[Tooltip("Chance that when killing an enemy graffiti will be spawned.\n\nIt isn't mandatory, as graffiti is regulated so it gradually spawns but it adds randomness.")]
	private float _graffitiSpawnChanceOnKill = .2f;
	#endregion
	#region properties
	public EnemySpawnSO EnemySpawnSettings
	{
		get
		{
			return this._enemySpawnSettings;
		}
	}
	public CompoundArea2D LevelArea
	{
		get
		{
			return _levelArea;
		}
	}
	public float GraffitiSpawnChanceOnKill
	{
		get
		{
			return _graffitiSpawnChanceOnKill;
		}
		set
		{
			_graffitiSpawnChanceOnKill = value;
		}
	}
	public SollaVik.Audio.SFX Music {
		get;
		private set;
	}
	public ProCamera2DRooms Rooms
	{
		get;
		private set;
	}
	public Rect LevelBoundaries
	{
		get;
		private set;
	}
	#endregion
	#region methods
	public Vector2 ClampInsideArea(Vector2 toClamp)
	{
		return this.LevelArea.ClampInsideArea(toClamp);
	}

	private void LoadLevelOnManager()
	{
		Singleton<LevelManager>.Instance.OnLevelLoad();
		CreateSpawnedEnemiesInfo();
	}
	protected virtual void CreateSpawnedEnemiesInfo()
	{
		// Enemies start spawning automatically; the new instance is not kept by this method.
		new SpawnedEnemiesInformation(_enemySpawnSettings, true);
	}

	public void VerifyMusicPlaying()
	{
		bool isPlaying = ServiceLocator.AudioPlayer.IsThisSFXPlaying(this.Music);
		if (!isPlaying){
			ServiceLocator.AudioPlayer.Play(this.Music, true);
		}
	}
	public void PauseMusic()
	{
		ServiceLocator.AudioPlayer.Pause(this.Music);
	}
	public void ResumeMusic()
	{
		ServiceLocator.AudioPlayer.Resume(this.Music);
	}
	public void StopMusic()
	{
		ServiceLocator.AudioPlayer.Stop(this.Music);
	}

	public void ScheduleAdaptToBannerSize(float bannerPixelH)
	{
		this.toAdaptBannerHeight = true;

		bannerPxHeight = bannerPixelH;
	}
	public void AdaptToBannerSize(float bannerPixelH = -1)
	{
		toAdaptBannerHeight = false;


		// A negative height, the default, reads the current banner height from AdsManager instead.
		if (bannerPixelH < 0)
		{
			bannerPixelH = Singleton<AdsManager>.Instance.SmartBannerPxHeight;
		}

		// A 100 px banner on a 1000 px screen covers 0.1. With orthographic size 5 the view is 10
		// units tall, so the room grows by 1 unit in height and moves 0.5 in y.
		float screenPercCoveredByBanner = bannerPixelH / UnityEngine.Screen.height;

		float camSize = ProCamera2D.Instance.GameCamera.orthographicSize * 2;
		float camSizeCoveredByBanner = screenPercCoveredByBanner * camSize;

		// Starts from the boundaries stored in Start, so repeated calls don't add up.
		Rect roomDimensions = this.LevelBoundaries;
		roomDimensions.height += camSizeCoveredByBanner;
		roomDimensions.y += camSizeCoveredByBanner / 2;

		Rooms.Rooms[0].Dimensions = roomDimensions;
		// Goes to room 1 and back, so room 0 is entered again after its dimensions change.
		Rooms.EnterRoom(1);
		Rooms.EnterRoom(0);
	}

	private void Awake()
	{
		// Set in Awake so that Music is ready when Start's level load asks VerifyMusicPlaying to
		// play it.
		this.Music = this.music;
	}
	private void Start()
	{
		ServiceLocator.LevelInformation = this;

		this.LoadLevelOnManager();
		Hero.Instance.HookCharacterControlsWithManager();

		Rooms = ProCamera2D.Instance.GetComponent<ProCamera2DRooms>();
		Rooms.AddRoom(0, 0, 0, 0, 0, EaseType.EaseInOut, false, true, 1f, string.Empty);
		LevelBoundaries = Rooms.Rooms[0].Dimensions;

		// The callback only records the height; Update applies it on the next frame.
		Singleton<AdsManager>.Instance.RegisterOnBannerLoadedCallback(this.ScheduleAdaptToBannerSize);
		this.AdaptToBannerSize();
	}

	private void Update()
	{
		if (this.toAdaptBannerHeight)
		{
			this.AdaptToBannerSize(this.bannerPxHeight);
		}
	}
	#endregion
}
