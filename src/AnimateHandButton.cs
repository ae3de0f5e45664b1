/*
 * Moves this object up and down on Y between two heights and swaps a linked sprite at each end.
 * OnEnable snaps it to the min height, so the first Update finds it at min, turns it toward max
 * and shows the initial sprite. On reaching max it turns back and shows the alternate sprite.
 */
using UnityEngine;
using Sakura;
public class AnimateHandButton : CustomMonoBehaviour
{
    public AlternateSprite spriteToAlternate;

    //Transform's initial and final values.
    public RangedFloat movementValues;

    //How fast the element should change values.
    public float time;

    private Transform _thisTransform;
    private bool _movingTowardsMax;
    public float acceptableError = 0.01f;
    #region update transforms

    /// <summary>
    /// The Lerp factor deltaTime*time covers a fixed share of the remaining distance each frame, so
    /// the motion slows near the target; only the acceptableError check ends each leg.
    /// </summary>
    private void MoveOnYUpdate()
    {
        // Simple Lerp between the two values.
        _thisTransform.position = Vector3.Lerp(_thisTransform.position, new Vector3(_thisTransform.position.x, _movingTowardsMax ? movementValues.max : movementValues.min, _thisTransform.position.z), Time.deltaTime * time);

        if (_movingTowardsMax)
        {
            if (System.Math.Abs(_thisTransform.position.y - movementValues.max) < acceptableError)
            {
                _movingTowardsMax = false;
                spriteToAlternate.ChangeSprite(false);
                // Returning here keeps the min check from running in the same frame right after
                // the direction flips.
                return;
            }
        }
        if (!_movingTowardsMax)
        {
            if (System.Math.Abs(_thisTransform.position.y - movementValues.min)  < acceptableError)
            {
                _movingTowardsMax = true;
                spriteToAlternate.ChangeSprite(true);
            }
        }
    }

    #endregion

    #region MonoBehaviour methods

    void Awake()
    {
        this._thisTransform = this.gameObject.GetComponent<Transform>();
    }

    void OnEnable()
    {
        _thisTransform.position = new Vector3(_thisTransform.position.x, movementValues.min, _thisTransform.position.z);
    }
    void Update()
    {
        this.MoveOnYUpdate();
    }

    #endregion
}
