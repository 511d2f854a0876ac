/*
 * Fills the crew and item section of the battle result when it starts. Create runs the steps in a
 * fixed order. SetList must run first, because SetLabel and SetItemList read the reward list it
 * filters. Then the labels and crew capacity message, crew icons, skill campaign banner, item
 * icons and campaign banners are set. Last, a dialog opens if an item reached its holding limit in
 * this battle. Data comes from GameWork.s_btl_result_data and from the owner's m_old_items, which
 * are compared with the current user item data.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIResultItem : MonoBehaviour
{
    /// <summary>
    /// Scrolling stays enabled only when at least this many icons are created; 5 crews are below 6,
    /// so the crew scroll view is turned off.
    /// </summary>
    private const int SCROLL_LIST_COUNT_CREW = 6;
    private const int SCROLL_LIST_COUNT_ITEM = 13;
    public UIResult m_owner;
    public GameObject m_get_crew_grid;
    public UIResultGetCrew[] m_get_crew_obj_list;
    public UILabel m_get_crew_label;
    public UILabel m_crew_count_label;
    public UILabel m_no_crew_label;
    public GameObject[] m_get_crew_no_disable;
    
    public GameObject m_get_item_grid;
    public UILabel m_get_item_label;
    public UIResultGetItem[] m_get_item_obj_list;
    public GameObject[] m_get_item_no_disable;
    public UILabel m_no_item_label;

    public GameObject m_campaign_crew_obj;
    public UILabel m_campaign_crew_label;
    public GameObject[] m_campaign_item_obj;
    public GameObject[] m_campaign_item_obj_top;
    public UILabel[] m_campaign_item_label;
    public UILabel[] m_campaign_item_label_top;
    public UISprite[] m_campaign_item_bg;
    public UISprite[] m_campaign_item_bg_top;
    public UILabel[] m_campaign_item_title;
    public UILabel[] m_campaign_item_title_top;

    public UIScrollView m_scroll_view_crew;
    public UIScrollView m_scroll_view_item;

    public GameObject m_campaign_skill_obj;
    public UILabel m_campaign_skill_label;
    public int m_campaign_skill_personal_id = 0;

    private List<SvQuestRewardData> m_get_reward_list;
    private DialogBase m_currentOpenDialog = null;
    private SvCampaignData[] m_campaign_data_item;
    private SvCampaignData[] m_campaign_data_item_top;

    /// <summary>
    /// Background sprite names for the campaign banners: the first is used for normal campaigns,
    /// the second when the campaign is a guild command.
    /// </summary>
    private string CAMPAIGN_NORMAL_SPR = "campaign_bg_04";
    private string CAMPAIGN_COMMAND_SPR = "guild_campaign_bg_04";

    // Use this for initialization
    private void Start()
    {
        this.Create();
    }

    private void OnDestory()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void Create()
    {
        this.SetList();
        this.SetLabel();
        this.SetCrewList();
        this.SetSkillCampaign();
        this.SetItemList();
        this.SetCampaign();

        if (this.IsOpenCorrectDialog())
        {
            this.OpenCorrectDialog();
        }
    }

    private void SetList()
    {
        //手に入れた全アイテムを取得
        SvQuestRewardData[] temp_list = GameWork.s_btl_result_data.result_data.rewards;
        //表示するの処理担当
        this.m_get_reward_list = new List<SvQuestRewardData>();
        // Returning here still leaves an empty list, so later steps can use Count even when the
        // result has no rewards.
        if (temp_list == null)
        {
            return;
        }
        for (int i = 0; i < temp_list.Length; i++)
        {
            //カテゴリーで分けてる
            ClItemData item_data = DataTableManager.GetData<ClItemData>(temp_list[i].reward_data.category);
            // The item table is looked up by the reward's category, and only rewards whose
            // result_item_type is ITEM are kept. Every other reward is left out of the item list.
            if (item_data.result_item_type != RESULT_ITEM_TYPE.ITEM)
            {
                continue;
            }
            this.m_get_reward_list.Add(temp_list[i]);
        }
    }

    private void SetLabel()
    {
        if (GameWork.s_btl_result_data.result_data.crews.Length > 0)
        {
            this.m_get_crew_label.text = Localization.Get("RESULT_GET_CREW");
            this.m_no_crew_label.gameObject.SetActive(false);
        }
        else
        {
            this.m_get_crew_label.text = string.Empty;
            this.m_no_crew_label.gameObject.SetActive(true);
        }
        if (this.m_get_reward_list.Count > 0)
        {
            this.m_get_item_label.text = Localization.Get("RESULT_GET_ITEM");
            this.m_no_item_label.gameObject.SetActive(false);
        }
        else
        {
            this.m_get_item_label.text = string.Empty;
            this.m_no_item_label.gameObject.SetActive(true);
        }
        //クルーの最大値にするかどうか
        int user_crew_num = CrewUtil.GetUnsetCrewCount();
        int user_crew_max = UserDataManager.Param.crew_max;
        // The value passed is the free crew space, crew_max minus the current count; 97 of 100
        // passes 3.
        bool has_crew_enough = this.SetCrewRemain(user_crew_max - user_crew_num);
        // クルー確認時の文字列変更
        string count_crew = Localization.Get("RESULT_CREW_COUNT") + user_crew_num + "/" + user_crew_max;
        // The count text is colored only when SetCrewRemain reported a warning.
        if (has_crew_enough)
        {
            ColorCode.ApplyColor_String(ref count_crew, ColorType.LessResource);
        }
        this.m_crew_count_label.text = count_crew;
    }

    /// <summary>クルーの残り数に応じたメッセージ表示</summary>
    private bool SetCrewRemain(int d_crew_count)
    {
        string message = string.Empty;
        bool display = false;
        // Free space of 0 or less shows the over-limit message, and 1 to 4 shows the remaining
        // count, so 3 gives the remain message with 3. At 5 or more the message stays empty and
        // the method returns false, though Add is still called with that empty string.
        if (d_crew_count <= 0)
        {
            message = Localization.Get("RESULT_CREW_GET_OVER");
            display = true;
        }
        else if (d_crew_count < 5)
        {
            message = Localization.Get("RESULT_CREW_GET_REMAIN");
            message = message.Replace("{0}", d_crew_count.ToString());
            display = true;
        }

        SingletonBase<UIInstantMessage>.Instance.Add(message);
        return display;
    }

    private void SetCrewList()
    {
        int crews = GameWork.s_btl_result_data.result_data.crews.Length;
        if (crews <= 0)
        {
            for (int i = 0; i < this.m_get_crew_no_disable.Length; ++i)
            {
                if (this.m_get_crew_no_disable[i] != null)
                {
                    this.m_get_crew_no_disable[i].SetActive(false);
                }
            }
        }
        else
        {
            // The inspector array is replaced by one sized to the crews earned.
            this.m_get_crew_obj_list = new UIResultGetCrew[crews];
            for (int i = 0; i < crews; i++)
            {
                CrewIcon crew_icon = CrewIcon.Create();
                // The result component is added at runtime to each new icon. After parenting, its
                // scale and position are reset so it sits at the grid origin with unit scale.
                this.m_get_crew_obj_list[i] = crew_icon.gameObject.AddComponent<UIResultGetCrew>();
                this.m_get_crew_obj_list[i].m_crew_icon = crew_icon;
                this.m_get_crew_obj_list[i].SetCrewData(
                    GameWork.s_btl_result_data.result_data.crews[i]);
                this.m_get_crew_obj_list[i].transform.parent = this.m_get_crew_grid.transform;
                this.m_get_crew_obj_list[i].transform.localScale = Vector3.one;
                this.m_get_crew_obj_list[i].transform.localPosition = Vector3.zero;
                crew_icon.Extend_TouchInfoFrame();
            }

            if (crews < SCROLL_LIST_COUNT_CREW)
            {
                this.m_scroll_view_crew.enabled = false;
            }
        }
    }

    private void SetItemList()
    {
        //要素がない場合削除
        if (this.m_get_reward_list.Count <= 0)
        {
            for (int num = 0; num < this.m_get_item_no_disable.Length; ++num)
            {
                if (this.m_get_item_no_disable[num] != null)
                {
                    this.m_get_item_no_disable[num].SetActive(false);
                }
            }
        }
        else
        {
            SvQuestRewardData[] temp_list = this.m_get_reward_list.ToArray();
            int items = temp_list.Length;
            this.m_get_item_obj_list = new UIResultGetItem[items];
            for (int i = 0; i < items; i++)
            {
                ItemIcon item_icon = IconBase.Create<ItemIcon>(IconType.ItemRtsResult);
                this.m_get_item_obj_list[i] = item_icon.gameObject.AddComponent<UIResultGetItem>();
                // Each item component gets this script as its owner before its data is set, and
                // the reward's param goes in as the second argument.
                this.m_get_item_obj_list[i].m_owner = this;
                this.m_get_item_obj_list[i].m_item_icon = item_icon;
                this.m_get_item_obj_list[i].gameObject.transform.parent = this.m_get_item_grid.transform;
                this.m_get_item_obj_list[i].gameObject.transform.localScale = Vector3.one;
                this.m_get_item_obj_list[i].gameObject.transform.localPosition = Vector3.zero;
                this.m_get_item_obj_list[i].SetItemData(
                    temp_list[i],
                    temp_list[i].reward_data.param);
                item_icon.Extend_TouchInfoFrame();
            }

            if (items < SCROLL_LIST_COUNT_ITEM)
            {
                this.m_scroll_view_item.enabled = false;
            }
        }
    }

    private void OpenCorrectDialog()
    {
        // Only one dialog is kept at a time. The reply callback clears the field, so a new dialog
        // can open after the first closes, and CloseDlialog does nothing once it is gone.
        if (this.m_currentOpenDialog == null)
        {
            System.Action<WindowResponse.Reply> action = delegate(WindowResponse.Reply rep)
            {
                m_currentOpenDialog = null;
            };
            // When m_old_items has no key 0, the dialog keeps the text it opened with; otherwise
            // its {0} is replaced by that item's name.
            this.m_currentOpenDialog = DialogMessage.Open(DIALOG_KIND.RESULT_CORRECT, null, action);

            // アイテム所持上限に達したアイテムは一つだけであることが前提
            if (this.m_owner.m_old_items.ContainsKey(0))
            {
                SvItemData old_item_data = this.m_owner.m_old_items[0];
                string item_name = ItemUtil.GetItemName(old_item_data.category, old_item_data.id);
                string text = this.m_currentOpenDialog.m_text.text.Replace("{0}", item_name);
                this.m_currentOpenDialog.SetTexts(DialogBase.Type.Confirm, text, Localization.Get("DIALOG_TITLE_RESULT_CORRECT"), Localization.Get("DIALOG_BUTTON_OK"), string.Empty, NGUIText.Alignment.Left);
            }
        }
    }

    public void CloseDlialog()
    {
        if (this.m_currentOpenDialog != null)
        {
            // This does not reset m_currentOpenDialog itself; that happens in the reply callback
            // set when the dialog opened.
            this.m_currentOpenDialog.Close();
        }
    }

    private bool IsOpenCorrectDialog()
    {
        // アイテム所持上限に達したときのダイアログ表示
        for (int i = 0; i < this.m_owner.m_old_items.Count; i++)
        {
            // Keys 0 to Count-1 are checked, and any missing key is skipped.
            if (this.m_owner.m_old_items.ContainsKey(i))
            {
                SvItemData old_item_data = this.m_owner.m_old_items[i];
                // Items no longer found in user data are skipped.
                SvItemData new_item_data = UserDataManager.GetItemData(old_item_data.category, old_item_data.id);

                if (new_item_data != null)
                {
                    int item_max = ItemUtil.GetItemMax(new_item_data.category, new_item_data.id);

                    // True only when the count changed and crossed the limit in this battle. With
                    // a limit of 99, 95 before and 99 now returns true, while 99 before and 99 now
                    // does not.
                    if (old_item_data.num != new_item_data.num && old_item_data.num < item_max && new_item_data.num >= item_max)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //誰かが戦闘キャンペーンをしていたらキャンペーンをここに呼び出す。
    private void SetCampaign()
    {
        // Slots are filled in a fixed order: item drop, ship drawing drop, wanted poster drop,
        // then guaranteed drawing drop. Each check writes its out value into the current slot, but
        // the index only moves on a hit, so a miss's slot is reused by the next check. If only the
        // drawing and poster campaigns are active, slot 0 gets the drawing, slot 1 the poster, and
        // index ends at 2.
        this.m_campaign_data_item = new SvCampaignData[this.m_campaign_item_obj.Length];
        int index = 0;
        //キャンペーンアイテム
        if(CampaignUtil.IsBattleCampaign(out this.m_campaign_data_item[index],
            CampaignTypeDef.QUEST_ITEM_DROP_RATE))
        {
            ++index;
        }
        
        //キャンペーン設計図
        if (CampaignUtil.IsBattleCampaign(out this.m_campaign_data_item[index],
            CampaignTypeDef.QUEST_SHIP_DRAWING_DROP_RATE))
        {
            ++index;
        }
        //キャンペーン手配書
        if (CampaignUtil.IsBattleCampaign(out this.m_campaign_data_item[index],
            CampaignTypeDef.QUEST_HERO_WANTED_POSTER_DROP_RATE))
        {
            ++index;
        }
        //確定ドロップ
        if (index < this.m_campaign_item_obj.Length)
        {
            // This fourth check runs only if a slot is still free.
            if (CampaignUtil.IsBattleCampaign(out this.m_campaign_data_item[index],
            CampaignTypeDef.QUEST_SHIP_DRAWIING_DROP_INEVITABLY))
            {
                ++index;
            }
        }
        
        //アイテム戦闘キャンペーン
        int item_campaign = index;
        // Only the first index banners are activated and filled; the rest are not touched here.
        for (int i = 0; i < item_campaign; ++i)
        {
            this.m_campaign_item_obj[i].SetActive(true);
            string encode_text = this.m_campaign_data_item[i].text;
            var param = this.m_campaign_data_item[i].param1;
            // The campaign's param1 replaces {0} in its text.
            encode_text = encode_text.Replace("{0}", param.ToString());
            this.m_campaign_item_label[i].text = encode_text;
            //ギルドコマンドのときは色を変える
            if (this.m_campaign_data_item[i].is_guild_cmd == 1)
            {
                // An is_guild_cmd of 1 swaps the background sprite and title for the guild command
                // version; any other value uses the normal ones.
                this.m_campaign_item_bg[i].spriteName = this.CAMPAIGN_COMMAND_SPR;
                this.m_campaign_item_title[i].text = Localization.Get("COMMON_COMMAND_LABEL");
            }
            else
            {
                this.m_campaign_item_bg[i].spriteName = this.CAMPAIGN_NORMAL_SPR;
                this.m_campaign_item_title[i].text = Localization.Get("COMMON_CAMPAIN_LABEL");
            }
        }

        //クルー用戦闘キャンペーン
        index = 0;
        // The crew banners follow the same fill rule with two checks: high-rarity crew drop first,
        // then crew drop.
        this.m_campaign_data_item_top = new SvCampaignData[this.m_campaign_item_obj_top.Length];
        //キャンペーンレアクルー
        if (CampaignUtil.IsBattleCampaign(out this.m_campaign_data_item_top[index],
            CampaignTypeDef.QUEST_HIGH_RARITY_CREW_DROP_RATE))
        {
            ++index;
        }

        //キャンペーンクルー
        if (CampaignUtil.IsBattleCampaign(out this.m_campaign_data_item_top[index],
            CampaignTypeDef.QUEST_CREW_DROP_RATE))
        {
            ++index;
        }

        //クルー戦闘キャンペーン
        int crew_campaign = index;
        for (int j = 0; j < crew_campaign; ++j)
        {
            this.m_campaign_item_obj_top[j].SetActive(true);
            string encode_text = this.m_campaign_data_item_top[j].text;
            var param = this.m_campaign_data_item_top[j].param1;
            encode_text = encode_text.Replace("{0}", param.ToString());
            this.m_campaign_item_label_top[j].text = encode_text;
            //ギルドコマンドのときは色を変える
            if (this.m_campaign_data_item_top[j].is_guild_cmd == 1)
            {
                this.m_campaign_item_bg_top[j].spriteName = this.CAMPAIGN_COMMAND_SPR;
                this.m_campaign_item_title_top[j].text = Localization.Get("COMMON_COMMAND_LABEL");
            }
            else
            {
                this.m_campaign_item_bg_top[j].spriteName = this.CAMPAIGN_NORMAL_SPR;
                this.m_campaign_item_title_top[j].text = Localization.Get("COMMON_CAMPAIN_LABEL");
            }
        }
    }

    private void SetSkillCampaign()
    {
        string skill_campaign_message = GameWork.s_btl_result_data.result_data.event_effect_msg;

        if(!string.IsNullOrEmpty(skill_campaign_message))
        {
            // The banner is only ever turned on here; with a null or empty message it stays as the
            // prefab set it.
            this.m_campaign_skill_obj.SetActive(true);

            this.m_campaign_skill_label.text = skill_campaign_message;
        }
    }

    /// <summary>
    /// Checks only the filtered item rewards, so SetList must have run first. It returns true on
    /// the first reward whose category equals the value tested below.
    /// </summary>
    private bool GotSpecificEffectTargetItem()
    {
        for(int i = 0; i < this.m_get_reward_list.Count; ++i)
        {
            SvItemData item_data = this.m_get_reward_list[i].reward_data;
            
            if(item_data.category == 32)
            {
                return true;
            }
        }

        return false;
    }
}
