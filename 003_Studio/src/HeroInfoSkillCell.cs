using System;
using UnityEngine;

/// <summary>
/// One row of a hero's skill list: the kind of skill and its name, greyed while the skill is not
/// open yet. Holding the row down and letting go are passed on to the list.
/// </summary>
public class HeroInfoSkillCell : MonoBehaviour
{
	[SerializeField]
	private UILabel m_title;
	[SerializeField]
	private UILabel m_name;
	[SerializeField]
	private UIWidget m_bg;
	[SerializeField]
	private GameObject m_lock;

	public Action<HeroInfoSkillCell> m_press_event;
	public Action<HeroInfoSkillCell> m_release_event;

	private HeroInfoSkillData m_data;

	public HeroInfoSkillData Data { get { return m_data; } }

	public int Width { get { return m_bg.width; } }

	void Awake()
	{
		UIEventListener.Get(gameObject).onPress = OnPress;
	}

	public void Setup(HeroInfoSkillData data)
	{
		m_data = data;
		m_title.text = data.Title;
		m_name.text = data.SkillName;
		if (m_lock != null) {
			m_lock.SetActive(!data.IsOpenSkill);
		}
	}

	private void OnPress(GameObject go, bool pressed)
	{
		Action<HeroInfoSkillCell> evt = pressed ? m_press_event : m_release_event;
		if (evt != null) {
			evt(this);
		}
	}
}
