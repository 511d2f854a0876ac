using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The lines of battle news at the side of the screen (defeats, status changes, passive skills):
/// a fixed set of UIDefeatText lines under this object; a new message takes a free line, and the
/// lines in use are stacked in the order they were shown. Nothing is shown before the battle starts.
/// </summary>
public class UIDefeatInfo : BtlUIComponent
{
	public const float LINE_HEIGHT = 28.0f;

	public bool m_start_ok;
	public UIDefeatText[] m_texts = new UIDefeatText[0];
	List<UIDefeatText> m_order = new List<UIDefeatText>();

	public override void Init()
	{
		m_start_ok = false;
		m_texts = GetComponentsInChildren<UIDefeatText>(true);
		for (int i = 0; i < m_texts.Length; i++) m_texts[i].Init(i);
		m_order.Clear();
	}

	public override void Exec()
	{
		foreach (UIDefeatText text in m_texts)
		{
			if (text.m_flag) text.Exec();
		}
	}

	UIDefeatText GetFreeText()
	{
		if (!m_start_ok) return null;
		foreach (UIDefeatText text in m_texts)
		{
			if (!text.m_flag)
			{
				m_order.Remove(text);
				m_order.Add(text);
				return text;
			}
		}
		return null;
	}

	/// <summary>A status change given to an object (a StatusChangeData row).</summary>
	public void RequestStatusChangeText(BtlObject obj, int st_id, float coef)
	{
		StatusChangeData data = DataTableManager.GetData<StatusChangeData>(st_id);
		if (data == null || !UIDefeatText.IsDrawStatusChangeText(obj, data.st_type, data.val)) return;
		UIDefeatText text = GetFreeText();
		if (text == null) return;
		text.SetStatusChangeText(obj.GetPlayerType(), obj.m_name, data.st_type, data.val, coef);
		SortDefeatPosition();
	}

	/// <summary>A passive skill's effect on an object.</summary>
	public void RequestStatusChangeText(BtlObject obj, PASSIVE_TYPE passive_type, float val, float coef)
	{
		if (!UIDefeatText.IsDrawStatusChangeText(obj, passive_type, val)) return;
		UIDefeatText text = GetFreeText();
		if (text == null) return;
		text.SetStatusChangeText(obj.GetPlayerType(), obj.m_name, passive_type, val, coef);
		SortDefeatPosition();
	}

	public void SetPassiveSkillText(int pl_idx, string chara_name, string skill_name)
	{
		UIDefeatText text = GetFreeText();
		if (text == null) return;
		text.SetPassiveSkillText(pl_idx, chara_name, skill_name);
		SortDefeatPosition();
	}

	/// <summary>The lines in use are stacked upward, newest at the bottom.</summary>
	public void SortDefeatPosition()
	{
		m_order.RemoveAll(t => t == null || !t.m_flag);
		for (int i = 0; i < m_order.Count; i++)
		{
			m_order[i].transform.localPosition = new Vector3(0.0f, (m_order.Count - 1 - i) * LINE_HEIGHT, 0.0f);
		}
	}
}
