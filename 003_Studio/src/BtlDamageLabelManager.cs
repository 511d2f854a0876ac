using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The damage numbers that pop up over damaged objects: one label per damage event, shown for
/// LABEL_TIME.
/// </summary>
public class BtlDamageLabelManager : MonoBehaviour
{
	public const float LABEL_TIME = 1.0f;

	public class DamageLabel
	{
		public BtlObject owner;
		public int damage;
		public Studio.DAMAGE_LABEL_TYPE type;
		public float offset_y;
		public float timer;
	}

	public List<DamageLabel> m_labels = new List<DamageLabel>();

	public void OnDamaged(BtlObject owner, float damage, Studio.DAMAGE_LABEL_TYPE type, float offset_y)
	{
		DamageLabel label = new DamageLabel();
		label.owner = owner;
		label.damage = Mathf.Abs((int)damage);
		label.type = type;
		label.offset_y = offset_y;
		label.timer = LABEL_TIME;
		m_labels.Add(label);
	}

	void Update()
	{
		foreach (DamageLabel label in m_labels) label.timer -= Time.deltaTime;
		m_labels.RemoveAll(l => l.timer <= 0.0f);
	}
}
