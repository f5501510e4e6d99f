/// <summary>
/// Gesture recognition state. While each Gesture has its own implicitly defined states,
/// there are four common states they all have in common: Ready, Started, Ended, and Failed.
/// </summary>

public enum GestureRecognitionState
{
    /// <summary>
    /// Ready is 0, the value of an unset field, and Started through Ended run from 1 to 4.
    /// </summary>
    Ready = 0,
    Started,
    InProgress,
    Failed,
    Ended,
    /// <summary>
    /// An alias that shares value 4 with Ended, so a switch cannot have a case for both and
    /// ToString may print either name.
    /// </summary>
    Recognized = Ended,
}

/// <summary>
/// Phases of a continuous gesture. Used by Input Events of non-discrete (continuous) Gestures.
/// </summary>

public enum ContinuousGesturePhase
{
    /// <summary>
    /// Indicates an empty state, meaning no gesture in progress.
    /// </summary>
    None,
    /// <summary>
    /// The first event of a sequence of events of a gesture. Continuous gestures send up to
    /// three of them: Started, Updated and Ended.
    /// </summary>
    Started,
    /// <summary>
    /// Indicates a new frame update when the gesture internal state hasn't changed since the last frame.
    /// </summary>
    Updated,
    /// <summary>
    /// Indicates the gesture has completed recognition.
    /// </summary>
    Ended,
}

/// <summary>
/// An enum describing the base reset logic of a Gesture
/// </summary>

public enum GestureResetMode
{
    /// <summary>
    /// Default, NextFrame and EndOfTouchSequence are 0, 1 and 2, and unset fields hold Default.
    /// </summary>
    Default, NextFrame, EndOfTouchSequence
}
