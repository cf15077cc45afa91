using System.Linq;
using Boomlagoon.JSON;
using Assets.Props.Player;
using UnityEngine;

public class WaitForBossGarbageRecycled : MonoBehaviour {

    public string FormatIfUnlockedWeapon;
    public string FormatIfUpgradedWeapon;
    public bool NeedBigGun;
    private string _weaponName;
    private int _upgradeLevel;
    private bool _done;

	// Use this for initialization
	void Awake ()
	{
	    _done = false;
	    Story.OnStoryLoaded += StoryLoaded;
	}

    private void StoryLoaded( JSONObject json )
    {
        if (!( InGameStory.Instance.IsBossLevel( LevelSelector.SelectedLevel ) ))
            enabled = false;
        else {
            YAMGEnemiesSpawn.Instance.EnemyWaitingToSpawn();
        }
    }
	
	void OnDestroy () 
    {
        Story.OnStoryLoaded -= StoryLoaded;
	}

	// Update is called once per frame
	void Update () 
    {
	    if (_done)
	        return;
	    if (BossGarbage.Instance != null && _weaponName == null) 
	    {
	        _weaponName = BossGarbage.Instance.WeaponFullName;
            _upgradeLevel = BossGarbage.Instance.UpgradeLevel;
            // check if item needed. If needed, we need to spawn the boss when it's bought.
            var itemNeeded = Story.Instance.BigGuns.Any(x => x.Obj["text"].Str == BossGarbage.Instance.WeaponName);
            if (itemNeeded)
            {
                // if it's already bought, it's too late to do anything : proceed normally
                if (!NeedBigGun)
                {
                    YAMGEnemiesSpawn.Instance.EnemySpawned();
                    enabled = false;
                    MainBase.Instance.RegenOverTime = 0;
                    return;
                }
            } else
            {
                // if it's still needed, bad luck, let the player continue as normal.
                if (NeedBigGun)
                {
                    YAMGEnemiesSpawn.Instance.EnemySpawned();
                    enabled = false;
                    MainBase.Instance.RegenOverTime = 0;
                    return;
                }
            }
            SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
        }
	    if (_weaponName == null)
	        return;
	    if (BossGarbage.Instance != null)
	        return;
	    GetComponent<TutorialStep>().NextStep.TextToSay = string.Format( (_upgradeLevel > 0) ? FormatIfUpgradedWeapon : FormatIfUnlockedWeapon, _weaponName );
	    SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
        _done = true;
	}
}
