// Stand-in for the base classes of the FingerGestures add-on: a gesture with its recognition
// state, and the recognizer that owns it, calls OnStateChanged on each state change and raises
// its event.
using System;

public class Gesture
{
    GestureRecognitionState state = GestureRecognitionState.Ready;
    internal Action<Gesture> stateChanged;
    public object Recognizer;
    public GestureRecognitionState PreviousState { get; private set; }
    public GestureRecognitionState State
    {
        get { return state; }
        set
        {
            PreviousState = state;
            state = value;
            if (stateChanged != null) stateChanged(this);
        }
    }
}

public abstract class GestureRecognizer<T> : UnityEngine.MonoBehaviour where T : Gesture, new()
{
    public event Action<T> OnGesture;
    public readonly T Gesture = new T();

    protected GestureRecognizer()
    {
        Gesture.Recognizer = this;
        Gesture.stateChanged = OnStateChanged;
    }

    protected virtual void Reset(T gesture)
    {
        gesture.State = GestureRecognitionState.Ready;
    }

    protected virtual void OnStateChanged(Gesture sender) { }

    protected void RaiseEvent(T gesture)
    {
        if (OnGesture != null) OnGesture(gesture);
    }
}
