/*
 * Models one map area: its hubs, the courses between them, and the scene objects built for it.
 * TextRead or the long constructor fills the static data. Open marks the area usable, and
 * CalcProductResources, SetBadge, SetBalloon and SetupDisableObject do nothing until it is open.
 * LoadBG instantiates the area model and must run before SetupDisableObject, which looks up hidden
 * children in that model; EnableDisabledMapObject later reveals them. LoadObjects creates hub
 * icons and course lines and records the course that ends at the terminate hub. Clear resets the
 * per-session state here and in every hub and course, leaving the loaded data as it is.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class MapArea :
IdRecord{
    //hub
    public const int TERMINATE_HUB_ID = 65535;

    //area
    //clearには含めない
    //サーバから読み込む
    private int m_id;
    private int m_title_id;
    private string m_model_name;
    private float m_width;
    private int m_hub_num;
    private MapHub[] m_hubs;
    private int m_course_num;
    private MapCourse[] m_courses;
    /// <summary>
    /// Set by LoadObjects and null until then.
    /// </summary>
    private MapCourse m_terminate_course = null;
    private string m_prologue;
    private string m_epilogue;
    private string m_bgm;
    private string m_banner;
    private GameObject m_map_object;
    private int m_hero_id;

    /// <summary>
    /// Set once product totals have been computed, either by CalcProductResources or by the
    /// quest-data fallback. Clear resets it so the next product getter recomputes.
    /// </summary>
    private bool m_is_product_calcurated;
    private int m_product_gold;
    private int m_product_food;

    private bool m_is_open;

    /// <summary>
    /// Names of up to three model children that SetupDisableObject hides. The object slots below
    /// match these names index for index and stay null until SetupDisableObject finds a matching
    /// child.
    /// </summary>
    private string[] m_disable_object_name = new string[3];
    private GameObject[] m_disable_object = new GameObject[3];

    public MapArea()
        : base(null)
    {
    }

    /// <summary>
    /// Hub and course counts come from the array lengths, so both arrays must be non-null. The
    /// three hidden-object names fill slots 0 to 2 in order, and the area starts closed.
    /// </summary>
    public MapArea(
        int id_,
        int title_id_,
        string model_name_,
        float width_,
        MapHub[] hubs_,
        MapCourse[] courses_,
        string prologue_,
        string epilogue_,
        string bgm_,
        string disable_object1,
        string disable_object2,
        string disable_object3,
        string disable_object4,
        string banner_,
        int hero_id)
        : base(new IdKey(id_))
    {
        m_id = id_;
        m_title_id = title_id_;
        m_model_name = model_name_;
        m_width = width_;
        m_hubs = hubs_;
        m_hub_num = m_hubs.Length;
        m_courses = courses_;
        m_course_num = m_courses.Length;
        m_prologue = prologue_;
        m_epilogue = epilogue_;
        m_bgm = bgm_;
        m_disable_object_name[0] = disable_object1;
        m_disable_object_name[1] = disable_object2;
        m_disable_object_name[2] = disable_object3;
        m_banner = banner_;
        m_hero_id = hero_id;
        m_is_open = false;
    }

    /// <summary>
    /// Resets the production totals, the open flag and the computed flag, then clears each hub and
    /// course. Ids, names, the model and the hidden-object references are kept.
    /// </summary>
    public void Clear()
    {
        m_product_gold = 0;
        m_product_food = 0;
        m_is_open = false;
        m_is_product_calcurated = false;
        foreach (MapHub hub in m_hubs)
        {
            hub.Clear();
        }
        foreach (MapCourse course in m_courses)
        {
            course.Clear();
        }
    }

    /// <summary>
    /// Writes fields in a fixed order that TextRead must mirror exactly. Each hub and course list
    /// is preceded by its count so the reader can size its arrays. Changing the order here without
    /// the same change in TextRead misaligns every later value.
    /// </summary>
    public override void TextWrite(TextWriter tw)
    {
        base.TextWrite(tw);
        tw.WriteInt32(m_id);
        tw.WriteInt32(m_title_id);
        tw.WriteString(m_model_name);
        tw.WriteFloat(m_width);
        tw.WriteInt32(m_hub_num);
        for (int j = 0; j < m_hub_num; j++)
        {
            m_hubs[j].TextWrite(tw);
        }
        tw.WriteInt32(m_course_num);
        for (int k = 0; k < m_course_num; k++)
        {
            m_courses[k].TextWrite(tw);
        }
        tw.WriteString(m_prologue);
        tw.WriteString(m_epilogue);
        tw.WriteString(m_bgm);
        tw.WriteString(m_disable_object_name[0]);
        tw.WriteString(m_disable_object_name[1]);
        tw.WriteString(m_disable_object_name[2]);
        tw.WriteString(m_banner);
        tw.WriteInt32(m_hero_id);
    }

    /// <summary>
    /// Reads in the same order TextWrite uses, creating fresh MapHub and MapCourse objects that
    /// each read their own fields. The open, production and loaded-object state is not part of the
    /// stream and keeps its current values.
    /// </summary>
    public override void TextRead(TextReader tr)
    {
        base.TextRead(tr);
        m_id = tr.ReadInt32();
        m_title_id = tr.ReadInt32();
        m_model_name = tr.ReadString();
        m_width = tr.ReadFloat();
        m_hub_num = tr.ReadInt32();
        m_hubs = new MapHub[m_hub_num];
        for (int i = 0; i < m_hub_num; i++)
        {
            m_hubs[i] = new MapHub();
            m_hubs[i].TextRead(tr);
        }
        m_course_num = tr.ReadInt32();
        m_courses = new MapCourse[m_course_num];
        for (int j = 0; j < m_course_num; j++)
        {
            m_courses[j] = new MapCourse();
            m_courses[j].TextRead(tr);
        }
        m_prologue = tr.ReadString();
        m_epilogue = tr.ReadString();
        m_bgm = tr.ReadString();
        m_disable_object_name[0] = tr.ReadString();
        m_disable_object_name[1] = tr.ReadString();
        m_disable_object_name[2] = tr.ReadString();
        m_banner = tr.ReadString();
        m_hero_id = tr.ReadInt32();
    }

    public bool IsOpen()
    {
        return m_is_open;
    }

    public void Open()
    {
        // An area with a null or empty model name stays closed, so every method gated on the open
        // flag keeps returning early for it.
        if(!string.IsNullOrEmpty(m_model_name))
        {
            m_is_open = true;
        }
    }

    public float GetWidth()
    {
        return m_width;
    }

    public string GetTitle()
    {
        return DataTableManager.GetText(m_title_id);
    }

    public string GetBGM()
    {
        return m_bgm;
    }

    /// <summary>
    /// An index at or past the hub count falls back to the first hub, so with 4 hubs GetHub(7)
    /// returns hub 0. A negative index is not caught.
    /// </summary>
    public MapHub GetHub(int index)
    {
        if (index >= m_hubs.Length)
        {
            return m_hubs[0];
        }
        return m_hubs[index];
    }

    /// <summary>
    /// Linear search by hub id. An unknown id yields 0, so GetHubFromID returns the first hub for
    /// it.
    /// </summary>
    public int GetHubIndexFromID(int id)
    {
        for (int i = 0; i < m_hubs.Length; i++)
        {
            if (m_hubs[i].GetID() == id)
            {
                return i;
            }
        }
        return 0;
    }

    public MapHub GetHubFromID(int id)
    {
        return m_hubs[GetHubIndexFromID(id)];
    }

    public int GetHubsCount()
    {
        return m_hubs.Length;
    }

    public MapCourse GetCourse(int index)
    {
        return m_courses[index];
    }

    public MapCourse[] GetCourses()
    {
        return m_courses;
    }

    /// <summary>
    /// Returns the first course that ends at the given hub index, is itself inactive and starts
    /// from an active hub, or null if none matches. course.m_start is used directly as an index
    /// into the hub array.
    /// </summary>
    public MapCourse GetCourseFromStartEnd(int end)
    {
        foreach (MapCourse course in m_courses)
        {
            if (course.m_end == end && course.GetActive() == false && m_hubs[course.m_start].GetActive())
            {
                return course;
            }
        }
        return null;
    }

    public int GetCoursesCount()
    {
        return m_courses.Length;
    }

    public int GetId()
    {
        return m_id;
    }

    public string GetPrologue()
    {
        return m_prologue;
    }

    public string GetEpilogue()
    {
        return m_epilogue;
    }

    public string GetBanner()
    {
        return m_banner;
    }

    /// <summary>
    /// Sums gold and food over active hubs only, replacing earlier totals. A closed area returns
    /// early and leaves both the totals and the computed flag unchanged.
    /// </summary>
    public void CalcProductResources()
    {
        if (m_is_open == false)
        {
            return;
        }
        m_product_food = 0;
        m_product_gold = 0;
        foreach (MapHub hub in m_hubs)
        {
            if (hub.GetActive())
            {
                m_product_gold += hub.GetProductGold();
                m_product_food += hub.GetProductFood();
            }
        }
        m_is_product_calcurated = true;
    }

    /// <summary>
    /// Fallback used by the product getters, and it runs whether or not the area is open. For each
    /// cleared quest in this area it takes the base quest's first cultivate id, skips zero, and
    /// adds that hub's gold and food from base data. The dictionary counts each cultivate id once,
    /// so two cleared quests that both name id 5 add hub 5's output a single time.
    /// </summary>
    private void CalcProductResourcesByQuestData()
    {
        m_product_food = 0;
        m_product_gold = 0;
        Dictionary<int, bool> verification_ids = new Dictionary<int, bool>();

        foreach(SvQuestAllData d in QuestUtil.GetUserQuestsByAreaAndHub(m_id, 0, false))
        {
            if (d.is_cleared == 1)
            {
                SvQuestData base_data = QuestUtil.GetBaseQuestByID(d.quest_id);
                int id = 0;
                id = base_data.cultivate_id1;

                if (id == 0){ continue; }
                if (verification_ids.ContainsKey(id)){ continue; }

                verification_ids[id] = true; //ベースクエストで地域の産物を回収しないといけない場合、地域一括受注だと重複で収得する可能性がある

                //産物収得                    
                SvMapHubData hub = BaseDataManager.GetMapHubData(m_id, id);

                m_product_food += hub.product_food;
                m_product_gold += hub.product_gold;
            }
        }
        m_is_product_calcurated = true;
    }

    /// <summary>
    /// Clears badges on every hub, active or not, and ignores the open flag, unlike SetBadge.
    /// </summary>
    public void BadgeClear()
    {
        foreach (MapHub hub in m_hubs)
        {
            hub.ClearBadge();
        }
    }

    /// <summary>
    /// Only active hubs of an open area get a badge.
    /// </summary>
    public void SetBadge()
    {
        if (m_is_open == false)
        {
            return;
        }
        foreach (MapHub hub in m_hubs)
        {
            if (hub.GetActive())
            {
                hub.SetBadge();
            }
        }
    }

    /// <summary>
    /// For each hub, scans its base quests in order and keeps one reward for the hub's balloon,
    /// passing null when none qualifies. A type 4 quest, or a type 99 quest whose best_point is not
    /// 3, replaces the current pick outright. Other quests replace it only when no higher-ranked
    /// category is already held, ranked 6 (hero id), 4 (ship list), 3 (win_gem, treasure hubs
    /// only), 20 (landmark), 18, then 17. The last two count only when area_done is true. For
    /// example, quests giving a landmark and then ships end with the ships, and the reverse order
    /// keeps the ships too.
    /// </summary>
    public void SetBalloon(bool area_done)
    {
        if (m_is_open == false)
        {
            return;
        }
        foreach (MapHub hub in m_hubs)
        {
            {
                List<SvQuestData> base_quests = QuestUtil.GetBaseQuestsByAreaAndHub(m_id, hub.GetID());
                SvItemData[] reward = null;
                foreach (var base_quest in base_quests)
                {
                    // quest is null when the user has no record for it. The type 4 branch requires
                    // a record, while most later branches treat a missing record as not cleared.
                    SvQuestAllData quest = QuestUtil.GetUserQuestByID(base_quest.id);
                    //完了/未クリアは非表示
                    if (quest != null && base_quest.type == 4 && quest.is_cleared == 0)
                    {
                        reward = new SvItemData[1];
                        reward[0] = new SvItemData();
                        reward[0].category = 6;
                        HeroPersonalData personal = BaseDataManager.GetHeroPersonalDataFromQuestID(base_quest.id);
                        // Picks the user's hero whose personal id matches the quest's hero. If
                        // none matches, the entry keeps its default id.
                        foreach (SvHeroData hero_user_data in BaseDataManager.GetBaseData().heroList.Values)
                        {
                            if (hero_user_data.personal_id == personal.m_personal_data.id)
                            {
                                reward[0].id = hero_user_data.id;
                                break;
                            }
                        }
                    }
                    else if (base_quest.win_ship_list != null && base_quest.win_ship_list.Length > 0 && (quest == null || quest.is_cleared == 0))
                    {
                        //船報酬
                        if (reward == null || reward[0].category != 6)
                        {
                            // The ship list becomes the pick unless a hero reward is already held,
                            // so a later ship quest replaces an earlier ship pick.
                            reward = new SvItemData[base_quest.win_ship_list.Length];
                            for (int i = 0; i < base_quest.win_ship_list.Length; i++)
                            {
                                reward[i] = new SvItemData();
                                reward[i].category = 4;
                                reward[i].id = base_quest.win_ship_list[i];
                            }
                        }
                    }
                    else if (MapHub.IsTreasure(hub.GetHubType()) && base_quest.win_gem != 0 && (quest == null || quest.is_cleared == 0))
                    {
                        //チケット報酬
                        if (reward == null || (reward[0].category != 6 && reward[0].category != 4))
                        {
                            reward = new SvItemData[1];
                            reward[0] = new SvItemData();
                            reward[0].category = 3;
                            reward[0].id = base_quest.win_gem;
                        }
                    }
                    else if (base_quest.win_landmark != 0 && (quest == null || quest.is_cleared == 0))
                    {
                        //ランドマーク報酬
                        if (base_quest.type != 3)
                        {
                            if (reward == null || (reward[0].category != 6 && reward[0].category != 4 && reward[0].category != 3))
                            {
                                reward = new SvItemData[1];
                                reward[0] = new SvItemData();
                                reward[0].category = 20;
                                reward[0].id = base_quest.win_landmark;
                            }
                        }
                    }
                    else if (base_quest.win_sp_item_kind == 18) //戦士の詩
                    {
                        // full_unlocked needs the user's item count to reach the hero's
                        // wanted_poster value and the hero to be marked as a story character. Only
                        // when it is false and area_done is true is a category 18 reward
                        // considered.
                        SvItemData sv_item_data = UserDataManager.GetItemData(base_quest.win_sp_item_kind, base_quest.win_sp_item_id);
                        SvHeroData sv_hero_data = CharaHero.GetSvHeroData(base_quest.win_sp_item_id);
                        HeroPersonalData hpd = BaseDataManager.GetHeroPersonalData(sv_hero_data.personal_id);
                        bool full_unlocked = sv_item_data != null && sv_item_data.total_num >= sv_hero_data.wanted_poster && hpd.m_personal_data.is_story_chara == 1;
                        if (!full_unlocked)
                        {
                            if (area_done)
                            {
                                if (reward == null || (reward[0].category != 6 && reward[0].category != 4 && reward[0].category != 3 && reward[0].category != 20))
                                {
                                    reward = new SvItemData[1];
                                    reward[0] = new SvItemData();
                                    reward[0].category = 18;
                                    reward[0].id = base_quest.win_sp_item_id;
                                }
                            }
                        }
                    }
                    else if (base_quest.win_sp_item_kind == 17)//軍師の書
                    {
                        if (area_done)
                        {
                            if (reward == null || (reward[0].category != 6 && reward[0].category != 4 && reward[0].category != 3 && reward[0].category != 20 && reward[0].category != 18))
                            {
                                reward = new SvItemData[1];
                                reward[0] = new SvItemData();
                                reward[0].category = 17;
                                reward[0].id = base_quest.win_sp_item_id;
                            }
                        }
                    }
                    else if (base_quest.type == 99 && quest != null && quest.best_point != 3)
                    {
                        // This branch overrides any earlier pick. When no three-star record
                        // exists, the reward id becomes 0.
                        reward = new SvItemData[1];
                        reward[0] = new SvItemData();
                        reward[0].category = 3;
                        SvQuest3starData three_star_data = BaseDataManager.GetSvQuest3starData(base_quest.id);
                        reward[0].id = three_star_data != null ? three_star_data.three_star_cp : 0;
                    }

                }
                // Runs for every hub, so a hub with no qualifying quest receives null.
                hub.SetBalloon(reward, "", "");
            }
        }
    }

    /// <summary>
    /// Applies to every hub without checking the open flag.
    /// </summary>
    public void SetTreasure(bool b)
    {
        foreach (MapHub hub in m_hubs)
        {
            {
                hub.SetTreasure(b);
            }
        }
    }

    /// <summary>
    /// Lazy getter: if neither calculation has run since the last Clear, it computes totals from
    /// cleared quests. Later calls return the stored value until Clear or CalcProductResources
    /// changes it.
    /// </summary>
    public int GetProductGold()
    {
        if (m_is_product_calcurated == false)
        {
            CalcProductResourcesByQuestData();
        }

        return m_product_gold;
    }

    public int GetProductFood()
    {
        // Shares the computed flag with GetProductGold, so whichever getter runs first computes
        // both totals.
        if (m_is_product_calcurated == false)
        {
            CalcProductResourcesByQuestData();
        }
        return m_product_food;
    }

    public int GetHeroId()
    {
        return m_hero_id;
    }

    //3Dオブジェクトでイベント地域が開いた時の演出コードこの関数は「隠されているギミック」を;
    //登場させるために呼び出されます。
    // 登場するまでのタイミングはMapObjectEffectBaseを継承しているクラスに準拠します。
    // パラメタidは1から始まる非表示オブジェクトの番号です。
    public void EnableDisabledMapObject(int id,  bool instant, Action callback = null)
    {
        // id must be within 1 to 3, or the array access throws. Slots are filled only by
        // SetupDisableObject, so for an empty slot nothing is shown and callback is never invoked.
        // Without a MapObjectEffectBase the object simply appears and callback runs at once.
        if (m_disable_object[id-1] != null)
        {
            GameObject obj = m_disable_object[id - 1];
            obj.SetActive(true);
            MapObjectEffectBase effect = obj.GetComponent<MapObjectEffectBase>();

            if (effect != null)
            {
                effect.EnableObject(instant, callback);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }
    }

    /// <summary>
    /// Loads the area prefab by model name, instantiates it, and keeps it as the map object that
    /// SetupDisableObject searches. The parent moves to xpos on x, and the model sits at local x
    /// -1136, turned 180 degrees about y, at unit scale. Returns the UIWidget on a child named
    /// "widget" if that child exists, or else the first UIWidget anywhere under the model, which
    /// can be null.
    /// </summary>
    public UIWidget LoadBG(Transform parent, float xpos)
    {
        GameObject preb = ResourceLoader.Load("Assets/Download/Prefabs/Models/Map/" + m_model_name + ".prefab") as GameObject;
        GameObject obj = SceneManager.Instantiate(preb) as GameObject;
        m_map_object = obj;
        Transform target = obj.transform;
        parent.localPosition = new Vector3(xpos, 0f, 0f);
        target.parent = parent;
        target.localPosition = new Vector3(-1136f, 0f, 0f);
        target.localRotation = Quaternion.Euler(0f, 180f, 0f);
        target.localScale = new Vector3(1, 1, 1);

		//サイズ取得用に存在するwidgetの取得をこちらへ

		var widget = target.FindChild("widget");
		if(widget != null)
		{
			return widget.gameObject.GetComponent<UIWidget>();
		}
		else
		{
			return obj.GetComponentInChildren<UIWidget>();
		}
    }

    /// <summary>
    /// Must follow LoadBG on an open area, because it searches the loaded model's children. Each
    /// non-empty name that matches a child is stored and hidden; a name with no match leaves its
    /// slot as it was.
    /// </summary>
    public void SetupDisableObject()
    {
        if (m_is_open == false)
        {
            return;
        }
        for (int i = 0; i < m_disable_object_name.Length; i++)
        {
            if (string.IsNullOrEmpty(m_disable_object_name[i]) == false)
            {
                Transform d = m_map_object.transform.FindChild(m_disable_object_name[i]);
                if (d != null)
                {
                    m_disable_object[i] = d.gameObject;
                    m_disable_object[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Every hub except the terminate hub gets the 3D symbol prefab, a 2D icon chosen by its hub
    /// type from base data, and the on_click delegate. Each 2D prefab is loaded at most once per
    /// call and reused for later hubs of the same type.
    /// </summary>
    public void LoadObjects(Transform parent, MapHub.OnClickDelegate on_click)
    {
        //2Dオブジェクトのロード
        GameObject map_symbol_icon3d_preb = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/map_symbol_icon_3d.prefab") as GameObject;
        GameObject map_symbol_icon_preb = null;
        GameObject map_treasure_icon_2d_preb = null;
        GameObject map_treasure_gold_icon_2d_preb = null;
        GameObject map_treasure_gold_large_icon_2d_preb = null;

        for (int i = 0; i < m_hubs.Length; i++)
        {
            if (m_hubs[i].GetID() == TERMINATE_HUB_ID)
            {
                continue;
            }
            SvMapHubData hub = BaseDataManager.GetMapHubData(m_id, m_hubs[i].GetID());
            MAP_HUB_TYPE t = (MAP_HUB_TYPE)hub.type;

            GameObject use_preb;

            switch(t)
            {
                case MAP_HUB_TYPE.TREASURE:
                    if (map_treasure_icon_2d_preb == null)
                    {
                        map_treasure_icon_2d_preb = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/map_treasure_icon_2d.prefab") as GameObject;
                    }
                    use_preb = map_treasure_icon_2d_preb;
                    break;
                case MAP_HUB_TYPE.TREASURE_GOLD:
                    if(map_treasure_gold_icon_2d_preb == null)
                    {
                        map_treasure_gold_icon_2d_preb = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/map_treasure_gold_icon_2d.prefab") as GameObject;
                    }
                    use_preb = map_treasure_gold_icon_2d_preb;
                    break;
                case MAP_HUB_TYPE.TREASURE_GOLD_LARGE:
                    if(map_treasure_gold_large_icon_2d_preb == null){
                        map_treasure_gold_large_icon_2d_preb = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/map_treasure_gold_large_icon_2d.prefab") as GameObject;
                    }
                    use_preb = map_treasure_gold_large_icon_2d_preb;
                    break;
                default:
                    if(map_symbol_icon_preb == null)
                    {
                        map_symbol_icon_preb = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/map_symbol_icon_2d.prefab") as GameObject;
                    }
                    use_preb = map_symbol_icon_preb;
                    break;
            }

            m_hubs[i].Load(map_symbol_icon3d_preb, use_preb, parent, m_id);
            m_hubs[i].SetOnClickDelegate(on_click);
        }

        //2Dオブジェクトのロード
        GameObject map_line_preb = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/map_ship_line_bezier") as GameObject;
        foreach (MapCourse course in m_courses)
        {
            // If several courses end at the terminate hub, the last one loaded becomes the
            // terminate course.
            if (m_hubs[course.GetEndIndex()].GetID() == TERMINATE_HUB_ID)
            {
                m_terminate_course = course;
            }
            course.Load(map_line_preb, parent);
        }
    }

    public void UpdatePosition()
    {
        foreach (MapHub hub in m_hubs)
        {
            hub.UpdatePosition();
        }
    }

    public MapCourse GetTerminateCourse()
    {
        return m_terminate_course;
    }
}
