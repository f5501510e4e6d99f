/// <summary>
/// Base class for any discrete gesture. Discrete gestures occur once,
/// that means we have no gesture updated or ended states.
/// </summary>
public class DiscreteGesture : Gesture { }
