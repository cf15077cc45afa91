// Stand-in for the finger-gesture library: gestures and their recognition states.

public enum GestureRecognitionState
{
	Ready,
	Started,
	InProgress,
	Failed,
	Ended
}

/// <summary>
/// A gesture made by a recognizer's CreateGesture; each change of State reaches that recognizer's
/// OnStateChanged.
/// </summary>
public class Gesture
{
	private GestureRecognitionState _state = GestureRecognitionState.Ready;

	internal System.Action<Gesture> StateChanged;

	public GestureRecognitionState PreviousState { get; private set; }

	public GestureRecognitionState State
	{
		get { return _state; }
		set
		{
			if (value == _state)
			{
				return;
			}
			PreviousState = _state;
			_state = value;
			if (StateChanged != null)
			{
				StateChanged(this);
			}
		}
	}

	internal void ResetState()
	{
		_state = GestureRecognitionState.Ready;
		PreviousState = GestureRecognitionState.Ready;
	}
}

public class ContinuousGesture : Gesture
{
}
