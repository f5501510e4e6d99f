/// <summary>
/// Base class for any DiscreteGestureRecognizer specialization.
/// </summary>
/// <typeparam name="T">DiscreteGesture specialization.</typeparam>
public abstract class DiscreteGestureRecognizer<T> : GestureRecognizer<T> where T : DiscreteGesture, new()
{
    /// <summary>
    /// Handles recognizer's instance StateChangedEvent.
    /// </summary>
    /// <param name="sender">GestureBase instance class.</param>
    protected override void OnStateChanged(Gesture sender)
    {
        base.OnStateChanged(sender);

        var gesture = sender as T;
        // A discrete gesture raises its event only on reaching Ended. Started, InProgress and
        // Failed raise nothing here, so listeners never see a discrete gesture that failed.
        if (gesture.State == GestureRecognitionState.Ended)
        {
            // Raise event with recognized phase = Ended.
            RaiseEvent(gesture);
        }
    }
}
