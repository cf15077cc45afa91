/*
 * An enemy that releases its baby spiders on death, unless a critical hit finished it. The babies
 * are deactivated at Start. A DestroyTrigger child reports lasers hitting the weak spot, and
 * CriticalHit then swaps in the CriticalExplosion prefab and kills the mama in one hit.
 */
using UnityEngine;

public class SpiderMama : ExplodingPiecesEnemy
{
    public GameObject[] Babies;

    public float BabiesMaxRadius;
    public Transform BabiesCenter;
    public GameObject CriticalExplosion;

    bool _criticalHit;

    // ReSharper disable once UnusedMember.Local
    public void Start()
    {
        base.Start();

        var trigger = GetComponentInChildren<DestroyTrigger>();
        trigger.OnCriticalHit += CriticalHit;
        
        foreach (var baby in Babies)
        {
            baby.SetActive(false);
        }
        
    }

    protected override void _doDie()
    {
        base._doDie();

        if (!_criticalHit)
            SpawnBabies();
	else
	    Stats.Instance.AddSpiderMamaPerfectKill();
    }

    void CriticalHit()
    {
        PreInstanciatedExplosion = Instantiate(CriticalExplosion);
        ScaleAndRotateExplosion = false;

        _criticalHit = true;
        // One more than the full hit points, truncated: factor 3.5 gives 4, so the hit kills even
        // at full health.
        Touched((int)(TakeHits.MoskitoHitPoints * HitPointsFactor) + 1);
    }

    public void SpawnBabies()
    {
        foreach (var baby in Babies)
        {
            // Moving each baby to the mama's parent keeps it alive when the mama is destroyed.
            baby.transform.parent = transform.parent;
            SpiderBaby spiderBaby = baby.GetComponent<SpiderBaby>();
            spiderBaby.CenterPosition = BabiesCenter.position;
            spiderBaby.Radius = BabiesMaxRadius;
            baby.SetActive(true);

			baby.transform.parent = transform.parent;

		}
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(BabiesCenter.position, BabiesMaxRadius);
    }

    void OnDestroy()
    {
        var trigger = GetComponentInChildren<DestroyTrigger>();
        
        if(trigger!=null)
            trigger.OnCriticalHit -= CriticalHit;
    }
}
