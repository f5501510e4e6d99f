/// <summary>
/// Base class for any ContinuousGestureRecognizer specialization.
/// </summary>
/// <typeparam name="T">ContinuousGesture specialization.</typeparam>
public abstract class ContinuousGestureRecognizer<T> : GestureRecognizer<T> where T : ContinuousGesture, new()
{
    /// <summary>
    /// Resets recognizer to its initial state.
    /// </summary>
    protected override void Reset(T gesture)
    {
        base.Reset(gesture);
    }

    /// <summary>
    /// Handles recognizer's instance StateChangedEvent.
    /// </summary>
    /// <param name="sender">GestureBase instance class.</param>
    protected override void OnStateChanged(Gesture sender)
    {
        base.OnStateChanged(sender);

        // sender is expected to be this recognizer's gesture type T; any other type gives null
        // here.
        var gesture = sender as T;
        // Only Started, Ended and Failed raise events in this method; InProgress raises none here.
        switch (gesture.State)
        {
                case GestureRecognitionState.Started:
                // Raise event with recognized phase = Started.
                RaiseEvent(gesture);
                break;
            
            case GestureRecognitionState.Ended:
                // Raise event with recognized phase = Ended.
                RaiseEvent(gesture);
                break;
            
            case GestureRecognitionState.Failed:
                // If this continuous gesture has started already
                // and recognition failed, raise Ended gesture event.
                if (gesture.PreviousState != GestureRecognitionState.Ready)
                {
                    RaiseEvent(gesture);
                }
                break;
        }
    }
}
