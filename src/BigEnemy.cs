/*
 * Gives large enemies a long death: an explosion effect is spawned and parented to the enemy,
 * scrap pieces drop over the explosion's duration, and the real death only runs after the effect
 * object is gone. The AlreadyDead flag makes death start once and makes later wall hits be
 * ignored. A wall hit spawns a thin, free-standing explosion strip at the enemy's left side.
 */
using UnityEngine;
using System;
using System.Collections;

public class BigEnemy : ExplodingPiecesEnemy
{
    public MultiExplosions BigBoom;
    public MultiExplosions WallBoom;
    protected bool AlreadyDead;

    private int _droppedScrapsCount;

    protected override void _doDie()
    {
        // The guard makes death run once; subclasses such as ABoss read AlreadyDead right after
        // this call.
        if (AlreadyDead) return;
        StartCoroutine(ExplodeAndWait());
        AlreadyDead = true;
    }

    private IEnumerator ExplodeAndWait()
    {
        // Set on the prefab before Instantiate, so the spawned copy has the same collider as its
        // explosion area.
        BigBoom.ExplosionBox = GetComponent<Collider2D>();
        GameObject boom = Instantiate(BigBoom.gameObject, transform.position, Quaternion.identity);
        boom.transform.parent = transform;

        DropScrapsProgressively(BigBoom.ExplosionsDuration);

        // Unity's null comparison turns true once the effect object is destroyed, which ends the
        // wait.
        while (boom != null)
        {
            yield return null;
        }

        BeforeDie();

        // The base death runs only after BeforeDie, once the explosion has finished.
        base._doDie();
    }

    private IEnumerator WallExplodeAndWait()
    {
        Debug.Log("Wall Explode and Wait()");
        if (WallBoom == null) yield break;

        Collider2D enemyExplodeBox = GetComponent<Collider2D>();

       BoxCollider2D wallBox = WallBoom.GetComponent<BoxCollider2D>();
       if (wallBox == null)
           wallBox = WallBoom.gameObject.AddComponent<BoxCollider2D>();
        // The box is centred halfway between the enemy's centre and its left edge; it is 0.01
        // wide, so it forms a vertical line.
        wallBox.offset = new Vector2(
            enemyExplodeBox.bounds.center.x - enemyExplodeBox.bounds.extents.x/2f, 
            enemyExplodeBox.bounds.center.y);
        // Height is the enemy's height, capped at the camera's visible height.
        float explosionYSize = Mathf.Min(2 * enemyExplodeBox.bounds.extents.y, Camera.main.orthographicSize * 2);

        wallBox.size = new Vector2(0.01f, explosionYSize);

        WallBoom.ExplosionBox = wallBox; 

        GameObject wallboom = Instantiate(WallBoom.gameObject, transform.position, Quaternion.identity);
        // Left unparented, so it stays where it was spawned and is not tied to the enemy's
        // movement.
        wallboom.transform.parent = null;

        while (wallboom != null)
        {
            yield return null;
        }
    }

    protected virtual void BeforeDie()
    { }

    public override void WallTouched()
    {
        if (AlreadyDead) return;

        StartCoroutine(WallExplodeAndWait());
    }

    private void DropScrapsProgressively(float duration)
    {
        // Invoke with zero delay runs later, not during this call, so Pieces.Count in the loop
        // below is still the full count.
        Invoke("DoDropOneScrap", 0);
        if (NumberOfPieces == 1)
        {
            return;
        }

        Invoke("DoDropOneScrap", duration);

        // One piece drops at the start and one at the end; the rest drop at random times. Example:
        // 5 pieces over 3 seconds give drops at 0 and 3, plus three at random times between 0 and
        // 3.
        for (int i = 0; i < Pieces.Count - 2; i++)
        {
            Invoke("DoDropOneScrap", (UnityEngine.Random.value) * duration);
        }
    }

    private void DoDropOneScrap()
    {
        // Takes the next stored piece, moves it to the enemy's position, turns it on and removes
        // it from the list.
        Pieces.First.Value.transform.position = transform.position;
        Pieces.First.Value.SetActive(true);
        Pieces.RemoveFirst();

        _droppedScrapsCount++;
    }
}
