// Stand-in for the FingerGestures library's event and gesture data (plain stand-in, recognizes
// nothing): the host builds these and hands them to the project's GesturesManager.
using UnityEngine;

/// <summary>
/// Each event and gesture type here is only a set of auto-properties with public setters and no
/// logic, so its values are whatever the caller assigns, and FingerGestures itself holds only the
/// swipe-direction enum and the Finger index.
/// </summary>
public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection { None, Right, Left, Up, Down, UpperLeftDiagonal, UpperRightDiagonal, LowerRightDiagonal, LowerLeftDiagonal }

    public class Finger
    {
        public int Index { get; set; }
    }
}

public class FingerEvent
{
    public virtual FingerGestures.Finger Finger { get; set; }
    public virtual Vector2 Position { get; set; }
    public GameObject Selection { get; set; }
}

public enum FingerMotionPhase { None, Started, Updated, Ended }

public class FingerMotionEvent : FingerEvent
{
    public FingerMotionPhase Phase { get; set; }
}

public class Gesture
{
    public Vector2 Position { get; set; }
    public Vector2 StartPosition { get; set; }
    public GameObject Selection { get; set; }
    public GameObject StartSelection { get; set; }
}

public class DiscreteGesture : Gesture { }

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase { get; set; }
}

public class SwipeGesture : DiscreteGesture
{
    public FingerGestures.SwipeDirection Direction { get; set; }
    public Vector2 Move { get; set; }
}

public class TapGesture : DiscreteGesture { }

public class DragGesture : ContinuousGesture { }
