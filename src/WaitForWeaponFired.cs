/*
 * Each frame, checks the chosen weapon's Rounds; once it falls below MaxRounds, waits two seconds
 * and sends StepOutVerified.
 */
using System.Collections;
using Assets.Props.Player;
using UnityEngine;

public class WaitForWeaponFired : MonoBehaviour {

    public enum WaitType { None, BigGun, SpecAb }

    public WaitType WaitFor;

    private void Update ( ) {
        if ( ( WaitFor == WaitType.BigGun ) && ( SpaceShip.Instance.CurrentBigGun.Rounds < SpaceShip.Instance.CurrentBigGun.MaxRounds ) ) {
            NextStep ( );
            // Resetting WaitFor to None stops further checks, so only one coroutine starts.
            WaitFor = WaitType.None;
        }
        if ( ( WaitFor == WaitType.SpecAb ) && ( SpaceShip.Instance.CurrentSpecialAbility.Rounds < SpaceShip.Instance.CurrentSpecialAbility.MaxRounds ) ) {
            NextStep ( );
            WaitFor = WaitType.None;
        }
    }

    private void NextStep ( ) {
        StartCoroutine( DoNextStep( ) );
    }

    private IEnumerator DoNextStep ( ) {
        yield return new WaitForSeconds( 2 ); // enough time for bullets to fire.
        SendMessage( "StepOutVerified", SendMessageOptions.DontRequireReceiver );
    }
}
