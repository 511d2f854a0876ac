/*
 * Runs the crew section of the formation screen: the crew list, a side panel for the selected crew
 * with its reinforce, fire and set buttons, the crew count, sorting and the link to the sell part.
 * Setup wires the list with SelectCrew as its click callback, so a click either toggles the side
 * panel or, in sell mode, goes to the sell part. SelectedUserCrewID is the shared state: 0 means
 * no crew is selected, and it drives the buttons and CheckCrewInfo. The panel's show and hide
 * tweens are delayed while its Animation plays; a pending request is stored in m_proc, which
 * Update runs each frame until the animation ends. The sort titles shown on the sort button are
 * mapped back to sort condition values through m_sort_condition_dic.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 編成画面 クルーパート.
/// </summary>
public class CrewSettingCrewPart : MonoBehaviour
{
    /// <summary>
    /// クルータイトルのラベル.
    /// </summary>
    [SerializeField]
    UILabel m_crew_title;
    /// <summary>
    /// 並び替えのスクリプト.
    /// </summary>
    [SerializeField]
    private SortButton m_sort_button;

    /// <summary>
    /// クルー選択枠のスプライト.
    /// </summary>
    [SerializeField]
    UISprite m_select_frame;

    /// <summary>
    /// クルー情報のオブジェクト.
    /// </summary>
    [SerializeField]
    GameObject m_crew_info;

    /// <summary>
    /// クルー情報のアルファタウィン.
    /// </summary>
    [SerializeField]
    TweenAlpha m_tween_alpha;

    /// <summary>
    /// クルー情報表示移動のタウィン.
    /// </summary>
    [SerializeField]
    TweenPosition m_tween_pos;

    /// <summary>
    /// クルー情報のエフェクト.クルー情報の後ろの背景を表示する.
    /// </summary>
    [SerializeField]
    private UISprite m_info_eff;

    /// <summary>
    /// クルー名のラベル.
    /// </summary>
    [SerializeField]
    UILabel m_crew_name;

    /// <summary>
    /// 強化のラベル.
    /// </summary>
    [SerializeField]
    UILabel m_reinforce_label;

    /// <summary>
    /// クビのラベル.
    /// </summary>
    [SerializeField]
    UILabel m_fire_label;

    /// <summary>
    /// 配置のラベル.
    /// </summary>
    [SerializeField]
    UILabel m_set_label;

    /// <summary>
    /// スキルボーナスのパート.
    /// </summary>
    [SerializeField]
    UICrewSkillBonusLabel m_crew_skill_bonus;

    /// <summary>
    /// クルー強化ボタン
    /// </summary>
    [SerializeField]
    UIButton m_reinforce_button;

    /// <summary>
    /// クビボタン.
    /// </summary>
    [SerializeField]
    UIButton m_fire_button;

    /// <summary>
    /// 配置ボタン.
    /// </summary>
    [SerializeField]
    UIButton m_set_button;

    /// <summary>
    /// クルー情報表示を消すボタン.
    /// </summary>
    [SerializeField]
    UIEventListener m_info_close_button;

    /// <summary>
    /// クルーリストを表示するスクリプト.
    /// </summary>
    [SerializeField]
    CrewSettingCrewList m_crew_list;

    /// <summary>
    /// クルーの所持数を表示するラベル.
    /// </summary>
    [SerializeField]
    UILabel m_crew_count;

    /// <summary>
    /// クルー売却のスクリプト.
    /// </summary>
    [SerializeField]
    CrewSellPart m_sell_part;

    List<SvUserCrewData> m_crew_pool = null;

    /// <summary>
    /// 並び替えの値.
    /// </summary>
    int m_sort_value;
    /// <summary>
    /// ソートした際のタイトルの文章.
    /// </summary>
    string[] m_sort_title;

    /// <summary>
    /// Maps the index of a title in the sort button's list to its CrewSortCondition value; it is
    /// filled by SetCanUseCondition and read by onSortChange.
    /// </summary>
    Dictionary<int, int> m_sort_condition_dic;

    /// <summary>
    /// Zero means no crew is selected; CloseCrewInfo resets it to 0.
    /// </summary>
    long m_select_user_crew_id;

    public long SelectedUserCrewID
    {
        get
        {
            return m_select_user_crew_id;
        }
        set
        {
            m_select_user_crew_id = value;
        }
    }

    /// <summary>
    /// Executed each frame in Update; its Func is only set while a panel animation request waits
    /// for the Animation to finish.
    /// </summary>
    Procedure m_proc = new Procedure();

    /// <summary>
    /// Direction of the panel animation that is waiting: true shows the panel, false hides it.
    /// </summary>
    bool m_wait_forward = false;

    /// <summary>
    /// 右のクルー情報をアニメーションしているかを返す関数.
    /// </summary>
    bool IsPlayingAnimation
    {
        get
        {
            // True while the panel's Animation plays or its position tween is still enabled; every
            // button handler ignores input during this time.
            return m_crew_info.GetComponent<Animation>().isPlaying || m_tween_pos.enabled;
        }
    }

    public CrewSettingCrewList CrewList
    {
        get
        {
            return m_crew_list;
        }
    }

    public CrewSellPart SellPart
    {
        get
        {
            return m_sell_part;
        }
    }

    void Awake()
    {
        // Clicks are routed through UIEventListener rather than through the buttons' own notify
        // lists.
        UIEventListener.Get(m_reinforce_button.gameObject).onClick = this.OnReinforceButton;
        UIEventListener.Get(m_fire_button.gameObject).onClick = this.OnFireButton;
        UIEventListener.Get(m_set_button.gameObject).onClick = this.OnSettingButton;
        m_info_close_button.onClick = this.OnInfoCloseButton;
    }

    void Update()
    {
        m_proc.Execute();
    }

    /// <summary>
    /// 編成画面の設定.
    /// </summary>
    public void Setup()
    {
        //クルーリストのタイトル文言
        SetTitle();
        //クルーリスト
        SetCrewList();
        //クルー枠のサイズ
        SetSelectFrame(false);
        //クルー情報の表示
        CloseCrewInfo();
        //クルーの並び替え話の設定
        CreateSortList();
        //クルーの所持数表示の設定
        SetCrewCount();
        //クルー売却の設定
        m_sell_part.Setup(this);
    }

    /// <summary>
    /// 編成画面の状態をリセットする.
    /// </summary>
    public void Reset()
    {
        //クルーリストの再設定
        m_crew_list.ResetCrewList();
        //クルー枠のサイズの設定
        SetSelectFrame(false);
        //クルーの所持数表示の再設定
        SetCrewCount();
        //クルー情報表示の再設定
        CheckCrewInfo();
    }

    /// <summary>
    /// クルー情報表示の再設定.
    /// 選択したクルーが仕事していないクルーだったら、クルー情報を表示する。
    /// クルー情報はソート後にする必要あり
    /// </summary>
    void CheckCrewInfo()
    {
        // The list was rebuilt with fresh wrappers, so the selected crew is looked up again by id;
        // a crew that now has a hero is no longer in the list, and the panel closes.
        foreach(var crew in m_crew_list.Crews)
        {
            if(crew.UserData.user_crew_id == SelectedUserCrewID)
            {
                // Restores the list's selection number for the crew, because rebuilt wrappers
                // start at 0, and refreshes the panel without replaying its open animation.
                m_crew_list.SelectOpt.OnIconClicked(crew);
                SetCrewInfo(SelectedUserCrewID);
                return;
            }
        }

        CloseCrewInfo();
    }

    //----------------------------------
    //	リストのタイトル
    //----------------------------------
    /// <summary>
    /// クルーリストのタイトル文言.
    /// </summary>
    void SetTitle(string sort_condition = "")
    {
        // The parameter is not read; the title is always the same localized text.
        m_crew_title.text = Localization.Get("CREW_SET_HAVE_CREW");
    }

    //----------------------------------
    //	クルーのリストの表示
    //----------------------------------
    void SetCrewList()
    {
        // The list will call SelectCrew on each click.
        m_crew_list.Setup(this.SelectCrew);
        // The argument equals m_sort_value, so onSortChange always returns at its equality check;
        // this call never sorts and never reads m_sort_condition_dic, which is not yet built on
        // the first Setup.
        onSortChange(m_sort_value);
    }

    /// <summary>
    /// クルーリストのクルーを選択時呼ばれる関数.
    /// </summary>
    void SelectCrew(CrewSettingCrewList.CrewListIcon crew_icon)
    {
        //タップしたのが選択中のクルーだったら、クルー情報を閉じる
        //違う場合はクルー情報を更新する。
        if (m_sell_part.m_select_mode == CrewSellPart.SelectMode.None)
        {
            // Acts as a toggle: a different crew opens or refreshes the panel, and the selected
            // crew closes it; the dialog is closed either way.
            if (crew_icon.UserData.user_crew_id != SelectedUserCrewID)
            {
                OpenCrewInfo(crew_icon.UserData.user_crew_id);
                CrewSettingWindow.Instance.Dialog.Close();
            }
            else
            {
                CloseCrewInfo();
                CrewSettingWindow.Instance.Dialog.Close();
            }
        }
        else if (m_sell_part.m_select_mode == CrewSellPart.SelectMode.Sell)
        {
            // The bound CrewIcon is passed; the click came from a visible icon, which
            // ScrollInEvent has bound.
            m_sell_part.SelectCrewIcon(crew_icon.icon);
        }
    }

    //----------------------------------
    //	クルー情報
    //----------------------------------

    public void OpenCrewInfo(long user_crew_id)
    {
        // The id is stored before the panel is filled, because SetButton reads it when called with
        // no argument.
        SelectedUserCrewID = user_crew_id;
        PlayAnimCrewInfo(true);
        SetCrewInfo(user_crew_id);
        // The background effect stays hidden, and its Animation is not played on a normal open.
        SetEff(false);
    }

    public void CloseCrewInfo()
    {
        // Clears both the stored id and the list's selection numbers, so nothing stays highlighted
        // after closing.
        SelectedUserCrewID = 0;
        PlayAnimCrewInfo(false);
        m_crew_list.SelectOpt.OnClearClicked(null);
    }

    void SetCrewInfo(long user_crew_id)
    {
        SetCrewName(user_crew_id);   //クルー名
        SetButton(user_crew_id);     //ボタン
        m_crew_skill_bonus.SetCrewBonus(user_crew_id);    //スキルボーナス
    }

    void SetCrewName(long user_crew_id)
    {
        // An id that is not in the user's crews, such as 0, shows the not-set text.
        if (UserDataManager.Crews.ContainsKey(user_crew_id))
        {
            m_crew_name.text = UserDataManager.Crews[user_crew_id].name;
        }
        else
        {
            m_crew_name.text = Localization.Get("CREW_SET_NOT_SET");
        }
    }

    public void SetButton(long user_crew_id = -1)
    {
        // A negative value, including the default of -1, means the current selection is used.
        if (user_crew_id < 0)
        {
            user_crew_id = this.SelectedUserCrewID;
        }
        SetReinforceButton(user_crew_id);
        SetFireButton(user_crew_id);
        SetSettingButton(user_crew_id);
    }

    /// <summary>
    /// 強化ボタンの設定.
    /// </summary>
    void SetReinforceButton(long user_crew_id)
    {
        //ボタンの文言を設定
        m_reinforce_label.text = Localization.Get("CREW_SET_REINFORCE");
        //ボタンの状態を設定
        bool enabled = false;
        if (UserDataManager.Crews.ContainsKey(user_crew_id))
        {
            // Enabled only when the crew's level is below the maximum that
            // CrewUtil.GetCrewMaxLevel returns for an argument of 1; an unknown id leaves the
            // button disabled.
            int crew_max_level = CrewUtil.GetCrewMaxLevel(1);
            if (UserDataManager.Crews[user_crew_id].level < crew_max_level)
            {
                enabled = true;
            }
        }
        m_reinforce_button.isEnabled = enabled;
    }

    /// <summary>
    /// クビボタンの設定.
    /// </summary>
    void SetFireButton(long user_crew_id)
    {
        m_fire_label.text = Localization.Get("CREW_SET_FIRE");

        bool is_enabled = true;
        // The fire button is enabled for every crew, including when none is selected.
        m_fire_button.isEnabled = is_enabled;
    }

    /// <summary>
    /// 配置ボタンの設定.
    /// </summary>
    void SetSettingButton(long user_crew_id)
    {
        m_set_label.text = Localization.Get("CREW_SET_SETTING_BUTTON");

        bool is_enabled = true;

        //自分がまだ乗組員を指定していなかったら、余ってるかどうかを調べる。
        if (CrewSettingWindow.Instance.HeroPart.SelectedUserCrewID == 0)
        {
            // Reached when the hero part has no crew selected; the button is then enabled only if
            // the hero has a free slot, so 2 crews in 3 slots enables it and 3 of 3 disables it.
            SvUserHeroData UserHero = UserDataManager.Heroes[CrewSettingWindow.Instance.SelectedUserHeroID];
            SvSoldierTeamObj UserSoldier = UserDataManager.Soldiers[CrewSettingWindow.Instance.SelectedUserHeroID];
            is_enabled = UserSoldier.crew_list.Length < UserHero.slot_num;
        }
        // Combined with the rental check by AND, so either condition can disable the button.
        is_enabled &= HeroUtil.CanCrewSettingIfRental(CrewSettingWindow.Instance.SelectedUserHeroID);

        m_set_button.isEnabled = is_enabled;
    }

    //----------------------------------
    //	 クルーの並び替えの設定
    //----------------------------------
    /// <summary>
    /// クルーの並び替えのリストを設定.
    /// </summary>
    void CreateSortList()
    {
        // Must run first, because it builds m_sort_title and the index map that the sort button
        // and onSortChange use.
        SetCanUseCondition();
        m_sort_button.CreateSortList(this.onSortChange, m_sort_title);
    }

    /// <summary>
    /// ソートを行う条件の設定.
    /// </summary>
    void SetCanUseCondition()
    {
        var list = new List<string>();
        m_sort_condition_dic = new Dictionary<int, int>();
        // Enum values are treated as running from 0 up to the number of names, since each loop
        // index is cast to the enum.
        int last = System.Enum.GetValues(typeof(SortListCrew.CrewSortCondition)).Length;
        for (int i = 0; i < last; ++i)
        {
            // A condition with no case in the switch stays hidden; skill-effect conditions are
            // shown only when CrewUtil reports that effect as valid.
            bool can_show = false;
            switch ((SortListCrew.CrewSortCondition)i)
            {
                case SortListCrew.CrewSortCondition.SORT_CONDITTON_CREW_GOT:
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_TYPE:
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_LEVEL:
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_RARITY:
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_HP:
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_ATTACK:
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_FIRE_SKILL:
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_FIRE_INTERVAL:
                    can_show = true;
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_HP_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.HP_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_ATTACK_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.ATTACK_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_CANNON_SKILL_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.CANNON);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_CANNON_INTERVAL_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.CANNON_INTERVAL);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_SHIP_ATTACK_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.SHIP_ATTACK_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_SOLDIER_ATTACK_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.SOLDIER_ATTACK_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_MONSTER_ATTACK_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.MONSTER_ATTACK_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_SHIP_DEFENSE_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.SHIP_DEFENSE_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_SOLDIER_DEFENSE_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.SOLDIER_DEFENSE_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_MONSTER_DEFENSE_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.MONSTER_DEFENSE_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_SKILL_INTERVAL_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.SKILL_INTERVAL_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_MOVE_SPEED_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.MOVE_SPEED_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_SWIM_SPEED_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.SWIM_SPEED_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_CRITICAL_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.CRITICAL_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_EXP_UP:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.EXP_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_PARALYSIS_RESIST:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.PARALYSIS_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_POISON_RESIST:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.POISON_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_DEBUFF_RESIST:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.DEBUFF_UP);
                    break;
                case SortListCrew.CrewSortCondition.SORT_CONDITION_CREW_CHAIN_HEAL:
                    can_show = CrewUtil.IsValidSkillEffect(CrewUtil.CrewSkillEffect.CHAIN_HEAL_UP);
                    break;
            }
            if (can_show)
            {
                // The title is the enum name, and the map records its list position; if the values
                // 0, 1 and 3 pass and 2 does not, the map becomes {0:0, 1:1, 2:3}.
                list.Add(((SortListCrew.CrewSortCondition)i).ToString());
                m_sort_condition_dic.Add(list.Count - 1, i);
            }
        }
        m_sort_title = list.ToArray();
    }

    //----------------------------------
    //	クルーの数
    //----------------------------------
    void SetCrewCount()
    {
        string crew_number = Localization.Get("CREW_SET_CREW_COUNT");
        int unset_crew_number = CrewUtil.GetUnsetCrewCount();
        int crew_max = UserDataManager.Param.crew_max;
        // The localized text is a format string filled with the count of crews with no assignment
        // and crew_max, in that order.
        m_crew_count.text = string.Format(crew_number, unset_crew_number, crew_max);
    }

    //----------------------------------
    // クルー情報表示アニメーション
    //----------------------------------
    /// <summary>
    /// クルー情報表示のアニメーションを再生する.
    /// </summary>
    /// <param name="forward">If set to <c>true</c> forward.falseで戻る。</param>
    void PlayAnimCrewInfo(bool forward)
    {
        //アニメーション中の時、一連の動作が出来上がるまで待つ
        if (m_crew_info.GetComponent<Animation>().isPlaying)
        {
            // Only the first request made during the animation is stored; later calls return
            // without changing m_wait_forward, so the first direction asked for is the one that
            // plays.
            if (m_proc.Func == null)
            {
                m_wait_forward = forward;
                m_proc.Func = WaitAnimation;
            }
            return;
        }

        // Both tweens always play in the same direction.
        m_tween_alpha.Play(forward);
        m_tween_pos.Play(forward);
    }

    void WaitAnimation()
    {
        // Called each frame through m_proc until the Animation stops.
        if (m_crew_info.GetComponent<Animation>().isPlaying)
        {
            return;
        }

        // Func is cleared before the replay, so PlayAnimCrewInfo does not treat its own call as
        // already waiting.
        m_proc.Func = null;
        PlayAnimCrewInfo(m_wait_forward);
    }

    //----------------------------------
    // エフェクト
    //----------------------------------
    public void SetEff(bool active)
    {
        m_info_eff.gameObject.SetActive(active);

        if (active)
        {
            // This is the Animation that PlayAnimCrewInfo and IsPlayingAnimation wait for.
            m_crew_info.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// 選択枠を出すかどうか.
    /// </summary>
    public void SetSelectFrame(bool active)
    {
        m_select_frame.gameObject.SetActive(active);
    }

    /// <summary>
    /// 選択中のクルーの周りに枠をつける
    /// </summary>
    /// <param name="user_crew_id">User crew id.</param>
    public void SetSelectFrameCrew(long user_crew_id = -1)
    {
        // 対象クルーに枠をつける。
        foreach (var crew in m_crew_list.Crews)
        {
            // Every wrapper is updated, so at most the matching crew has a frame; with the default
            // of -1, every frame is removed.
            if (crew.UserData.user_crew_id == user_crew_id)
            {
                crew.SelectedFrame = true;
            }
            else
            {
                crew.SelectedFrame = false;
            }
        }

        // -1以外は、あたり判定を停止して、他のクルーの選択を出来なくする
        if (user_crew_id != -1)
        {
            // With a crew framed, scrolling is turned off only when the content does not need
            // vertical movement; passing -1 always turns it back on.
            if (!m_crew_list.ScrollView.shouldMoveVertically)
            {
                m_crew_list.ScrollView.enabled = false;
            }
        }
        else
        {
            m_crew_list.ScrollView.enabled = true;
        }
    }
    #region sortCallback

    /// <summary>
    /// ソートボタンを押した際、呼ばれる
    /// </summary>
    /// <param name="i"></param>
    private void onSortChange(int i)
    {
        // Choosing the index already in use does nothing; any other index is converted to a sort
        // condition value through the map.
        if (i == m_sort_value)
        {
            return;
        }
        m_sort_value = i;
        m_crew_list.Sort(m_sort_condition_dic[m_sort_value]);
    }

    #endregion

    //----------------------------------
    // クルー情報関連のボタンイベント
    //----------------------------------
    /// <summary>
    /// クルー情報閉じるボタン.
    /// </summary>
    void OnInfoCloseButton(GameObject go)
    {
        if (IsPlayingAnimation)
        {
            return;
        }
        SeManager.PlayCancel();
        CloseCrewInfo();
        CrewSettingWindow.Instance.Dialog.Close();
    }

    /// <summary>
    /// クルー強化ボタンの処理.
    /// </summary>
    void OnReinforceButton(GameObject go)
    {
        if (IsPlayingAnimation)
        {
            return;
        }
        // Also blocked while the hero preview is fading.
        if (CrewSettingWindow.Instance.HeroPart.Preview.IsFading)
        {
            return;
        }
        if (UserDataManager.Crews.ContainsKey(SelectedUserCrewID))
        {
            SeManager.PlaySelect();

            //強化後のボーナスの表示
            m_crew_skill_bonus.SetCrewBonusNextPlus(m_select_user_crew_id);

            // The closure reads m_select_user_crew_id when the dialog closes rather than when it
            // opens, and restores the normal bonus after the reinforce preview.
            System.Action ReinforceClose = () =>
            {
                m_crew_skill_bonus.SetCrewBonus(m_select_user_crew_id);
            };

            CrewSettingWindow.Instance.Dialog.OpenReinforceFreeCrew(SelectedUserCrewID);

            // The close event is set after the dialog opens and replaces any handler set before
            // it.
            CrewSettingWindow.Instance.Dialog.CloseEvent = ReinforceClose;
        }
    }

    /// <summary>
    /// クルークビボタンの処理.
    /// </summary>
    /// <param name="go">GameObject.</param>
    void OnFireButton(GameObject go)
    {
        if (IsPlayingAnimation)
        {
            return;
        }
        if (UserDataManager.Crews.ContainsKey(SelectedUserCrewID))
        {
            SeManager.PlaySelect();
            // Passes a single crew to the sell part's confirm flow as a one-element array.
            m_sell_part.SellConfirm(new long[] { SelectedUserCrewID });
        }
    }

    /// <summary>
    /// クルー配置ボタンの処理.
    /// </summary>
    /// <param name="go">GameObject.</param>
    void OnSettingButton(GameObject go)
    {
        if (IsPlayingAnimation)
        {
            return;
        }
        SeManager.PlaySelect();
        CrewSettingWindow.Instance.Dialog.OpenSetCrew(SelectedUserCrewID);
    }

    public CrewIcon GetTutorialCrewIcon()
    {
        foreach (CrewSettingCrewList.CrewListIcon crew in m_crew_list.Crews)
        {
            // Returns the first listed crew that is bound to a visible icon, or null if no bound
            // icon has a nonzero id.
            if (crew.UserData.user_crew_id != 0 && crew.icon != null)
            {
                return crew.icon;
            }
        }
        return null;
    }
    /// <summary>
    /// チュートリアルイベントのために追加。
    /// UIButtonをクリックしないようにするため。
    /// </summary>
    public UIButton GetSetButton()
    {
        return m_set_button;
    }
    /// <summary>
    /// チュートリアルイベントのために追加。
    /// UIButtonをクリックしないようにするため。
    /// </summary>
    public void TutorialSealedButtons()
    {
        // Disables the colliders of the sort and sell buttons and of the icons bound now; crews
        // out of view have no icon to change.
        m_sort_button.gameObject.GetComponent<Collider>().enabled = false;
        m_sell_part.MultiSelectButton.GetComponent<Collider>().enabled = false;
        m_sell_part.AutoSelectButton.GetComponent<Collider>().enabled = false;
        foreach (CrewSettingCrewList.CrewListIcon crew in m_crew_list.Crews)
        {
            if (crew.icon != null)
            {
                crew.icon.gameObject.GetComponent<Collider>().enabled = false;
            }
        }
    }
    /// <summary>
    /// チュートリアルイベントのために追加。
    /// UIButtonをクリックしないようにするため。
    /// </summary>
    public void TutorialReleaseButtons()
    {
        // Turns back on the same colliders, again only for icons bound at the time of the call.
        m_sort_button.gameObject.GetComponent<Collider>().enabled = true;
        m_sell_part.MultiSelectButton.GetComponent<Collider>().enabled = true;
        m_sell_part.AutoSelectButton.GetComponent<Collider>().enabled = true;
        foreach (CrewSettingCrewList.CrewListIcon crew in m_crew_list.Crews)
        {
            if (crew.icon != null)
            {
                crew.icon.gameObject.GetComponent<Collider>().enabled = true;
            }
        }
    }
}
