/// <summary>
/// Declares finger input enums: hover phases None, Enter and Exit, eight drag directions, and
/// motion phases that follow a Started, Updated, Ended sequence. All values are implicit, so each
/// enum starts at 0 and an unset field holds None or Left. In DragDirection the four straight
/// directions come first, with values 0 to 3, and the diagonals follow with 4 to 7.
/// </summary>
public enum FingerHoverPhase
{
    /// <summary>
    /// Indicates an empty state, meaning no hover is in progress.
    /// </summary>
    None,
    /// <summary>
    /// Indicates the first hover update event.
    /// </summary>
    Enter,
    /// <summary>
    /// Indicates the last hover update event.
    /// </summary>
    Exit,
}

public enum DragDirection
{
    Left,
    Right,
    Up,
    Down,
    LeftUp,
    LeftDown,
    RightUp,
    RightDown,
}

public enum FingerMotionPhase
{
    /// <summary>
    /// Indicates an empty state, meaning no gesture in progress.
    /// </summary>
    None,
    /// <summary>
    /// Indicates the first event of a transform update sequence.
    /// </summary>
    Started,
    /// <summary>
    /// Indicates an update event of a transform update sequence.
    /// </summary>
    Updated,
    /// <summary>
    /// Indicates the last event of a transform update sequence.
    /// </summary>
    Ended,
}
