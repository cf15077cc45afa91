// Stand-in for the finger-gesture library: the finger events sent by message to the touched object.
using UnityEngine;

public class Finger
{
	public int Index { get; set; }
}

public abstract class FingerEvent
{
	/// <summary>
	/// The object under the finger.
	/// </summary>
	public GameObject Selection { get; set; }
	public Vector2 Position { get; set; }
	public Finger Finger { get; set; }
}

public class FingerDownEvent : FingerEvent
{
}

public class FingerMotionEvent : FingerEvent
{
}

public class FingerUpEvent : FingerEvent
{
}
