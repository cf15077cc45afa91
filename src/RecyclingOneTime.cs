/*
 * On start, hides Base and tells the ship there is no reload zone.
 */
using Assets.Props.Player;
using UnityEngine;

public class RecyclingOneTime : MonoBehaviour
{
	public GameObject Base;

    private void Start () 
	{
		Base.SetActive ( false );
		SpaceShip.Instance.NoReloadZone ();
	}
}
