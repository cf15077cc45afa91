/*
 * Sends the object left so that, at factor 1, it crosses one screen width in
 * Enemy.MoskitoTravelTime.
 */
using UnityEngine;

public class CriticalExplosion : MonoBehaviour
{
    public float ScreenTravelTimeFactor;

    void Start()
    {
        // Orthographic view width in world units, e.g. size 5 and aspect 1.6 give 16.
        var screenWidth = Camera.main.orthographicSize * Camera.main.aspect * 2;

        GetComponent<Rigidbody2D>().velocity = new Vector2(ScreenTravelTimeFactor * -1 * screenWidth / Enemy.MoskitoTravelTime, 0);
    }
}
