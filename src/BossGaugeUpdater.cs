/*
 * Boss health bar reached through one static instance: Awake registers it, InitFull stores the
 * maximum and fills the bar, SetValue shows the fraction left.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss's health gauge.
/// </summary>
public class BossGaugeUpdater : MonoBehaviour
{
	public GameObject Gauge;
	public Image Fill;

	private float _max;

	private static BossGaugeUpdater Instance
	{ get; set; }

	private void Awake()
	{
		Instance = this;
	}

	public static void Show()
	{
		Instance.Gauge.SetActive(true);
	}

	public static void InitFull(float max)
	{
		Instance._max = max;
		SetValue(max);
	}

	public static void SetValue(float value)
	{
		// InitFull must run first. Example: max 200 and value 50 give a fill of 0.25.
		Instance.Fill.fillAmount = value / Instance._max;
	}
}
