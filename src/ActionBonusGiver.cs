/*
 * Shows a bonus popup and scatters scrap pickups worth the bonus reward, reusing pickups from a
 * pool that fills in the background. Bonuses reach GiveBonus through the static Instance set in
 * Awake. GiveBonus spawns a scaled, tilted text under TextParent, then splits Reward into pickups
 * taken from the pool or created on the spot. FixedUpdate tops the pool up to ScrapsPoolSize at
 * InstancesPerSecond, and keeps pooled objects inactive and parented here until they are popped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ActionBonusGiver : MonoBehaviour
{
    public static ActionBonusGiver Instance
    { get; private set; }

    public GameObject BonusTextPrefab;
    public GameObject BonusPrefab;

    public Transform TextParent;

    public int ScrapsPoolSize;

    public float InstancesPerSecond;

    private Stack _scrapsPool;

    private Vector3 _screenCenter;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        _scrapsPool = new Stack(ScrapsPoolSize);
        _screenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, 1f);
    }

    // Appelé par un bonus.
    public void GiveBonus(Bonus bonus, string bonusText, bool centerOnScreen)
    {
        AudioController.Play("EGP_Total Frag Bonus 05_mono");

        GameObject textinst = Instantiate(BonusTextPrefab);

        // Text scale grows with the reward: Reward 5 gives 1, Reward 30 gives 2 and Reward 0 gives
        // 0.8.
        float height = ((bonus.Reward - 5f) / 25f) + 1;
        textinst.transform.localScale = new Vector3(height, height, height);
        textinst.GetComponent<Text>().text = bonusText;

        textinst.transform.position = centerOnScreen ? _screenCenter : Camera.main.WorldToScreenPoint(bonus.transform.position);
        textinst.transform.SetParent(TextParent);
        textinst.transform.rotation = ExplodingPiecesEnemy.GetRandomRotation(-30, 30);

        int rewardLeft = bonus.Reward;

        while (rewardLeft > 0)
        {
            int thisReward = 1;

            // Chunk size depends on what is left. Reward 12 pays 3, then 2, 2 and five pickups of
            // 1, which makes eight pickups. A Reward of zero or less spawns none.
            if (rewardLeft > 20)
                thisReward = 5;
            else if (rewardLeft > 10)
                thisReward = 3;
            else if (rewardLeft > 5)
                thisReward = 2;

            // on recupere un clone
            GameObject instance;
            if (_scrapsPool.Count > 0)
                instance = (GameObject)_scrapsPool.Pop();
            else
                instance = InstantiateOne();
            instance.SetActive(true);

            float angle = Random.value * 360;
            // Sin and Cos of the same angle give a push of magnitude 400 in a random direction.
            float x = Mathf.Sin(angle) * 400;
            float y = Mathf.Cos(angle) * 400;

            instance.GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y), ForceMode2D.Force);

            instance.transform.parent = null; //on le débarasse de sa parenté
            instance.transform.position = centerOnScreen ? Camera.main.ScreenToWorldPoint(_screenCenter) : bonus.transform.position;

            AmmoGarbage garbage = instance.GetComponent<AmmoGarbage>();
            garbage.NbAmmo = thisReward;
            garbage.NbMetalFragment = thisReward;
            rewardLeft -= thisReward;
        }
    }

    // on rajoute 1 instanciation
    private void FixedUpdate()
    {
        // Refilling stops at ScrapsPoolSize. Each pop in GiveBonus lowers the count and restarts
        // it.
        if (_scrapsPool.Count == ScrapsPoolSize)
            return;

        if (_instanciationTimer > 0)
        {
            _instanciationTimer -= Time.fixedDeltaTime;
        }
        else
        {
            GameObject instance = InstantiateOne();
            instance.SetActive(false);
            instance.transform.parent = this.transform;

            _scrapsPool.Push(instance);
            // With InstancesPerSecond 4, the next object is added after 0.25 s of fixed steps.
            _instanciationTimer = 1f / InstancesPerSecond;
        }
    }

    private float _instanciationTimer;

    private GameObject InstantiateOne()
    {
        GameObject go = Instantiate(BonusPrefab);
        go.transform.parent = this.transform;
        go.SetActive(false);
        return go;
    }
}
