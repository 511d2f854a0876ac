// Stand-in for UnityEngine.Renderer (Unity engine API): keeps its materials, bounds and enabled flag;
// nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_SharedMaterials = new Material[0];
		bool m_Instanced;

		public bool enabled = true;
		public Bounds bounds;

		public Material[] sharedMaterials
		{
			get { return (Material[])m_SharedMaterials.Clone(); }
			set
			{
				m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0];
				m_Instanced = false;
			}
		}

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}

		// As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
		public Material[] materials
		{
			get
			{
				if (!m_Instanced)
				{
					for (int i = 0; i < m_SharedMaterials.Length; i++)
					{
						if (m_SharedMaterials[i] != null) m_SharedMaterials[i] = new Material(m_SharedMaterials[i]);
					}
					m_Instanced = true;
				}
				return (Material[])m_SharedMaterials.Clone();
			}
			set
			{
				sharedMaterials = value;
				m_Instanced = true;
			}
		}

		public Material material
		{
			get
			{
				Material[] mats = materials;
				return mats.Length > 0 ? mats[0] : null;
			}
			set { materials = new Material[] { value }; }
		}
	}
}
