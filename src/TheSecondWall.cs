using UnityEngine;

/// <summary>
/// A second wall in front of the base, attacked first by the bosses.
/// </summary>
public class TheSecondWall : MonoBehaviour
{
	public static TheSecondWall Instance
	{ get; private set; }

	private void Awake()
	{
		Instance = this;
	}
}
