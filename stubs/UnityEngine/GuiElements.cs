// Stand-in for the Unity engine: the screen-space GUI elements GUITexture and GUIText, and their GameObject shortcuts.
namespace UnityEngine
{
	// Drawn at transform.position (viewport coordinates, bottom-left origin) moved by pixelInset.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	// Drawn at transform.position (viewport coordinates, bottom-left origin).
	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public sealed partial class GameObject
	{
		public GUITexture guiTexture
		{
			get { return GetComponent<GUITexture>(); }
		}

		public GUIText guiText
		{
			get { return GetComponent<GUIText>(); }
		}
	}
}
