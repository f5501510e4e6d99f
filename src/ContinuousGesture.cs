/// <summary>
/// Base class for any continuous gesture, which will be produced by
/// recognizer based on ContinuousGestureRecognizer.
/// </summary>
public abstract class ContinuousGesture : Gesture
{
    /// <summary>
    /// If this gesture is continuous, this property returns
    /// gesture's state in terms of ContinuousGesturePhase enum.
    /// </summary>
    public ContinuousGesturePhase Phase
    {
        get
        {
            // Maps recognizer states to phases. Started stays Started and InProgress reports
            // Updated. Any other state, such as Ready, gives None.
            switch (State)
            {
                case GestureRecognitionState.Started:
                    return ContinuousGesturePhase.Started;
                case GestureRecognitionState.InProgress:
                    return ContinuousGesturePhase.Updated;
                case GestureRecognitionState.Ended:
                // A failed gesture reports Ended too, so listeners see it simply finish.
                case GestureRecognitionState.Failed:
                    return ContinuousGesturePhase.Ended;
                default:
                    return ContinuousGesturePhase.None;
            }
        }
    }
}
