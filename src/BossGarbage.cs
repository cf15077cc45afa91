/*
 * Garbage object dropped by a boss that unlocks a weapon. When enabled it becomes the static
 * Instance and raises the saved upgrade level of the weapon named by WeaponName to UpgradeLevel. A
 * level is only ever raised, and a missing entry is created, before the story is saved. A player
 * ship touching it while connected recycles it and removes it.
 */
using UnityEngine;

public class BossGarbage : AGarbage
{
    public static BossGarbage Instance { get; private set; }
    public string WeaponFullName { get; private set; }

    public string WeaponName;
    public int UpgradeLevel;

    void OnEnable()
    {
        Instance = this;

        var item = Story.Instance.FindItemNamed(WeaponName);

        // WeaponFullName is exposed to other code; the lookup result is read by the keys fullName
        // and id.
        WeaponFullName = item["fullName"].Str;
        if (Story.Instance.Progression.ContainsKey(item["id"].Str))
        {
            var actualLevel = Story.Instance.Progression[item["id"].Str].Number;
            // A saved level equal to or above UpgradeLevel is left as it is.
            if (actualLevel < UpgradeLevel)
            {
                Story.Instance.Progression[item["id"].Str].Number = UpgradeLevel;
            }
        }
        else
        {
            Story.Instance.Progression.Add(
                item["id"].Str, UpgradeLevel);
        }

        Story.Instance.Save();
    }

    void OnDisable()
    {
        Instance = null;
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only a Player-tagged collider counts, and only while the ship reports it is connected.
        if (other.tag != "Player"
            || !Assets.Props.Player.SpaceShip.Instance.IsConnected)
        {
            return;
        }

        Recycler.Instance.Recycle(this);
        Destroy(gameObject);
    }
}
