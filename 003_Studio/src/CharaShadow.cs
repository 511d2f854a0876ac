using UnityEngine;

/// <summary>
/// The round shadow under a unit: it follows its owner on the deck or the sea until the owner
/// dies and lets it go.
/// </summary>
public class CharaShadow : MonoBehaviour
{
	public BtlObject m_owner;
	public float m_height_offset = 0.05f;

	public void SetOwner(BtlObject owner)
	{
		m_owner = owner;
		gameObject.SetActive(owner != null);
	}

	public void LateExec()
	{
		if (m_owner == null) return;
		Vector3 pos = m_owner.GetPosition();
		pos.y += m_height_offset;
		transform.position = pos;
	}
}
