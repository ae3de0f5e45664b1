using UnityEngine;
using Sakura;

/// <summary>
/// Rocks a RectTransform on Z between two angles, flipping direction on a timer.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class RectTransformRotateOnZ : CustomMonoBehaviour
{
	//Transform's initial and final rotation on Z
	public RangedFloat rotationValues;

	//How fast the element should change values.
	public float time;

	private RectTransform _thisRectTransform;
	private bool _movingTowardsMax;
	private float _timer;

	#region update transforms

	private void RotateOnZUpdate()
	{
		// Simple Slerp between the two values.
		_thisRectTransform.rotation = Quaternion.Slerp(_thisRectTransform.rotation, Quaternion.Euler(new Vector3(_thisRectTransform.eulerAngles.x, _thisRectTransform.eulerAngles.y, _movingTowardsMax ? rotationValues.max : rotationValues.min)), Time.deltaTime*time);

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
			_timer = time;
		}
	}

	#endregion

	#region MonoBehaviour methods

	void Awake()
	{
		this._timer = time;
		this._thisRectTransform = this.gameObject.GetComponent<RectTransform>();
	}

	void Update()
	{
		this.RotateOnZUpdate();
	}
    #endregion
}
