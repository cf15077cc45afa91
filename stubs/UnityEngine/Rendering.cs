// Stand-in for the Unity engine: Texture2D, Sprite, Material, Renderer, SpriteRenderer. Nothing is
// drawn; they hold what the scripts set and give the sizes the scripts read.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		/// <summary>Local bounds in world units, the pivot at the origin.</summary>
		public Bounds bounds { get; private set; }

		/// <summary>pivot is relative to the rect: (0.5, 0.5) is its centre.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
			var center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
			return new Sprite
			{
				texture = texture,
				rect = rect,
				pixelsPerUnit = pixelsPerUnit,
				bounds = new Bounds(center, size),
				name = texture != null ? texture.name : ""
			};
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public Material material;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's bounds scaled by localScale, placed at the transform's position.</summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
					return base.bounds;
				var s = transform.localScale;
				var b = sprite.bounds;
				return new Bounds(transform.position + Vector3.Scale(b.center, s), Vector3.Scale(b.size, s));
			}
		}
	}
}
