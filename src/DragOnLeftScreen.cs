using System.Collections.Generic;
using Lean.Touch;
using Sakura;
using UnityEngine;

/// <summary>
/// Drag trail restricted to the left half of the screen; each frame it turns the finger path into a
/// direction in degrees, a distance and a screen delta, and can place two helper sprites.
/// </summary>
public class DragOnLeftScreen : LeanDragTrail, IDragOnLeftScreen
{
    [Header("Settings")]
    public DragSettingsSO settings;

    [ReadOnly]
    [Header("Results")]
    public bool useDirection;

    [ReadOnly]
    public float directionToMoveTo;

    [ReadOnly]
    public float directionMagnitude;

    [ReadOnly]
    public Vector3 deltaPosition;

    private SpriteRenderer _originSprite;
    private SpriteRenderer _directionSprite;

    private bool _helperIsVisible;

    /// <summary>
    /// Cap for the aid helper in pixels: on a 1080 px tall screen this is 1080 / 4.5 = 240.
    /// </summary>
    public float MaximumAidHelperMagnitude => Screen.height / 4.5f;

    /// <summary>
    /// Treats the drag as stopped only while the magnitude is effectively zero, which is what Clean
    /// sets.
    /// </summary>
    public bool Stopped => directionMagnitude < Mathf.Epsilon;

    public bool Moving => !Stopped;

    public DragSettingsSO Settings
    {
        get => settings;
        set => settings = value;
    }

    public bool UseDirection => useDirection;

    public float DirectionToMoveTo => directionToMoveTo;

    public float DirectionMagnitude => directionMagnitude;

    public Vector3 DeltaPosition => deltaPosition;

    public bool Enabled
    {
        get => enabled;
        set => enabled = value;
    }

    /// <summary>
    /// Returns the start position and the last left-side snapshot; success needs at least two
    /// snapshots on the left side, because the first one found is skipped.
    /// </summary>
    public Vector3[] GetLeftScreenLineSnapshots(
        Vector3 startPosition,
        List<LeanSnapshot> snapshots,
        out bool operationSucessful)
    {
        //If the finger that just come up started in the right side of
        //the screen, we won't have any worthy data at all, we return.
        if (TouchInformation.IsWithinDesignatedSide(startPosition,
            TouchInformation.InitialScreenArea.Right))
        {
            // The array is still allocated so callers can index both slots even on failure.
            operationSucessful = false;
            return new Vector3[2];
        }

        Vector3[] snapShotList = new Vector3[2];

        //We hold whether we have already had an interesting point
        var hadInterestingPoint = false;
        //See if we found the first Interesting Point (HasFoundFIP)
        var FIPFound = false;
        snapShotList[0] = startPosition;

        foreach (LeanSnapshot snapshot in snapshots)
        {
            var value = snapshot.ScreenPosition;

            if (!TouchInformation.IsWithinDesignatedSide(value,
                TouchInformation.InitialScreenArea.Left)) continue;

            // The first left-side snapshot only arms the flag; each later one overwrites slot 1,
            // so slot 1 ends as the newest left-side point.
            if (!hadInterestingPoint)
            {
                hadInterestingPoint = true;
            }
            else
            {
                snapShotList[1] = value;
                FIPFound = true;
            }
        }

        operationSucessful = FIPFound;
        return snapShotList;
    }

    protected Vector3[] GetLeftScreenLineSnapshots(LeanFinger fingerInput,
        out bool operationSucessful)
    {
        return GetLeftScreenLineSnapshots(fingerInput.StartScreenPosition, fingerInput.Snapshots, out operationSucessful);
    }

