/*
 * Adds nothing to Gesture; serves as the type constraint for DiscreteGestureRecognizer.
 */
using UnityEngine;

public class DiscreteGesture : Gesture
{
}
