// Stand-in for UnityEngine.Material (Unity engine API): keeps its shader, colour, texture, render queue
// and named values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
		}

		public void SetVector(string name, Vector4 value)
		{
			m_Vectors[name] = value;
		}
	}
}