    protected override void WritePositions(LineRenderer line, LeanFinger finger)
    {
        // Nothing is drawn or recomputed on failure, so the previous direction values stay until
        // Clean runs.
        Vector3[] snapShotList = GetLeftScreenLineSnapshots(finger, out bool worthySnapshots);

        //if the finger didn't end up in the left side of the screen,
        //or didn't exist at all, we get out
        if (!worthySnapshots)
        {
            return;
        }

        //Here's the start position of our snapshot lines,
        //they can both, either be the finger tap position, or,
        //if setted up through the settings object, the center of the left
        //side of the screen
        Vector3 startPosition =
            settings.useCenterOfLeftSideAsOrigin
                ? new Vector3(Screen.width / 4f, Screen.height / 2f)
                : snapShotList[0];

        // The trail is always a single straight segment from origin to the latest point, not the
        // full finger path.
        line.numPositions = 2;
        line.SetPosition(0, startPosition);
        line.SetPosition(1, snapShotList[1]);

        // Angle comes from Atan2(dx, dy), so 0 degrees points up and 90 degrees points right.
        directionToMoveTo = TouchInformation.GetDegreesBetweenPoints(startPosition, snapShotList[1]);
        directionMagnitude = Vector3.Distance(startPosition, snapShotList[1]);

        //calculate the new Position in x and y
        deltaPosition = snapShotList[1] - startPosition;

        if (!settings.useHelperSprites)
        {
            return;
        }

        // Sprites are assigned only once per drag; Clean clears them and resets the flag so they
        // reappear on the next drag.
        if (!_helperIsVisible)
        {
            _originSprite.sprite = settings.originSprite;
            _directionSprite.sprite = settings.movementSprite;
            _helperIsVisible = true;
        }

        //Draw the movement arrows to tell the player where the touch movement is going to
        Vector2 initialWorldPosition =
            Camera.main.ScreenToWorldPoint(new Vector2(startPosition.x, startPosition.y));
        var startPos = new Vector2(initialWorldPosition.x, initialWorldPosition.y);

        //We get the points in the world where the snapshot list point (the 'touched' side) is located,
        //this is because if we just place the directionmoveA to the point the the snasphot tells us,
        //we might end up drawing the arrow in its designated side (the left, in this case)
        var worldPoints =
            Camera.main.ScreenToWorldPoint(new Vector2(snapShotList[1].x, snapShotList[1].y));
        var finalPos = new Vector2(worldPoints.x, worldPoints.y);

        var direction = finalPos - startPos;

        // The helper limit is compared in world units, unlike MaximumAidHelperMagnitude, which is
        // in pixels.
        if (direction.magnitude > settings.movementHelperMaxMagnitude)
        {
            //The direction will stick to the maximum delta magnitude
            //allowed figure when the distance is too large.
            _directionSprite.transform
                    .position = direction.normalized * settings.movementHelperMaxMagnitude + startPos;
        }
        else
        {
            //Otherwise, we let the Movement arrows take the given notation, whatever it may be.
            _directionSprite.transform
                .position = finalPos;
        }
    }

    /// <summary>
    /// Fingers whose current position is on the right half clear all movement state, so sliding a
    /// finger across the middle stops movement.
    /// </summary>
    protected override void OnFingerSet(LeanFinger finger)
    {
        if (TouchInformation.IsWithinDesignatedSide(finger.LastScreenPosition, TouchInformation.InitialScreenArea.Left))
        {
            if (settings.ignoreGuiFingers && finger.StartedOverGui)
            {
                return;
            }

            //Registre the start position (to always keep it at the initial finger touch position)
            var startingTouchPosition = finger.StartScreenPosition;
            var worldPosition =
                Camera.main.ScreenToWorldPoint(new Vector2(startingTouchPosition.x, startingTouchPosition.y));

            _originSprite.transform
                .position = new Vector3(worldPosition.x, worldPosition.y);

            //To have the Direction Arrow slightly ahead of the origin arrow, we set both of them
            //right on the position it's finger started, since they'll move independently of each other right away.
            var directionalWorldPosition = Camera.main.ScreenToWorldPoint(new Vector2(startingTouchPosition.x, startingTouchPosition.y));
            _directionSprite.transform
                .position = new Vector3(directionalWorldPosition.x, directionalWorldPosition.y);

            // The base trail logic only runs after both helper sprites are placed at the finger's
            // start position.
            base.OnFingerSet(finger);
            useDirection = true;
        }
        else
        {
            Clean();
        }
    }

    /// <summary>
    /// Lifting any finger clears the movement state, including a finger that was on the right half.
    /// </summary>
    protected override void OnFingerUp(LeanFinger finger)
    {
        base.OnFingerUp(finger);
        //I like having this boolean set once the finger is up
        Clean();
    }

    public void Clean()
    {
        _helperIsVisible = false;
        directionMagnitude = 0f;
        deltaPosition = Vector3.zero;
        useDirection = false;

        if (_originSprite != null)
        {
            _originSprite.sprite = null;
        }

        if (_directionSprite != null)
        {
            _directionSprite.sprite = null;
        }
    }

    /// <summary>
    /// Lean Touch events are hooked here so that disabling through SetInGameplayActive also stops
    /// all drag handling.
    /// </summary>
    protected override void OnEnable()
    {
        Clean();
        LeanTouch.OnFingerSet += OnFingerSet;
        LeanTouch.OnFingerUp += OnFingerUp;
    }

    protected override void OnDisable()
    {
        Clean();
        LeanTouch.OnFingerSet -= OnFingerSet;
        LeanTouch.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Helper sprites are spawned in Start, so Clean checks them for null when it runs from
    /// OnEnable before Start.
    /// </summary>
    protected virtual void Start()
    {
        _originSprite = ServiceLocator.HUD.MovementBackgroundHelperCursor
            .Spawn().GetComponent<PooledSpriteRenderer>().SpriteRndr.Value();
        _directionSprite = ServiceLocator.HUD.MovementHelperCursor
            .Spawn().GetComponent<PooledSpriteRenderer>().SpriteRndr.Value();
    }
}
