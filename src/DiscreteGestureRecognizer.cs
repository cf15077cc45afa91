/// <summary>
/// Raises the gesture event only when a state change leaves the gesture Ended; Started and Failed
/// raise nothing.
/// </summary>
public abstract class DiscreteGestureRecognizer<T> : GestureRecognizerTS<T> where T : DiscreteGesture, new ()
{
	protected override void OnStateChanged( Gesture sender )
	{
		base.OnStateChanged( sender );

		var gesture = (T)sender;
		
		if( gesture.State == GestureRecognitionState.Ended )
		{
			RaiseEvent( gesture );
		}
	}
}
