/*
 * Holds two hero-info screen components that share no state. The arrow component cycles the
 * selection through a HeroList: it finds the currently selected icon, steps it left or right with
 * wrap-around and reports the new icon through a callback, unless an override callback takes over.
 * The attachment component fills the crew slot, the crew-skill bonus and the hero skill list from
 * either user hero data or a bare hero id. It opens a crew-setting window, created lazily, when
 * the crew slot is clicked.
 */
using System;
using UnityEngine;

public class HeroInfoArrowButton : MonoBehaviour
{
    [SerializeField] private GameObject m_right_button = null;
    [SerializeField] private GameObject m_left_button = null;

    private HeroList m_list;
    private HeroInfoParameterPart m_param_part;

    /// <summary>
    /// The changed-hero callback comes from Setup. The public direction callback (true means
    /// right), once set, replaces the default stepping entirely.
    /// </summary>
    private Action<HeroList.HeroListIcon> mChangedHeroDelegate;
    public Action<bool> mOnArrowDelegate;


	public void Setup(HeroInfoParameterPart param, HeroList list, Action<HeroList.HeroListIcon> changed_hero)
	{
        // Both buttons share one handler, which tells them apart by comparing the clicked object
        // with the right button.
        this.gameObject.SetActive(true);

        UIEventListener.Get(m_right_button).onClick = OnArrowButton;
        UIEventListener.Get(m_left_button).onClick = OnArrowButton;

        m_param_part = param;
        m_list = list;
        // A null argument keeps the callback already stored, so a second Setup call cannot clear
        // it.
        if (changed_hero != null) {
            mChangedHeroDelegate = changed_hero;
        }
	}

    private void OnArrowButton(GameObject go)
    {
        //パラメータ部分のプレビューのフェードインアウトが終わっていない場合は処理しない
        if (m_param_part.IsPreviewFading) return;

        // Checked after the fade guard, so the override also waits for the preview fade to finish.
        // It skips the select sound and the list walk.
        if(mOnArrowDelegate != null) {
            mOnArrowDelegate(IsRight(go));
            return;
        }

        SeManager.PlaySelect();

        // The current index is the first icon whose SelectedNum is not zero, and it falls back to
        // 0 when none is selected.
        HeroList.HeroListIcon[] list = m_list.ListingIcons.ToArray();
        int select_index = 0;

        for (int i = 0; i < list.Length; i++) {
            if (list[i].SelectedNum != 0) {
                select_index = i;
                break;
            }
        }

        // Stepping wraps at both ends. With 5 icons, right from index 4 gives 5, which becomes 0,
        // and left from index 0 gives -1, which becomes 4.
        int last_number = list.Length - 1;
        if (IsRight(go)) {
            select_index++;
        }
        else {
            select_index--;
        }

        if (select_index < 0) {
            select_index = last_number;
        }
        else if (select_index > last_number) {
            select_index = 0;
        }

        if (mChangedHeroDelegate != null) {
            mChangedHeroDelegate(list[select_index]);
        }
    }

    private bool IsRight(GameObject go)
    {
        return go == m_right_button;
    }
}

public class HeroInfoAttachmentPart : MonoBehaviour
{
    [SerializeField] private HeroCrewSlot              m_crew_slot         = null;
    [SerializeField] private UICrewSkillBonusLabel     m_crew_skill_bonus  = null;
    [SerializeField] private UILabel                   m_crew_bonus_label  = null;
    [SerializeField] private HeroInfoSkillList         m_hero_skill_list   = null;
    [SerializeField] private GameObject                m_crew_skill_obj    = null;

    private SvUserHeroData m_hero_data          = null;

    public HeroCrewSlot CrewSlot {
        get { return m_crew_slot; }
    }
    public HeroInfoSkillList SkillList {
        get { return m_hero_skill_list; }
    }

    private CrewSettingWindow  m_crew_setting_window = null;    // 乗員選択ウィンドウ

    // UIボタンから乗員設定するために追加
    private Action m_CrewSlotClicked = null;                    // 乗員画像をタップした際に発動する処理
    private Action<long> m_CrewSlotClosed = null;               // 乗員設定画面を閉じた際に発動する処理
    
