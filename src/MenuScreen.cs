#region USING
using UnityEngine;
using UnityEngine.UI;
using Sakura;
using UnityEngine.EventSystems;
#endregion

/// <summary>
/// Base for every menu. It handles show and hide, Android back routing, click sounds and the offset
/// that leaves room for the banner ad.
/// </summary>
public class MenuScreen : CustomMonoBehaviour, IMenuScreen
{
	#region INSPECTOR
	public Button backButton;
	public RectTransform bannerAdaptingZone;
	#endregion

	#region PUBLIC PROPERTIES
	public UnityEngineWrapper.IUnityRectTransform RectTfm { get; private set; }
	public UnityEngineWrapper.IUnityGameObject GO { get; set; }
	public Canvas Canv { get; private set; }
	public UnityEngineWrapper.IUnityCanvasGroup CanvGroup { get; set; }
	public UnityEngineWrapper.IUnityRectTransform BannerAdaptingZone { get; private set; }	
	public IMenuScreenAudios MenuScreenAudios { get; set; }
	#endregion

	#region DELEGATES
	/// <summary>
	/// Empty default delegates let these events be raised with no subscribers.
	/// </summary>
	public event System.Action OnBackButtonPressed = delegate {};
	public event System.Action OnNoneBackButtonPressed = delegate {};
	#endregion

	#region PRIVATE VARIABLES
	private bool toAdaptBannerHeight = false;
	private float bannerPxHeight;
	#endregion

	protected virtual void Awake ()
	{
		//Get components references//		
		RectTfm = new UnityEngineWrapper.UnityRectTransform (transform as RectTransform);
		GO = new UnityEngineWrapper.UnityGameObject (gameObject);
		Canv = GetComponent<Canvas> ();
		CanvGroup = new UnityEngineWrapper.UnityCanvasGroup (GetComponent<CanvasGroup> ());

		//Start hidden//
		Hide ();
		//Put it back on after it was Hidden cause we used the canvas group//
		CanvGroup.alpha = 1;

		if (bannerAdaptingZone != null)
			BannerAdaptingZone = new UnityEngineWrapper.UnityRectTransform (bannerAdaptingZone);
		
		Singleton<AdsManager>.Instance.RegisterOnBannerLoadedCallback (ScheduleAdaptToBannerHeight);

		//Find all buttons in children and subscribe to them//
		var buttons = GetComponentsInChildren<Button> ();
		foreach (var btn in buttons) 
		{			
			var buttonEvent = btn.onClick;
			bool isNormalFunction = true;
			// Buttons bound to any of these method names don't get the generic click sound. The
			// back and cursor events play their own.
			for (int i = 0; i < buttonEvent.GetPersistentEventCount (); i++) 
			{
				var methodName = buttonEvent.GetPersistentMethodName (i);
				if (methodName == "OnBackPressed" 
					|| methodName == "ShowPreviousLevels"
					|| methodName == "ShowNextLevels"
					|| methodName == "OnUltraButtonPressed"
					|| methodName == "NextStencil"
					|| methodName == "PeviousStencil")
					isNormalFunction = false;
			}
			//Different form back//	
			if (isNormalFunction)				
				buttonEvent.AddListener (OnNormalButtonPressed);
		}
	}

	protected virtual void Start ()
	{
		MenuScreenAudios = new MenuScreenAudios (this, ServiceLocator.AudioPlayer, ServiceLocator.MenuSettings.MenuAudiosSettings);

		AdaptToBannerHeight ();
	}

	#region GENERAL METHODS
	protected virtual void Update ()
	{
		//Adapt once the banner has loaded//
		if (toAdaptBannerHeight)
			AdaptToBannerHeight (bannerPxHeight);
	}

	/// <summary>
	/// Called from the banner-loaded callback. It only records the request, and Update applies it.
	/// </summary>
	public void ScheduleAdaptToBannerHeight (float pixelHeight = -1)
	{
		toAdaptBannerHeight = true;
		bannerPxHeight = pixelHeight;
	}

	/// <summary>
	/// A negative height means the height is read from AdsManager. The pixel height is turned into
	/// canvas units by the canvas height over the screen height. For example, a canvas of 1920 on a
	/// 960 px screen turns a 50 px banner into an offset of 100.
	/// </summary>
	public virtual void AdaptToBannerHeight (float pixelHeight = -1)
	{		
		//Don't do anything if we haven't initialized the banner zone yet//
		if(BannerAdaptingZone == null)
			return;
		//Bacause this might be called by itself as well as call back from the banner delegate//
		if (pixelHeight < 0)
			pixelHeight = Singleton<AdsManager>.Instance.SmartBannerPxHeight;		
		float pixelToUnits = RectTfm.sizeDelta.y/Screen.height;
		float heightOfBanner = pixelHeight * pixelToUnits;
		//Leave room for the banner at the top of the zone//
		BannerAdaptingZone.offsetMax = new Vector2 (BannerAdaptingZone.offsetMax.x, -heightOfBanner);
	}

	public bool IsShown ()
	{
		return GO.activeInHierarchy;
	}

	//Interface methods//
	public virtual void Show ()
	{
		// The canvas group is made interactive again, since menus such as the main menu disable it
		// while an overlay is open.
		GO.SetActive (true);
		CanvGroup.interactable = true;
		CanvGroup.blocksRaycasts = true;
		// Each shown menu takes over the Android back button, so the most recently shown menu
		// wins.
		Singleton<InputManager>.Instance.SetAndroidBackButtonAction(AndroidBackButtonAction);
	}

	public virtual void Hide ()
	{
		GO.SetActive (false);
	}

	//Called when the back button is pressed//
	public virtual void OnBackPressed ()
	{
		OnBackButtonPressed ();
	}

	public void OnNormalButtonPressed ()
	{
		OnNoneBackButtonPressed ();
	}

	/// <summary>
	/// Simulates a submit on backButton. Menus without one must override this.
	/// </summary>
	public virtual void AndroidBackButtonAction ()
	{
		backButton.OnSubmit (null);
	}
	#endregion
}
