// Stand-in for the finger-gesture library: the typed gesture recognizer component.
using UnityEngine;

public abstract class GestureRecognizerTS<T> : MonoBehaviour where T : Gesture, new()
{
	public delegate void GestureEventHandler(T gesture);

	/// <summary>
	/// Raised for the states the recognizer's kind reports (see RaiseEvent callers).
	/// </summary>
	public event GestureEventHandler OnGesture;

	/// <summary>
	/// A new gesture bound to this recognizer, reset to Ready. The touch device (the host) moves
	/// it through its states.
	/// </summary>
	public T CreateGesture()
	{
		var gesture = new T();
		gesture.StateChanged = OnStateChanged;
		Reset(gesture);
		return gesture;
	}

	protected virtual void Reset(T gesture)
	{
		gesture.ResetState();
	}

	protected virtual void OnStateChanged(Gesture sender)
	{
	}

	protected void RaiseEvent(T gesture)
	{
		if (OnGesture != null)
		{
			OnGesture(gesture);
		}
	}
}
