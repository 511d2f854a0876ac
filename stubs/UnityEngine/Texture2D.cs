// Stand-in for UnityEngine.Texture2D (Unity engine API): keeps its size and the image bytes loaded
// into it; the size of a loaded PNG or JPEG is read from its header. Nothing is drawn.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		byte[] m_Data;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (data == null || !(ReadPngSize(data, out w, out h) || ReadJpegSize(data, out w, out h)))
			{
				return false;
			}
			m_Data = data;
			width = w;
			height = h;
			return true;
		}

		static int Be(byte[] d, int i, int n)
		{
			int v = 0;
			for (int k = 0; k < n; k++) v = (v << 8) | d[i + k];
			return v;
		}

		static bool ReadPngSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
			w = Be(d, 16, 4);
			h = Be(d, 20, 4);
			return true;
		}

		static bool ReadJpegSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			int i = 2;
			while (i + 9 < d.Length && d[i] == 0xFF)
			{
				int marker = d[i + 1];
				int len = Be(d, i + 2, 2);
				// start-of-frame markers hold the size
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = Be(d, i + 5, 2);
					w = Be(d, i + 7, 2);
					return true;
				}
				i += 2 + len;
			}
			return false;
		}
	}
}
