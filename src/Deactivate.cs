/*
 * Hides its own game object as soon as the component starts.
 */
using UnityEngine;

public class Deactivate : MonoBehaviour
{
	void Start ()
	{
		gameObject.SetActive ( false );
	}
}
