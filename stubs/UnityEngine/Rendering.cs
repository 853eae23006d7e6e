// Part of the engine stand-in (stubs/UnityEngine): what is shown, with nothing drawn. The main camera
// is orthographic over a fixed screen; a renderer is visible while its box lies in that view.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		public Material material
		{
			get { return sharedMaterial; }
		}

		public bool isVisible
		{
			get
			{
				Camera camera = Camera.main;
				return enabled && gameObject.activeInHierarchy && camera != null
					&& Engine.Overlap(camera.transform.position, Camera.view, transform.position, transform.localScale);
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Component
	{
		public const float screenWidth = 640, screenHeight = 960, pixelsPerUnit = 96;
		internal static readonly Vector3 view = new Vector3(screenWidth / pixelsPerUnit, screenHeight / pixelsPerUnit, 0);

		/// <summary>
		/// The camera of the object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Ray { origin = new Vector3(c.x + (position.x - screenWidth / 2) / pixelsPerUnit, c.y + (position.y - screenHeight / 2) / pixelsPerUnit, c.z) };
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) * pixelsPerUnit + screenWidth / 2, (position.y - c.y) * pixelsPerUnit + screenHeight / 2, position.z - c.z);
		}
	}
}
