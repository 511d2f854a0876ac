/*
 * Builds the scrollable skill list for one hero and drives the press-and-hold detail popup. Setup
 * creates a SkillSetWork for the hero, level and job level, then CreateList destroys the old cells
 * and adds rows in a fixed order, each wrapped in HeroInfoSkillData. AddCell decides per row type
 * whether a cell is created at all. Pressing a skill cell opens the shared mini window at that
 * cell, and releasing it sends the window off-screen.
 */
using UnityEngine;

public class HeroInfoSkillList : MonoBehaviour {
	[SerializeField]
	private GameObject m_cell_prefab;
	[SerializeField]
	private GameObject m_mini_window_prefab;
	[SerializeField]
	private UIGrid m_grid;
	[SerializeField]
	private UILabel m_title;
	[SerializeField]
	private UIScrollView m_scroll;

	private int m_hero_id = -1;
	private int m_level = -1;
	private int m_job_level = -1;

	public HeroInfoSkillMiniWindow m_mini_window;

	private SkillSetWork m_skill_set_work;

	public UIScrollView ScrollView {
		get {
			return m_scroll;
		}
	}

	void Awake() {
		// タイトル
		m_title.text = Localization.Get("HERO_INFO_SKILL");
	}

	public void Setup(int hero_id, int level, int job_level, long user_hero_id = -1) {
		// A repeat call with the same hero id, level and job level keeps the existing list instead
		// of rebuilding it.
		if (hero_id == m_hero_id && m_level == level && m_job_level == job_level) return;
		m_hero_id = hero_id;
		m_level = level;

		m_skill_set_work = new SkillSetWork(hero_id, level, job_level);
		CreateList(hero_id, level, job_level, user_hero_id);

		// ミニウインドウ
		CreateMiniWindow();
	}

	private void CreateList(int hero_id, int level, int job_level, long user_hero_id) {
		// 中身をぶっこわす
		CrearList();

		// 特性
		var info = new HeroInfoSkillData(HeroInfoSkillType.Tokusei, hero_id, level, job_level, m_skill_set_work.Tokusei);
		AddCell(info);

		// エリアスペシャルスキル
		var info_sp = new HeroInfoSkillData(HeroInfoSkillType.AreaSP, hero_id, level, job_level, null);
		AddCell(info_sp);

		// 職被りスキル
		var info_jcskill = new HeroInfoSkillData(HeroInfoSkillType.JobChangeSkill, hero_id, level, job_level, m_skill_set_work.JCSkill);
		AddCell(info_jcskill);

		// 通常のスキルたち とくぎ→パッシブ→リミット→ジョブ
		var list = m_skill_set_work.SkillData;
		// Index 0 of the skill array becomes the active skill and every later entry a passive
		// skill.
		for(int i = 0; i < list.Length; i++) {
			var skill_type = HeroInfoSkillType.PassiveSkill;
			if(i == 0) {
				skill_type = HeroInfoSkillType.ActiveSkill;
			}
			var one = new HeroInfoSkillData(skill_type, hero_id, level, job_level, list[i]);
			AddCell(one);
		}

		// 覚醒クエストボタン
		if(!HeroUtil.IsRental(user_hero_id)) {
			// 借りたキャラには覚醒クエストは存在しない
			var info_awoken_quest = new HeroInfoSkillData(HeroInfoSkillType.AwokenQuestButton, hero_id, level, job_level, null);
			AddCell(info_awoken_quest);
		}

		// Once all cells are added, the grid is told to reposition on its next update and the
		// scroll view returns to its start.
		m_grid.repositionNow = true;
		m_scroll.ResetPosition();
	}

	private HeroInfoSkillCell AddCell(HeroInfoSkillData data) {
		HeroInfoSkillCell skill_cell = null;
		switch (data.SkillType) {
			// The awakening quest button is shown only while a SimMain instance exists and gets no
			// press or release handlers, so it never opens the mini window.
			case HeroInfoSkillType.AwokenQuestButton: {
				if (SimMain.GetSimMain() != null) {
					skill_cell = CreateCell();
					skill_cell.Setup(data);
				}
			}
			break;

		case HeroInfoSkillType.Tokusei:
		case HeroInfoSkillType.JobChangeSkill:
		case HeroInfoSkillType.ActiveSkill:
		case HeroInfoSkillType.PassiveSkill: {
			// A skill row whose entry has skill_id 0 produces no cell, and AddCell then returns
			// null.
			if (data.SkillOneData.skill_id != 0) {
				skill_cell = CreateCell();
				skill_cell.Setup(data);
				skill_cell.m_press_event = OnPressCell;
				skill_cell.m_release_event = OnReleaseCell;
			}
		}
		break;

		// エリアスペシャル
		case HeroInfoSkillType.AreaSP: {
			// The area special row appears only when the hero has a nonzero event id and that
			// event's period has not yet ended.
			if (data.HasSpecial && data.IsSpecialAvailability) {
				skill_cell = CreateCell();
				skill_cell.Setup(data);
				skill_cell.m_press_event = OnPressCell;
				skill_cell.m_release_event = OnReleaseCell;
			}
		}
		break;
	}
	return skill_cell;
}



	/** セル作る */
	private HeroInfoSkillCell CreateCell() {
		GameObject cell_object = SceneManager.Instantiate(m_cell_prefab) as GameObject;
		m_grid.AddChild(cell_object.transform);
		// The scale is reset to one after parenting so the cell keeps its prefab size under the
		// grid.
		cell_object.transform.localScale = Vector3.one;

		HeroInfoSkillCell cell = cell_object.GetComponent<HeroInfoSkillCell>();
		return cell;
	}


	private void CrearList() {
		foreach(Transform trans in m_grid.GetChildList()) {
			m_grid.RemoveChild(trans);
			Destroy(trans.gameObject);
		}
	}

	private void CreateMiniWindow() {
		m_mini_window.Init();
	}

	void OnPressCell(HeroInfoSkillCell cell) {
		m_mini_window.Open(cell);
	}

	void OnReleaseCell(HeroInfoSkillCell cell) {
		m_mini_window.Close();
	}
}
