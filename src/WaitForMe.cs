/*
 * Fires IAmReady on the first Ready call only; later calls are ignored, and a first call with no
 * subscribers still uses it up.
 */
using UnityEngine;

public class WaitForMe : MonoBehaviour
{
    public delegate void IAmReadyEvent();

    bool _once;

    public event IAmReadyEvent IAmReady;

    public void Ready()
    {
        if (_once)
            return;

        _once = true;

        if (IAmReady != null)
            IAmReady();
    }
}
