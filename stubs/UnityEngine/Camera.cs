// Stand-in for the Unity engine: Screen (size set by the host) and Camera (an orthographic camera at
// transform.position looking along +z; its rotation is ignored; nothing is drawn).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (var camera in FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.CompareTag("MainCamera"))
						return camera;
				}
				return null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var p = transform.position;
			return new Vector3(
				p.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
				p.y + (position.y - 0.5f) * 2f * orthographicSize,
				p.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var p = transform.position;
			return new Vector3(
				(position.x - p.x) / (2f * orthographicSize * aspect) + 0.5f,
				(position.y - p.y) / (2f * orthographicSize) + 0.5f,
				position.z - p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
	}
}
