using UnityEngine;
using UnityEngine.UI;
using Sakura;

/// <summary>
/// Slides an arrow from its enabled position by offsetPosition and back, showing the red sprite at
/// the far end.
/// </summary>
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class SprayIconAnimation : CustomMonoBehaviour
{
	//Element offset from the top left corner
	public Vector3 offsetPosition;

	//How fast the element should change values.
	public float speed;

	//both images that will be shown, the black arrow being the initial image, and the red being the 'final'
	public Sprite blackArrow;
	public Sprite redArrow;
    //gets the RectTransform
	private RectTransform _thisRectTransform;
    //gets the Image
	private Image _thisImage;

    //the target position determined by the original position and the offset.
    private Vector3 TargetPosition
    {
        get
        {
            return this.offsetPosition + this._originalPosition;
        }
    }

	//stores the original position
	private Vector3 _originalPosition;

	//direction the object is going
	private bool _movingTowardsTarget;

    //how long to show the red arrow for.
    public float redArrowDuration = 0.1f;

    //margin of error for checking when values are reached
    public float acceptedError = 0.1f;

	#region update transforms

	private void UpdateMovement()
	{
		// Simple Lerp between the two values.
		_thisRectTransform.position = Vector3.Lerp(_thisRectTransform.position, new Vector3(_movingTowardsTarget ? TargetPosition.x : _originalPosition.x, _movingTowardsTarget ? TargetPosition.y : _originalPosition.y, _movingTowardsTarget ? TargetPosition.z : _originalPosition.z), Time.deltaTime * speed);

		if (_movingTowardsTarget)
		{
			// Only x is checked to detect arrival, so the offset needs a non-zero x or this never
			// triggers.
			if (System.Math.Abs(_thisRectTransform.position.x - TargetPosition.x) < acceptedError)
			{
				//change the sprite to the target sprite.
				_thisImage.sprite = redArrow;

				//change direction
				_movingTowardsTarget = false;
				return;
			}
		}

		if (!_movingTowardsTarget)
		{
			if (System.Math.Abs(_thisRectTransform.position.x - _originalPosition.x) < acceptedError)
			{
				//change the sprite back to the initial sprite.
				_thisImage.sprite = blackArrow;

				//change direction
				_movingTowardsTarget = true;
			}
		}
	}
    #endregion

	#region MonoBehaviour methods

	void OnEnable()
	{
		// Get the UI Image's original position.
		this._originalPosition = this._thisRectTransform.position;
	}

	// Put back where it rests, so the next OnEnable does not take a shifted position as original.
	void OnDisable()
	{
		this._thisRectTransform.position = this._originalPosition;
	}

	/// <summary>
	/// Awake runs before OnEnable, so the RectTransform is ready when the position is read.
	/// </summary>
	void Awake()
	{
		this._thisRectTransform = this.gameObject.GetComponent<RectTransform>();
		this._thisImage = this.gameObject.GetComponent<Image>();
	}

	void Update()
	{
		this.UpdateMovement();
	}

    #endregion
}
