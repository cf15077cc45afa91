/*
 * Once any Bullet has existed, sends StepOutVerified to this object every second, starting one
 * second after Start.
 */
using UnityEngine;

public class WaitForCannonFire : MonoBehaviour {
    private bool _good;

	void Start ()
	{
	    InvokeRepeating("DoCheckFire", 1f, 1f);
	}

    void Update()
    {
        if (FindObjectsOfType<Bullet>().Length > 0)
        {
            _good = true;
        }
    }

    void DoCheckFire()
    {
        if (_good)
        {
            SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
        }
    }
}
