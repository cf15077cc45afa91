/*
 * Base for score bonuses: Start runs the subclass Initialize, and OnEnable calls Reset. GiveBonus
 * records the bonus in Stats, shows its text and scraps through ActionBonusGiver, then calls
 * Reset.
 */
using UnityEngine;

public abstract class Bonus : MonoBehaviour
{
    public bool CenterOnScreen;
    /// <summary>
    /// Nombre d'access donnés.
    /// </summary>
    public int Reward;

    public abstract string OnBonusText
    { get; }

    public void Start()
    {
        Initialize();
    }

    protected void GiveBonus()
    {
        Stats.Instance.AddInGameBonus(OnBonusText, Reward);
        ActionBonusGiver.Instance.GiveBonus(this, string.Format("{0} +{1}", OnBonusText, Reward), CenterOnScreen);
        Reset();
    }

    protected abstract void Initialize();

    protected abstract void Reset();

    protected virtual void OnEnable()
    {
        Reset();
    }
}
