/*
 * Publishes the main-menu camera as a static Instance, wrapping its GameObject and BlurOptimized
 * effect in Awake. Start shows the main menu in the Preload scene, deactivates the camera in any
 * other scene, then sets Started.
 */
using Sakura;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngineWrapper;
using UnityStandardAssets.ImageEffects;

public class CamMainMenu : MonoBehaviour, ICamMainMenu
{
	public IUnityGameObject GO {
		get;
		private set;
	}
	public BlurOptimized Blur {
		get;
		private set;
	}
	public bool Started {
		get;
		private set;
	}
	public static ICamMainMenu Instance {
		get;
		private set;
	}
	private void Awake()
	{
		CamMainMenu.Instance = this;

		this.GO = new UnityGameObject(gameObject);
		this.Blur = this.GetComponent<BlurOptimized>();
	}

	private void Start()
	{
		if (SceneManager.GetActiveScene().name == "Preload")
		{
			MenuMainMenu.Instance.Show();
		}
		else
		{
			GO.SetActive(false);
		}
		Started = true;
	}
	public void ToggleBlur(bool on)
	{
		Blur.enabled = on;
	}
}
