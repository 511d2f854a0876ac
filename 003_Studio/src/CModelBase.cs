using UnityEngine;

/// <summary>
/// A model instance (character, ship): the object made from its prefab under a parent, and the
/// nodes of it that the battle attaches to (BTL_NODE order, then the hands).
/// </summary>
public class CModelBase
{
	/// <summary>Node names in the model: BTL_NODE.LOCATE, the chest, the right and left hands.</summary>
	public static readonly string[] NODE_NAMES = { "locate", "chest", "r_hand", "l_hand" };

	public GameObject m_mdl;
	public Transform[] m_node_trans = new Transform[0];

	/// <summary>Makes the model from its prefab under parent (an empty object when the prefab is not there).</summary>
	public void Load(string path, Transform parent)
	{
		m_mdl = ResourceLoader.Instantiate(path) as GameObject;
		if (m_mdl == null)
		{
			m_mdl = new GameObject(System.IO.Path.GetFileNameWithoutExtension(path));
		}
		m_mdl.transform.parent = parent;
		m_node_trans = new Transform[NODE_NAMES.Length];
		for (int i = 0; i < NODE_NAMES.Length; i++)
		{
			m_node_trans[i] = GetNodeTransform(NODE_NAMES[i]);
		}
	}

	public void Release()
	{
		if (m_mdl != null)
		{
			Object.Destroy(m_mdl);
			m_mdl = null;
		}
		m_node_trans = new Transform[0];
	}

	public void SetActive(bool active)
	{
		if (m_mdl != null) m_mdl.SetActive(active);
	}

	/// <summary>The named node anywhere under the model; the model itself when it has none.</summary>
	public Transform GetNodeTransform(string name)
	{
		if (m_mdl == null) return null;
		foreach (Transform t in m_mdl.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == name) return t;
		}
		return m_mdl.transform;
	}

	public Transform GetNodeTransform(BTL_NODE node)
	{
		int idx = (int)node;
		if (idx >= 0 && idx < m_node_trans.Length && m_node_trans[idx] != null) return m_node_trans[idx];
		return (m_mdl != null) ? m_mdl.transform : null;
	}

	public Vector3 GetNodePos(BTL_NODE node)
	{
		Transform t = GetNodeTransform(node);
		return (t != null) ? t.position : Vector3.zero;
	}

	public Quaternion GetNodeRotation(BTL_NODE node)
	{
		Transform t = GetNodeTransform(node);
		return (t != null) ? t.rotation : Quaternion.identity;
	}
}
