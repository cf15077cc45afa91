// Stand-in for the Unity engine: UI graphics (Graphic, Text, Image) and GraphicRaycaster. Nothing is
// drawn; they hold what the scripts set.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public bool preserveAspect;
		[SerializeField] float _fillAmount = 1f;

		/// <summary>Kept between 0 and 1, as Unity does.</summary>
		public float fillAmount
		{
			get { return _fillAmount; }
			set { _fillAmount = Mathf.Clamp01(value); }
		}
	}

	public class GraphicRaycaster : UIBehaviour
	{
		/// <summary>Rank of this raycaster's hits against other raycasters' (no canvas here: 0).</summary>
		public virtual int sortOrderPriority
		{
			get { return 0; }
		}
	}
}
