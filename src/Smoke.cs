/*
 * Drives one smoke puff: Pop launches it with a jittered velocity and restarts its timer, Update
 * fades and grows it until LifeTime passes, and a coroutine deactivates the object after LifeTime
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class Smoke : MonoBehaviour
{
	/// <summary>
	/// Shared by every puff, so each new puff sorts above earlier ones until the counter wraps.
	/// </summary>
	public static int orderIndex = 0;
	public Vector2 Speed;
	public Vector2 SpeedVariation;
	public float FadeTimeInSeconds;
	public float FastScaleSpeed;
	public float ScaleSpeed;
	public float LifeTime;

	public SpriteRenderer Sprite;

	private float _timeSinceStart;

	void Start ()
	{
		// Parks the timer at LifeTime, so Update runs at most one more frame before going idle
		// until Pop.
		_timeSinceStart = LifeTime;
	}

	public void Pop()
	{
		StartCoroutine("StartLife");
		var speed = Variate(Speed, SpeedVariation);
        GetComponent<Rigidbody2D>().velocity = speed;
		_timeSinceStart = 0;
		transform.localScale = Vector3.zero;
        SetOrder();
    }

	IEnumerator StartLife()
	{
		yield return new WaitForSeconds(LifeTime);
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (_timeSinceStart > LifeTime)
		{
			return;
		}

		_timeSinceStart += Time.deltaTime;

		// Alpha falls from 0.3 to 0 over FadeTimeInSeconds; with 2 seconds, at 1 second it is
		// 0.15.
		float fadepc = .3f - .3f * (_timeSinceStart / FadeTimeInSeconds);

		if (fadepc < 0)
			fadepc = 0;

		var cl = Sprite.color;
		cl.a = fadepc;
		Sprite.color = cl;

		Vector3 scale = transform.localScale;

		// Fast growth ends once x²+y²+z² reaches 1, at a uniform scale near 0.58 rather than 1,
		// and linear growth follows.
		if (scale.sqrMagnitude < 1)
		{
			scale.x = Mathf.Min(1, scale.x + Time.deltaTime * FastScaleSpeed);
			scale.y = Mathf.Min(1, scale.y + Time.deltaTime * FastScaleSpeed);
			scale.z = Mathf.Min(1, scale.z + Time.deltaTime * FastScaleSpeed);
		}
		else
		{
			scale.x += Time.deltaTime * ScaleSpeed;
			scale.y += Time.deltaTime * ScaleSpeed;
			scale.z += Time.deltaTime * ScaleSpeed;
		}

		transform.localScale = scale;
	}

	Vector2 Variate(Vector2 speed, Vector2 variation)
	{
		float random1 = Random.Range(-variation.x, variation.x);
		float random2 = Random.Range(-variation.y, variation.y);
		return new Vector2(speed.x + random1, speed.y + random2);
	}

    void SetOrder()
    {
        this.Sprite.sortingOrder = orderIndex++;
        // Wraps 101 back to 1, so orders run 0 to 100 and then 1 to 100 again.
        while (orderIndex > 100)
        {
            orderIndex -= 100;
        }
    }
}
