using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps an Image between two sprites; needs an Image on the same object.
/// </summary>
public class AlternateSprite : MonoBehaviour
{
	//the initial sprite.
	public Sprite initialSprite;

	//the alternate sprite.
	public Sprite otherSprite;

	//the image this component uses.
	private Image _thisImage;

    #region Initialize
    private void Awake()
	{
		//get the image component
		this._thisImage = this.gameObject.GetComponent<Image>();

		//show the initial sprite by default
		this._thisImage.sprite = this.initialSprite;
	}

	/// <summary>
	/// Changes the sprite based on a condition given by another component.
	/// Both sprites have to be set in the scene - this swaps between two sprites
	/// </summary>
	/// <param name="showInitialSprite">if set to <c>true</c> [show initial sprite], else, shows the alternative sprite.</param>
	public void ChangeSprite(bool showInitialSprite)
	{
		// True shows the initial sprite, false the alternate one.
		if (showInitialSprite)
		{
			this._thisImage.sprite = this.initialSprite;
		}
		else
		{
			this._thisImage.sprite = otherSprite;
		}
	}
    #endregion
}
