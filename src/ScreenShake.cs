/*
 * Shakes the object around the position it had at Start with a random offset in x and y each frame
 * while shake time remains, then snaps back. The static Shake goes through Instance, which is set
 * in Start.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
	public float ShakeFactor;
	public float ShakeDuration;

	public static ScreenShake Instance { get; private set; }

	float _shakeAmount;
	float _shakeTime;

	Vector3 _camPosition;
	
	void Start()
	{
		_shakeTime = 0;
		Instance = this;
		_camPosition = transform.position;
	}

	void Update()
	{
		if (_shakeTime > 0)
		{
			var newPos = Random.insideUnitSphere * _shakeAmount * ShakeFactor;
			newPos.z = 0;
			transform.position = _camPosition + newPos;
			_shakeTime -= Time.deltaTime;
			
		}
		else
		{
			transform.position = _camPosition;
			_shakeAmount = 0;
		}
	}

	public void SetShake(float time, float amount)
	{
		_shakeTime = time;
		// Overlapping shakes keep the larger amount but restart the timer; the amount drops back
		// to 0 only when the time runs out.
		if (_shakeAmount < amount)
		{
			_shakeAmount = amount;
		}
	}

	public static void Shake(float amount)
	{
		Instance.SetShake(Instance.ShakeDuration, amount);
	}
}
