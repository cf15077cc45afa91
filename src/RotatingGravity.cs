using System;
using Assets.Input;
using Assets.Props.Init;
using Assets.Props.Player;
using UnityEngine;

public class RotatingGravity : MonoBehaviour
{
    /// <summary>
    /// vecteur de gravité correspondant à l'orientation du téléphone
    /// </summary>
    public Vector2 VaccumForce
    { get; private set; }

    /// <summary>
    /// a quelle point la position doit avoir bougée pour qu'il y ait déclenchement.
    /// </summary>
    public float Threshold;

    public delegate void GravityVacuumsEvent();

    /// <summary>
    /// event déclenché quand le telephone passe à la position d'aspiration
    /// </summary>
    public event GravityVacuumsEvent OnGravityVacuums;

    public delegate void GravityNormalEvent();

    /// <summary>
    /// event déclenché quand le telephone reprend la position de gravité normale
    /// </summary>
    public event GravityNormalEvent OnGravityNormal;

    /// <summary>
    /// flag Instance
    /// </summary>
    public static RotatingGravity Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// vitesse initial d'aspiration
    /// </summary>
    public float VacuumStrength
    {
        get; set;
    }

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        VaccumForce = Vector2.zero;
    }

    private bool _locked;

    private float _currentVaccumTime;

    private float _timeFactor = 1;
    
    void Update()
    {
        if (_locked)
            return;

        float oldVaccumValue = VaccumForce.x;

        float result = SpaceShip.Instance.IsConnected? -1f : 0f;
        if (GameMode.UseRotationReload)
        {
            result = AutoInput.Input.Acceleration.x;

            // si le téléphone est presque à plat, pas de gravité
            result = (Mathf.Abs(result) < Threshold) ? 0.0f : Mathf.Sign(result);
        }

        if (result > 0)
            result = 0; // on a pas envie d'être propulsé par notre gravité !

        if (!SpaceShip.Instance.IsConnected)
            result = 0;

        // pour le curseur de puissance et la sensation de rotation
        if (result < 0)
        {
            _currentVaccumTime += Time.deltaTime;
            _timeFactor = Mathf.Min(2f, _currentVaccumTime);
            _timeFactor = Mathf.Max(1, _timeFactor);

        }
        else
        {
            _currentVaccumTime = 0;
            _timeFactor = 1;
        }

        VaccumForce = new Vector2(result * VacuumStrength * _timeFactor, 9.81f);

        //event
        if (Math.Sign(VaccumForce.x) == Math.Sign(oldVaccumValue))
            return;

        if (Math.Abs(result) < 0.001f && OnGravityNormal != null)
            OnGravityNormal();

        if (Math.Abs(result) > 0.001f && OnGravityVacuums != null)
            OnGravityVacuums();
    }

    /// <summary>
    /// petite fonction pour mettre à plat la gravité sur demmande (ex : au touché du bouton de changement c'est top!) 
    /// </summary>
    public void ResetAndLockRotation()
    {
        VaccumForce = Vector2.zero;
        _locked = true;
        if (OnGravityNormal != null)
            OnGravityNormal();
    }

    public void UnlockRotation()
    {
        _locked = false;
    }
}
