// Stand-in for the Unity engine: Transform and RectTransform (world position = parent position + local offset).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Quaternion rotation { get; set; } = Quaternion.identity;

		/// <summary>
		/// The world position is only the parent's position plus the offset. Unlike Unity, the
		/// parent's rotation and scale are ignored.
		/// </summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		internal Vector3 LossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform p = _parent; p != null; p = p._parent)
				{
					s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				}
				return s;
			}
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		internal Transform Root
		{
			get { return _parent == null ? this : _parent.Root; }
		}

		public int childCount
		{
			get { return Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return Children[index];
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (_parent != null)
			{
				_parent.Children.Remove(this);
			}
			_parent = parent;
			if (parent != null)
			{
				parent.Children.Add(this);
			}
			if (worldPositionStays)
			{
				position = world;
			}
			Lifecycle.HierarchyChanged(gameObject, wasActive);
		}

		// Puts another transform (a RectTransform) in this one's place: same position, parent and children.
		internal void ReplaceWith(Transform other)
		{
			other.Attach(gameObject);
			other.localPosition = localPosition;
			other.localScale = localScale;
			other.rotation = rotation;
			other._parent = _parent;
			if (_parent != null)
			{
				_parent.Children[_parent.Children.IndexOf(this)] = other;
			}
			foreach (Transform child in Children)
			{
				child._parent = other;
				other.Children.Add(child);
			}
			Children.Clear();
			gameObject.Components[0] = other;
			Destroyed = true;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 offsetMin = new Vector2(-50f, -50f);
		public Vector2 offsetMax = new Vector2(50f, 50f);

		/// <summary>
		/// The rect is always centred on the transform in this stub, unlike Unity, which places it
		/// by the RectTransform's pivot.
		/// </summary>
		public Rect rect
		{
			get
			{
				RectTransform p = parent as RectTransform;
				float pw = p != null ? p.rect.width : Screen.width;
				float ph = p != null ? p.rect.height : Screen.height;
				if (p == null)
				{
					return new Rect(-pw / 2f, -ph / 2f, pw, ph);
				}
				float w = pw * (anchorMax.x - anchorMin.x) + offsetMax.x - offsetMin.x;
				float h = ph * (anchorMax.y - anchorMin.y) + offsetMax.y - offsetMin.y;
				return new Rect(-w / 2f, -h / 2f, w, h);
			}
		}
	}
}
