// Stand-in for the Unity engine: EventSystem, which here only keeps the selected GameObject.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static EventSystem _current;

		/// <summary>The last EventSystem enabled; null once it is destroyed.</summary>
		public static EventSystem current
		{
			get { return _current != null ? _current : null; }
			set { _current = value; }
		}

		public GameObject currentSelectedGameObject { get; private set; }

		protected virtual void OnEnable()
		{
			current = this;
		}

		protected virtual void OnDisable()
		{
			if (_current == this)
				_current = null;
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}
}
