/// <summary>
/// Raises the gesture event when a continuous gesture starts or ends, and when it fails after
/// leaving some state other than Ready; a failure straight from Ready raises nothing.
/// </summary>
public abstract class ContinuousGestureRecognizer<T> : GestureRecognizerTS<T> where T : ContinuousGesture, new ()
{
	protected override void Reset( T gesture )
	{
		base.Reset( gesture );
	}

	protected override void OnStateChanged( Gesture sender )
	{
		base.OnStateChanged( sender );

		var gesture = (T)sender;
		
		switch( gesture.State )
		{
		case GestureRecognitionState.Started:
			RaiseEvent( gesture );
			break;

		case GestureRecognitionState.Ended:
			RaiseEvent( gesture );
			break;

		case GestureRecognitionState.Failed:
			if( gesture.PreviousState != GestureRecognitionState.Ready )
			{
				RaiseEvent( gesture );
			}
			break;
		}
	}
}
