/*
 * On start, shows Base, resets the ship's reload zone, then adds an Animator to Base running
 * BaseAnimator.
 */
using Assets.Props.Player;
using UnityEngine;

public class AnimateBase : MonoBehaviour {
	public RuntimeAnimatorController BaseAnimator;
    public GameObject Base;

	private void Start ()
	{
		Base.SetActive( true );
	    SpaceShip.Instance.ResetReloadZone();
		var anim = Base.AddComponent<Animator>();
		anim.runtimeAnimatorController = BaseAnimator;
	}
}
