/*
 * On start, tells the recycler singleton to switch to infinite ammo.
 */
using UnityEngine;

public class SetInfiniteAmmo : MonoBehaviour {

    void Start ()
    {
        Recycler.Instance.SetInfiniteAmmo();
    }
}
