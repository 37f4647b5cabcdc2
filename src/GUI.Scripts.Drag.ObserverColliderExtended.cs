/*
 * Treats a touch as a tap until it has moved a set distance from its start, and only then passes
 * drag callbacks on to the base handlers. The largest squared distance seen since touch-down is
 * kept, so once the threshold is passed the touch stays a drag until the next touch-down.
 */
using UnityEngine;

[AddComponentMenu("Animation2D/ExtendedObserverCollider")]
public class ExtendedObserverColliderPMGUI : ObserverColliderPMGUI
{
    public bool requirePreciseTap = true;
    private bool isMoving;
    /// <summary>
    /// Threshold in world units, compared squared: a move of (3, 4) gives 25, which is not below
    /// 5*5, so it counts as a drag.
    /// </summary>
    private float movementDistanceClose = 5;
    protected float sqrDistance = 0;
    private Vector3 startWorldPosition;

    public override void OnTouchDown(ObserverTouchPMGUI touch)
    {
        sqrDistance = 0;
        isMoving = false;
        base.OnTouchDown(touch);
    }

    public override void OnTouchUp(ObserverTouchPMGUI touch)
    {
        if (IsGestureTap(touch) || !isMoving)
        {
            base.OnTouchUp(touch);
        }
    }

    public override void OnBeginMove(ObserverTouchPMGUI touch)
    {
        if (!IsGestureTap(touch))
        {
            base.OnBeginMove(touch);
        }
    }

    public override void OnMoving(ObserverTouchPMGUI touch)
    {
        if (requirePreciseTap)
        {
            if (!IsGestureTap(touch))
            {
                if (isMoving)
                {
                    base.OnMoving(touch);
                }
                else
                {
                    // On the first move past the threshold, this begins the base drag and then
                    // sends the base a touch cancel. Later moves go to base.OnMoving.
                    isMoving = true;
                    base.OnBeginMove(touch);
                    base.OnTouchCancel(touch);
                }
            }
        }
        else
        {
            base.OnMoving(touch);
        }
    }

    public override void OnEndMove(ObserverTouchPMGUI touch)
    {
        if (!IsGestureTap(touch))
        {
            base.OnEndMove(touch);
        }
    }

    private void MeasureDistance(ObserverTouchPMGUI touch)
    {
        if (requirePreciseTap)
        {
            sqrDistance = Mathf.Max(sqrDistance, (touch.worldPosition - touch.startWorldPosition).sqrMagnitude);
        }
    }

    protected bool IsGestureTap(ObserverTouchPMGUI touch)
    {
        // With precise taps off, every touch counts as a tap, so OnBeginMove and OnEndMove never
        // reach the base.
        if (!requirePreciseTap)
        {
            return true;
        }
        MeasureDistance(touch);
        if (sqrDistance < movementDistanceClose * movementDistanceClose)
        {
            return true;
        }
        return false;
    }
}