    private void Awake()
    {
        m_crew_bonus_label.text = Localization.Get("HERO_INFO_BONUS");
    }

    public void Setup(SvUserHeroData hero_data, Action<long> crew_slot_close = null, Action crew_slot_click = null)
    {
        // Without data, the ids and the level stay at -1 and the job level at 0, which hides the
        // crew slot, the crew skill and the skill list below.
        long user_hero_id = -1;
        int hero_id = -1;
        int hero_current_level = -1;
        int job_level = 0;
        if (hero_data != null) {
            user_hero_id = hero_data.user_hero_id;
            hero_id = hero_data.hero_id;
            hero_current_level = hero_data.level;
            job_level = hero_data.job_level;
        }

        m_hero_data = hero_data;

        // The callbacks are replaced only when supplied, so values from an earlier Setup persist.
        if (crew_slot_close != null) {
            m_CrewSlotClosed = crew_slot_close;
        }
        if (crew_slot_click != null)
        {
            m_CrewSlotClicked = crew_slot_click;
        }
        SetCrewSlot(hero_data);
        SetCrewSkill(user_hero_id);
        SetHeroSkill(hero_id, hero_current_level, job_level, user_hero_id);
    }

    /// <summary>
    /// Bare-id setup: clearing m_hero_data makes crew-slot clicks do nothing, and the close
    /// callback is dropped, while any click callback is kept.
    /// </summary>
    public void Setup(int hero_id, int level, int job_level = 0)
    {
        m_hero_data = null;

        SetCrewSlot(null);
        SetCrewSkill(-1);
        SetHeroSkill(hero_id, level, job_level);

        m_CrewSlotClosed = null; // 明示的にnull
    }

    /// <summary>
    /// 乗員スロットの表示制御
    /// </summary>
    /// <param name="hero_data"> HERO or SHIP のデータ</param>
    public void SetCrewSlot(SvUserHeroData hero_data)
    {
        m_crew_slot.eventSlotClicked = OnCrewSlotClicked;
        // データがあるならアクティブにする
        m_crew_slot.gameObject.SetActive(hero_data != null);
        if (hero_data != null)
        {
            m_crew_slot.SetHero(hero_data, true);

            // The slot button is enabled only when at least one crew callback is present.
            bool setEnableButton = m_CrewSlotClosed != null || m_CrewSlotClicked != null;

            m_crew_slot.SetButtonEnable(setEnableButton);
        }
        // During the in-game crew tutorial, the slot's collider is disabled so it cannot be
        // tapped. The slot must have a Collider for this to work.
        if(TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.SIM_TreatCrew)) {
            m_crew_slot.GetComponent<Collider>().enabled = false;
        }
    }

    public void SetCrewSkill(long user_hero_id)
    {
        // The bonus is shown only for ids present in the user's own hero list, which rules out the
        // -1 used for guests.
        bool is_own_hero = UserDataManager.Heroes.ContainsKey(user_hero_id);

        m_crew_skill_obj.SetActive(is_own_hero);
        if (is_own_hero) {
            m_crew_skill_bonus.SetHeroBonus(user_hero_id);
        }
    }

    public void SetHeroSkill(int hero_id, int level, int job_level, long user_hero_id = -1)
    {
        // Only hero ids above 0 show the skill list. The user hero id defaults to -1 when the
        // caller omits it.
        bool has_hero_id = hero_id > 0;
        m_hero_skill_list.gameObject.SetActive(has_hero_id);

        if (has_hero_id) {
            m_hero_skill_list.Setup(hero_id, level, job_level, user_hero_id);
        }
    }

	// 乗員をクリックした際にウィンドウを表示させる
    public void OnCrewSlotClicked()
    {
		if (m_hero_data != null)
        {
            // 乗員スロットクリック時に追加の押下処理があれば実行
            if (m_CrewSlotClicked != null) {
                m_CrewSlotClicked();
            }

            // The window is created on the first click and reused afterwards. It receives the
            // stored close callback, which may be null.
            if (m_crew_setting_window == null) {
                m_crew_setting_window = CrewSettingWindow.Create();
            }

            m_crew_setting_window.OpenWindow(m_hero_data.user_hero_id, m_CrewSlotClosed);
        }
    }
}
