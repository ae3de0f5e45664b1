using UnityEngine;
using Sakura;

/// <summary>
/// Pulses localScale between start and end, switching target on a timer.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class RectTransformScale : CustomMonoBehaviour
{
	//Scale's initial and final values
	public Vector3 start;
	public Vector3 end;

	//How fast the element should change values.
	public float switchTime;

    //how fast to transition from start to end.
    public float speed;
	private RectTransform _thisRectTransform;
	private bool _movingTowardsMax;
	private float _timer;
    #region update transforms

    private void Scale()
	{
		// Simple Lerp between the two values.
		_thisRectTransform.localScale = Vector3.Lerp(_thisRectTransform.localScale, _movingTowardsMax ? end : start, Time.deltaTime*this.speed);

		//check if time's elapsed for new transform
		if (this._timer >= 0f)
		{
			this._timer -= Time.deltaTime;
		}
		else
		{
			//invert direction
			_movingTowardsMax = !_movingTowardsMax;

            //reset timer
			_timer = switchTime;
		}
	}
    #endregion

    #region MonoBehaviour methods
    void Awake()
	{
		this._timer = switchTime;
		this._thisRectTransform = this.gameObject.GetComponent<RectTransform>();
	}

	void Update()
	{
		this.Scale();
	}

    #endregion
}
