// Stand-in for the Unity engine: image and font assets (Texture, Texture2D, Sprite, Font); nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		[SerializeField]
		int m_Width;

		[SerializeField]
		int m_Height;

		public virtual int width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public virtual int height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		Texture2D() { }
	}

	public sealed class Sprite : Object
	{
		[SerializeField]
		Texture2D m_Texture;

		[SerializeField]
		Rect m_Rect;

		Sprite() { }

		public Texture2D texture { get { return m_Texture; } }

		public Rect rect { get { return m_Rect; } }
	}

	public sealed class Font : Object
	{
	}
}
