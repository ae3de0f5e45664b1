/*
 * Axis-aligned rectangle set by two corner transforms whose world positions are read on each call,
 * so moving a corner moves the area. The code assumes bottom-left is below and left of top-right;
 * otherwise the dimensions come out negative.
 */
using Sakura;
using UnityEngine;

[System.Serializable]
public class RectangleArea2D : CustomBaseClass
{
	[SerializeField]
	[Tooltip("Bottom left corner that will define the rectangle.")]
	private Transform _bottomLeftLimit;
	[SerializeField]
	[Tooltip("Top right corner that will define the rectangle.")]
	private Transform _topRightLimit;

	public Transform BottomLeftLimit { get { return _bottomLeftLimit; } }
	public Transform TopRightLimit { get { return _topRightLimit; } }

	/// <summary>
	/// Corners (0,0) and (4,3) give 12.
	/// </summary>
	public float Area { get { return (_topRightLimit.position.x - _bottomLeftLimit.position.x) * (_topRightLimit.position.y - _bottomLeftLimit.position.y); } }
	public Vector2 AreaDimensions { get { return new Vector2(_topRightLimit.position.x - _bottomLeftLimit.position.x, _topRightLimit.position.y - _bottomLeftLimit.position.y); } }
	public Vector2 RandomPointWithinArea
	{
		// The float Random.Range includes both ends, so a point may land exactly on an edge.
		get
		{
			return new Vector2
			{
				x = UnityEngine.Random.Range(_bottomLeftLimit.position.x, _topRightLimit.position.x),
				y = UnityEngine.Random.Range(_bottomLeftLimit.position.y, _topRightLimit.position.y)
			};
		}
	}

	/// <summary>
	/// Simple debug method to draw the area between the limits.
	/// </summary>
	/// <param name="toUse">The color to use for drawing.</param>
	public void DrawArea(Color toUse)
	{
		// Safety check just to be sure.
		if (_bottomLeftLimit == null || _topRightLimit == null) return;

		// Specify the points for easier access.
		Vector3 bottomLeft = new Vector3(_bottomLeftLimit.position.x, _bottomLeftLimit.position.y); // Bottom left.
		Vector3 bottomRight = new Vector3(_topRightLimit.position.x, _bottomLeftLimit.position.y); // Bottom right.
		Vector3 topRight = new Vector3(_topRightLimit.position.x, _topRightLimit.position.y); // Top right.
		Vector3 topLeft = new Vector3(_bottomLeftLimit.position.x, _topRightLimit.position.y); // Top left.

		// Set color for gizmos.
		Gizmos.color = toUse;

		// Draw the lines that make the rectangle.
		Gizmos.DrawLine(bottomLeft, bottomRight);
		Gizmos.DrawLine(bottomLeft, topLeft);
		Gizmos.DrawLine(bottomRight, topRight);
		Gizmos.DrawLine(topLeft, topRight);
	}

	/// <summary>
	/// Both bounds are inclusive, and the threshold widens each side: corners (0,0) and (2,2) with
	/// threshold 0.5 accept x from -0.5 to 2.5.
	/// </summary>
	public bool IsInsideArea(Vector2 toCheck, float allowedThreshold = 0f)
	{
		bool isInsideY = toCheck.y >= (_bottomLeftLimit.position.y - allowedThreshold) && toCheck.y <= (_topRightLimit.position.y + allowedThreshold);
		bool isInsideX = toCheck.x >= (_bottomLeftLimit.position.x - allowedThreshold) && toCheck.x <= (_topRightLimit.position.x + allowedThreshold);

		return isInsideX && isInsideY;
	}

	/// <summary>
	/// Shrinks the rectangle by half of toFit on each side, so a toFit-sized box centred on the
	/// result stays inside. For example, corners (0,0) and (10,4) with toFit (2,2) give x in 1..9
	/// and y in 1..3. CompoundArea2D checks FitsInside before calling this.
	/// </summary>
	public Vector2 GetRandomAreaToFit(Vector2 toFit)
	{
		Vector2 bottomLeft = _bottomLeftLimit.position;
		bottomLeft.x += (toFit.x / 2f);
		bottomLeft.y += (toFit.y / 2f);

		Vector2 topRight = _topRightLimit.position;
		topRight.x -= (toFit.x / 2f);
		topRight.y -= (toFit.y / 2f);

		return new Vector2()
		{
			x = UnityEngine.Random.Range(bottomLeft.x, topRight.x),
			y = UnityEngine.Random.Range(bottomLeft.y, topRight.y)
		};
	}
}
