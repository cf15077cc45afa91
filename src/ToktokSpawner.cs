using UnityEngine;

public class ToktokSpawner : Spawn
{
    public float MinSpacePct;

    private float _previousValue;

    protected override Vector3 SpawnLocation()
    {
        float rnd;

        //dont spawn 2 toktok too close from each other (MinSpacePct constrains the limit)
        if (MinSpacePct >= Mathf.Max(_previousValue, 1 - _previousValue))
        {
            rnd = _previousValue < 0.5f ? 1f : 0f; // no value is that far: the farthest end
        }
        else
        {
            do
            {
                rnd = UnityEngine.Random.value;
            } while (Mathf.Abs(rnd - _previousValue) < MinSpacePct);
        }

        _previousValue = rnd;

        var diff = UpperBound.transform.position - LowerBound.transform.position;
        return LowerBound.transform.position + diff * rnd;
    }
}
