/*
 * An enemy that glides to a new random height between the scene's SpawnLowerBound and
 * SpawnUpperBound objects when it is hit or when its bullet detector calls Move. It moves only
 * vertically, at TeleportSpeed units per second, and CanMove can block the move.
 */
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace

public class GhostShark : ExplodingPiecesEnemy
{
    public bool CanMove { get; set; }
    public float TeleportSpeed;
    Transform LowerBound;
    Transform UpperBound;

    public void Start()
    {
        base.Start();

        CanMove = true;

        LowerBound = GameObject.Find("SpawnLowerBound").transform;
        UpperBound = GameObject.Find("SpawnUpperBound").transform;
    }

    protected override void _doTouched()
    {
        base._doTouched();
        Move();
    }

    public void Move()
    {
        if (!CanMove)
            return;

        // Both calls use the string name, so a move in progress is stopped and replaced by a fresh
        // one.
        StopCoroutine("MoveWhenTouched");
        StartCoroutine("MoveWhenTouched");
    }

    protected IEnumerator MoveWhenTouched()
    {
        if (LowerBound == null || UpperBound == null)
            yield break;

        float minY = LowerBound.position.y;
        float maxY = UpperBound.position.y;
        // With bounds at -4 and 4, minMove is 1.6, so from y 3 the new target is at most 1.4.
        float minMove = 0.2f * (maxY - minY);

        float newY = transform.position.y;

        while (Mathf.Abs(transform.position.y - newY) < minMove)
        {
            newY = Random.Range(minY, maxY);
        }

        // MoveTowards lands exactly on the target once it is within one step, so this exact
        // comparison ends.
        while (transform.position.y != newY)
        {
            var targetPos = new Vector3(transform.position.x, newY, transform.position.z);
            var newPos = Vector3.MoveTowards(transform.position, targetPos, TeleportSpeed * Time.deltaTime);

            transform.position = newPos;

            yield return null;
        }
    }
}
