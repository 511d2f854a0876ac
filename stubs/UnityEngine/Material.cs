// Stand-in for UnityEngine.Material (Unity engine API): keeps its shader, colour, texture, render queue
// and named values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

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
			m_Properties = new Dictionary<string, object>(source.m_Properties);
		}

		public void SetFloat(string name, float value)
		{
			m_Properties[name] = value;
		}

		public float GetFloat(string name)
		{
			object value;
			// A missing or non-float property gives 0 without any message, whereas Unity also logs
			// that the material lacks it.
			return m_Properties.TryGetValue(name, out value) && value is float ? (float)value : 0f;
		}

		public void SetVector(string name, Vector4 value)
		{
			m_Properties[name] = value;
		}
	}
}
