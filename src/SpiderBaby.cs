/*
 * A spider baby that, on Start, stops moving and glides outward from CenterPosition, along the
 * line through its own position, to between 60% and 100% of Radius at DeploySpeed. It then gets
 * back the velocity it had before.
 */
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class SpiderBaby : ExplodingPiecesEnemy
{
    Vector2 _savedSpeed;
    public float DeploySpeed;
    public Vector3 CenterPosition { get; set; }
    public float Radius { get; set; }
    
    public void Start()
    {
        base.Start();

        _savedSpeed = GetComponent<Rigidbody2D>().velocity;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        StartCoroutine("Expand");
    }

    IEnumerator Expand()
    {
        Vector3 directionUnit = (transform.position - CenterPosition).normalized;
        float ratio = UnityEngine.Random.Range(0.6f, 1.0f);
        // For example, center (0,0), a baby at (1,0), Radius 2 and ratio 0.8 give (1.6,0). A baby
        // exactly on the center gets a zero direction and stays where it is.
        Vector3 targetPosition = CenterPosition + directionUnit * ratio * Radius;

        while (transform.position != targetPosition)
        {
            Vector3 newPosition = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * DeploySpeed);
            transform.position = newPosition;

            yield return null;
        }

        GetComponent<Rigidbody2D>().velocity = _savedSpeed;
    }
}
