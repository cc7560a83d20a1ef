// Stand-in for the Unity engine: Texture, Texture2D and TextureFormat (pixels kept in memory).
using System;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7
	}

	public class Texture : Object
	{
		internal int m_iWidth;
		internal int m_iHeight;

		protected Texture()
		{
		}

		public int width
		{
			get { return m_iWidth; }
		}

		public int height
		{
			get { return m_iHeight; }
		}
	}

	public class Texture2D : Texture
	{
		// Made on first use, so blank placeholders cost nothing until their pixels are read.
		private Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_iWidth = width;
			m_iHeight = height;
		}

		private Color[] Pixels
		{
			get
			{
				if (m_Pixels == null)
					m_Pixels = new Color[m_iWidth * m_iHeight];
				return m_Pixels;
			}
		}

		public Color[] GetPixels()
		{
			return (Color[])Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != m_iWidth * m_iHeight)
				throw new ArgumentException("SetPixels: the array must hold width*height colors");
			Array.Copy(colors, Pixels, colors.Length);
		}

		// The pixels live in memory only: there is no graphics memory to upload them to.
		public void Apply()
		{
		}
	}
}
