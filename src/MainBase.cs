using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pilote le flag correspondant à la base.
/// </summary>
public class MainBase : MonoBehaviour
{
    private bool _baseDestroyed;

    /// <summary>
    /// Gain en % par seconde passé dans la base. 0.2 assez fort. 0 = déshabilité.
    /// </summary>
    public float RegenOverTime;

    /// <summary>
    /// flag visuel représentant la connection du vaisseau.
    /// </summary>
    public Toggle PlayerConnectedVisual;

    public delegate void BaseDestroyedEvent();

    /// <summary>
    /// Event destruction de la derniere base.
    /// </summary>
    public event BaseDestroyedEvent OnBaseDestroyed;

    /// <summary>
    /// Texte visible de réparation de la base
    /// </summary>
    public Text MainBaseLabel;

    /// <summary>
    /// Texte des changements de points de vie.
    /// </summary>
    public Text MainBaseChangesLabel;

    private Animator _tween;

    private Animator _changesTween;

    /// <summary>
    /// Représentation visuelle
    /// </summary>
    public WallDamage WallDamage;

    /// <summary>
    /// couleur du texte quand la réparation est bonne
    /// </summary>
    public Color ColorWhenGood;

    /// <summary>
    /// couleur du texte quand la réparation est mauvaise
    /// </summary>
    public Color ColorWhenBad;

    /// <summary>
    /// a partir de quel pourcentage la réparation est jugée bonne ou mauvaise
    /// </summary>
    public float WhenIsItBad;

    public static MainBase Instance
    { get; private set; }


    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        if (MainBaseLabel != null)
            _tween = MainBaseLabel.GetComponent<Animator>();

        if (MainBaseChangesLabel != null)
        {
            _changesTween = MainBaseChangesLabel.GetComponent<Animator>();
            MainBaseChangesLabel.enabled = false;
        }

        BaseHealth = 100;

        if (PlayerConnectedVisual != null)
        {
            SpaceShip.Instance.OnShipConnected += () =>
            {
                PlayerConnectedVisual.isOn = true;
            };

            SpaceShip.Instance.OnShipDisconnected += () =>
            {
                PlayerConnectedVisual.isOn = false;
            };
        }
    }

    // Appelé quand ça touche la base.
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != "enemy")
            return;

        ExplodingPiecesEnemy explodingEnemy = other.gameObject.GetComponent<ExplodingPiecesEnemy>();

        if (explodingEnemy != null)
            explodingEnemy.WallTouched();

        Enemy enemy = other.GetComponent<Enemy>();
        if (enemy != null)
            BaseHit(enemy.DamageDealtOnImpact);
    }

    /// <summary>
    /// Appelé à chaque fois que la base est touchée.
    /// </summary>
    public void BaseHit(float damage)
    {
        AudioController.Play("damage_base");
        if (_tween != null)
            _tween.SetTrigger("tween");

        if (MainBaseChangesLabel != null)
        {
            MainBaseChangesLabel.text = string.Format("-{0}", damage);
            MainBaseChangesLabel.enabled = true;
        }

        if (_changesTween != null)
            _changesTween.SetTrigger("bigTweenDisappear");

        int wallDamage = (int)BaseHealth;
        this.BaseHealth = Mathf.Max(0, BaseHealth - damage);
        Stats.Instance.AddWallDamage(wallDamage - (int)this.BaseHealth);

        this.WallDamage.SetHealth((int)this.BaseHealth);

        //info de fin de jeu dès que FinalBaseHealth tombe à 0
        if (BaseHealth <= 0 && !_baseDestroyed)
        {
            BaseHealth = 0;
            _baseDestroyed = true;
            if (OnBaseDestroyed != null)
                OnBaseDestroyed();
        }
    }

    void Update()
    {
        BaseHealth = Mathf.Clamp(BaseHealth + RegenOverTime * Time.deltaTime, 0, 100);
    }

    private float BaseHealth
    {
        get { return FinalBaseHealth; }
        set
        {
            int oldHealth = (int) FinalBaseHealth;
            FinalBaseHealth = value;
            if ((int) value != oldHealth && this.WallDamage != null)
            {
                this.WallDamage.SetHealth((int) value);
            }

            if (MainBaseLabel != null)
            {
                MainBaseLabel.text = string.Format("{0}%", (int)value);
                MainBaseLabel.color = value > WhenIsItBad ? ColorWhenGood : ColorWhenBad;
            }
        }
    }

    /// <summary>
    /// sauvegarde des points de vie de la base.
    /// </summary>
    public static float FinalBaseHealth
    {
        get
        {
            return PlayerPrefs.GetFloat("FinalBaseHealth", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("FinalBaseHealth", value);
        }
    }
}
