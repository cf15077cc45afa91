using Assets.Input;
using UnityEngine;

namespace Assets.Props.Player
{
	/// <summary>
	/// Le vaisseau du joueur : se déplace le long du mur, tire, se connecte à la base pour recycler.
	/// </summary>
	public class SpaceShip : MonoBehaviour
	{
		public static SpaceShip Instance { get; private set; }

		/// <summary>
		/// objet portant le SpriteRenderer du vaisseau.
		/// </summary>
		public GameObject Sprite;

		/// <summary>
		/// d'où partent les tirs.
		/// </summary>
		public Transform Muzzle;

		/// <summary>
		/// vitesse de déplacement le long du mur (unités par seconde).
		/// </summary>
		public float Speed;

		/// <summary>
		/// zone de recharge de la base : connecté tant que le vaisseau s'y trouve.
		/// </summary>
		public Collider2D ReloadZone;

		public delegate void ShipConnectionEvent();

		public event ShipConnectionEvent OnShipConnected;

		public event ShipConnectionEvent OnShipDisconnected;

		public bool IsConnected { get; private set; }

		public bool IsLocked
		{
			get { return _lockTime > 0; }
		}

		public ABigGun CurrentBigGun
		{
			get
			{
				var equipped = EquippedWeaponPanel.EquippedBigGun;
				foreach (var gun in GetComponentsInChildren<ABigGun>())
					if (equipped.HasValue && gun.Type == equipped.Value)
						return gun;
				return null;
			}
		}

		public ASpecialAbility CurrentSpecialAbility
		{
			get
			{
				var equipped = EquippedWeaponPanel.EquippedSpecialAbility;
				foreach (var ability in GetComponentsInChildren<ASpecialAbility>())
					if (equipped.HasValue && ability.Type == equipped.Value)
						return ability;
				return null;
			}
		}

		private float _lockTime;
		private float? _targetY;
		private bool _noReloadZone;

		private void Awake()
		{
			Instance = this;
		}

		private void Start()
		{
			if (AutoInput.Input != null)
				AutoInput.Input.OnInputTouched += Touched;
			AInput.OnFireButtonEvent += FireButton;
		}

		private void OnDestroy()
		{
			if (AutoInput.Input != null)
				AutoInput.Input.OnInputTouched -= Touched;
			AInput.OnFireButtonEvent -= FireButton;
		}

		private void Touched(Vector3 screenTouchPosition)
		{
			_targetY = Camera.main.ScreenToWorldPoint(screenTouchPosition).y;
		}

		private void FireButton(bool pressed)
		{
			if (pressed)
				Fire();
		}

		private void Update()
		{
			UpdateConnection();

			if (_lockTime > 0)
			{
				_lockTime -= Time.deltaTime;
				return;
			}

			var position = transform.position;
			if (AutoInput.Input != null && !AutoInput.Input.IsAxisYZero)
			{
				_targetY = null;
				position.y += AutoInput.Input.AxisY * Speed * Time.deltaTime;
			}
			else if (_targetY.HasValue)
			{
				position.y = Mathf.MoveTowards(position.y, _targetY.Value, Speed * Time.deltaTime);
			}
			transform.position = position;
		}

		private void UpdateConnection()
		{
			bool connected = false;
			if (!_noReloadZone && ReloadZone != null && ReloadZone.gameObject.activeInHierarchy)
			{
				var zone = ReloadZone.bounds;
				var p = transform.position;
				connected = Mathf.Abs(p.x - zone.center.x) <= zone.extents.x && Mathf.Abs(p.y - zone.center.y) <= zone.extents.y;
			}
			SetConnected(connected);
		}

		private void SetConnected(bool connected)
		{
			if (connected == IsConnected)
				return;

			IsConnected = connected;
			if (connected && OnShipConnected != null)
				OnShipConnected();
			if (!connected && OnShipDisconnected != null)
				OnShipDisconnected();
		}

		/// <summary>
		/// Empêche le vaisseau de bouger et de tirer pendant ce temps (laser, tesla).
		/// </summary>
		public void Lock(float seconds)
		{
			_lockTime = Mathf.Max(_lockTime, seconds);
		}

		/// <summary>
		/// Bouton de tir à l'écran.
		/// </summary>
		public void Fire()
		{
			if (IsLocked || !Recycler.Instance.GiveRound())
				return;

			BulletPool.Instance.Get(Recycler.Instance.CurrentType, Muzzle.position);
		}

		public void NoReloadZone()
		{
			_noReloadZone = true;
			SetConnected(false);
		}

		public void ResetReloadZone()
		{
			_noReloadZone = false;
		}
	}
}
