/*
 * Drives one hero icon widget: each SetHero, SetHeroGuild, SetFriendHero or SetNone call loads
 * hero records by id and switches the texture, rarity stars, frame, level, job level, event bonus,
 * rental, lock and leader sub-widgets to match. SetHeroData fills the client and server records,
 * and SetHeroFrame and SetRarityStars then read them, so the loading step must come before the
 * drawing steps. The user-data path also keeps the SvUserHeroData, which the rarity helper, the
 * level helper and the close handler of the hero-info window read later. Selection markers, gauges
 * and the defeat overlay are separate switches, and the Extend_* methods attach behaviour
 * components to the same GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HEROアイコンの挙動を統括するクラス
/// </summary>
public class HeroIcon : IconBase
{
    [System.Serializable]
    class Rental
    {
        public GameObject root;
        public GameObject bg;
        public GameObject num;
        public UILabel rental_txt;
        public UILabel num_text;

		// Initialize
		public void Init ()
		{
			// Hides the rental root and its background and count objects and blanks both labels.
			// Awake calls this, so every icon starts with no rental display until SetRental shows
			// the background.
			root.gameObject.SetActive(false);
			bg.gameObject.SetActive(false);
			num.gameObject.SetActive(false);
			rental_txt.text = string.Empty;
			num_text.text = string.Empty;
		}
    }

    /// <summary>
    /// Sprite names assigned at runtime: the leader names go to m_leader_icon, and the rarity names
    /// go to m_rarity_icon depending on whether the job has changed.
    /// </summary>
    private const string IconLeader = "icon_leader";
    private const string IconLeaderGuild = "icon_leader_guild";
    private const string IconLeaderGuildSub = "icon_leader_guild_sub";
    private const string RarityIcon = "icon_rarity";
    private const string RarityIconJobChange = "icon_rarity_jc";

    /// <summary>
    /// The integer values double as indices into m_selected_markers: Single is 0 and Multi is 1.
    /// Awake fills the array in that order.
    /// </summary>
    public enum Marker
    {
        Single,
        Multi
    };

    [SerializeField] private UISprite               m_button               = null;  // エレメントタイプ画像オブジェクトのスプライト
    [SerializeField] private UITexture              m_hero_tex             = null;  // ヒーロー画像表示オブジェクト
    [SerializeField] private UILabel                m_hero_level           = null;  // ヒーローのレベル表示オブジェクト
    [SerializeField] private UILabel                m_not_set_label        = null;  // 乗員がセットされていない場合の文字表示オブジェクト
    [SerializeField] private UILabel                m_level_shortage       = null;  // ジョブチェンジ処理の必要ポイントが足りる場合の文字表示オブジェクト
    [SerializeField] private UISprite               m_rarity_icon          = null;  // レアリティ表示に使う画像オブジェクト
    [SerializeField] private UISprite               m_hero_type_frame      = null;  // ヒーローの種類を表す画像オブジェクト
    [SerializeField] private UISprite               m_hero_type_icon       = null;  // ヒーローの種類を表す画像オブジェクト
    [SerializeField] private UILabel                m_job_level_label      = null;  // ジョブレベルを表すラベル
    [SerializeField] private UISprite               m_selected_multi       = null;  // 複数選択時に表示する数字の表示部分のオブジェクト
    [SerializeField] private UISprite               m_selected_single      = null;  // 単一選択時に表示するチェックマークの表示部分のオブジェクト
    [SerializeField] private UILabel                m_selected_lbl         = null;  // 複数選択時に選択順番を表す数字を表す部分のオブジェクト
    public UISprite                                 m_lock                 = null;  // ロックしているか表すマークの表示部分のオブジェクト
    [SerializeField] private Marker                 m_marker               = 0;     // マーカー機能のタイプ
    [SerializeField] private GameObject             m_defeat_obj           = null;  // 戦闘終了時に表示するオブジェクト
    [SerializeField] private UISlider               m_gauge_hp             = null;  // HPゲージ
    [SerializeField] private UISlider              m_gauge_skill          = null;  // 必殺技ゲージ
    [SerializeField] private UISprite              m_leader_icon          = null;  // ギルドリーダーを識別するアイコン
    [SerializeField] private GameObject            m_travel_point_root    = null;   // イベント特効表示のルート
    [SerializeField] private SwitchingTextLabel    m_travel_point_label   = null;  // イベント特効表示のラベル
    [SerializeField] private GameObject            m_travel_point_eff     = null;   // イベント特効表示のエフェクト
    [SerializeField] private Rental                m_rental               = null;  // レンタルHERO用

    private ClHeroData          m_cl_hero_data      = null;  // クライアント側ヒーローデータ
    private SvHeroData          m_sv_hero_data      = null;  // サーバー側ヒーローデータ
    private SvUserHeroData      m_user_hero_data    = null;  // ユーザーヒーローデータ
    private int                 m_selected_num      = 0;     // ヒーローが選択されている番号
    /// <summary>
    /// Captured once in Awake from the sprite's authored width, which must equal one star.
    /// SetRarityStars overwrites the sprite width, so reading m_rarity_icon.width afterwards would
    /// no longer give the single-star width.
    /// </summary>
    private int                 m_rarity_star_width = 0;     // レアリティの星1つ辺りの幅の長さ
    private GameObject[]        m_selected_markers  = new GameObject[2];
    /// <summary>
    /// Size variant passed to HeroUtil.GetTexturePath when the hero texture is chosen; it stays at
    /// the small size because nothing in this class changes it.
    /// </summary>
    private CharacterData.CHARA_TEX_SIZE m_tex_size = CharacterData.CHARA_TEX_SIZE.S_SIZE;

    /// <summary>
    /// この処理を通してHeroIconを作成しそれをアタッチしたオブジェクトを復帰してください
    /// </summary>
    /// <returns>アタッチしたオブジェクト</returns>
    public static new HeroIcon Create()
    {
        // The base factory builds an icon of type Hero, and the cast assumes the object it returns
        // carries a HeroIcon.
        return (HeroIcon)IconBase.Create(IconType.Hero);
    }
    
    public override IconType IconType {
        get { return IconType.Hero; }
    }

    public Marker SelectMode
    {
        get { return m_marker; }
        set
        {
            // A mode switch moves the marker only while the old marker is visible in the
            // hierarchy. For example, going from Single to Multi with the check mark showing hides
            // the check and shows the number sprite. If no marker is visible, only the mode
            // changes.
            if (m_marker != value && m_selected_markers[(int)m_marker].activeInHierarchy) {
                GameObject prev_selected_obj = m_selected_markers[(int)m_marker];
                prev_selected_obj.SetActive(false);
                m_selected_markers[(int)value].SetActive(true);
            }
            m_marker = value;
        }
    }

    public int SelectedNum
    {
        get { return m_selected_num; }
        set
        {
            // Zero or a negative value hides the marker for the current mode. A positive value
            // shows it and writes the number into m_selected_lbl, so a value of 3 displays "3".
            if (value <= 0) {
                m_selected_markers[(int)m_marker].gameObject.SetActive(false);
            } else {
                m_selected_markers[(int)m_marker].gameObject.SetActive(true);
                m_selected_lbl.text = value.ToString();
            }
            m_selected_num = value;
        }
    }

    /// <summary>
    /// These three values are written only as side effects: SetHeroLevel sets Level, SetRarityStars
    /// sets Rarity and SetHeroTex sets Awoken. They keep their last values after SetNone.
    /// </summary>
    public int Level { get; private set; }
    public int Rarity { get; private set; }
    public bool Awoken { get; private set; }

    /// <summary>
    /// Clデータを返す。
    /// Sv/User系データを更新する場合はClから更新せず、明示的にset
    /// </summary>
    public ClHeroData ClData {
        get { return m_cl_hero_data; }
    }
    /// <summary>
    /// Svデータを返す。
    /// Sv/User系データを更新する場合はSvから更新せず、明示的にset
    /// </summary>
    public SvHeroData SvData {
        get { return m_sv_hero_data; }
    }
    /// <summary>
    /// Userデータを変更するにはHeroIcon.SetHero*を使用する。
    /// 特別な理由無くUserDataの中を直接書き換えない事。
    /// </summary>
    public SvUserHeroData UserData {
        get { return m_user_hero_data; }
    }

    public bool LevelVisible {
        // The getter returns false when the GameObject is inactive, even if the component is
        // enabled. The setter toggles only the component, so it cannot show a level whose
        // GameObject SetActiveHeroLevel or SetNone deactivated.
        get { return m_hero_level.isActiveAndEnabled; }
        set { m_hero_level.enabled = value; }
    }

    /// <summary>
    /// 影モード
    /// </summary>
    public bool SilhouetteMode {
        // The getter reports true only while the texture still holds the dark tint that the setter
        // writes. Any other color, including one set elsewhere, reads as false. Switching the mode
        // off restores plain white.
        get { return m_hero_tex.color == new Color(0.11f, 0.11f, 0.11f, 1f); }
        set {
            if (value) {
                m_hero_tex.color = new Color(0.11f, 0.11f, 0.11f, 1f);
            } else {
                m_hero_tex.color = Color.white;
            }
        }
    }

    public bool FrameVisible {
        get { return m_hero_type_frame.enabled; }
        set { 
            // The setter toggles the frame, the type icon and the rarity sprite together, but the
            // getter reads only the frame's enabled state.
            m_hero_type_frame.enabled = value;
            m_hero_type_icon.enabled = value;
            m_rarity_icon.enabled = value;
        }
    }

    public bool RentalVisible {
        set { 
            // This toggles the whole rental root. SetActiveRental and SetActiveRentalUseNum switch
            // only the background and count children inside that root.
            m_rental.root.gameObject.SetActive(value);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        m_selected_multi.gameObject.SetActive(false);
        m_selected_single.gameObject.SetActive(false);

        // Must run before any SetRarityStars call, because the width is captured here.
        m_rarity_star_width = m_rarity_icon.width;

        m_lock.gameObject.SetActive(false);
        m_leader_icon.gameObject.SetActive(false);
        m_travel_point_root.SetActive(false);

        // Filling the array here lets SelectMode and SelectedNum reach the right marker by casting
        // the Marker value to an index.
        m_selected_markers[(int)Marker.Single] = m_selected_single.gameObject;
        m_selected_markers[(int)Marker.Multi]  = m_selected_multi.gameObject;

        m_job_level_label.gameObject.SetActive(false);

        m_rental.Init();
    }
    
    private void SetHeroData(int soldier_id)
    {
        // The server record is assigned only when heroList has the id. The client record comes
        // straight from the data table for the same id.
        if (BaseDataManager.GetBaseData().heroList.ContainsKey(soldier_id)) {
            m_sv_hero_data = BaseDataManager.GetBaseData().heroList[soldier_id];
        }
        m_cl_hero_data = DataTableManager.GetData<ClHeroData>(soldier_id);
    }

    private void SetDataNull()
    {
        m_cl_hero_data = null;
        m_sv_hero_data = null;
        m_user_hero_data = null;
    }

    private void SetWidgetsHeroSetState(bool active)
    {
        m_hero_tex.gameObject.SetActive(active);
        m_hero_level.gameObject.SetActive(active);
        m_rarity_icon.gameObject.SetActive(active);
        m_hero_type_frame.gameObject.SetActive(active);
        m_hero_type_icon.gameObject.SetActive(active);
        // Whatever the flag, the "not set" caption and the level-shortage label are always hidden,
        // so callers that need a caption must set it afterwards.
        m_not_set_label.gameObject.SetActive(false);
        m_level_shortage.gameObject.SetActive(false);
    }

    private void SetHeroTex(int hero_id, bool awoken)
    {
        Awoken = awoken;
        ClHeroData clHero = DataTableManager.GetData<ClHeroData>(hero_id);

        // The awakened flag chooses between the awakened and normal texture variants, which are
        // looked up through the hero's character_id in the client table.
        var type = awoken? HeroAwakeningTypeDef.Awakening : HeroAwakeningTypeDef.Normal;
        string path = HeroUtil.GetTexturePath(clHero.character_id, m_tex_size, type);

        SetTexture(path);
    }
    public void SetRarityStars(int rarity, int job_level)
    {
        //レアリティ用スプライトオブジェクト
        m_rarity_icon.gameObject.SetActive(true);

        

        // Job-changed heroes get the alternate star sprite. The width rule below is the same for
        // both sprites.
        if (HeroUtil.IsJobChanged(job_level)) {
            m_rarity_icon.spriteName = RarityIconJobChange;
        }
        else {
            m_rarity_icon.spriteName = RarityIcon;
        }

        // The width grows linearly with rarity. With a single-star width of 24, rarity 4 gives 96,
        // and rarity 0 collapses the sprite to zero width.
        m_rarity_icon.width = rarity*m_rarity_star_width;
        Rarity = rarity;
    }

    private void SetRarityStars()
    {
        // Reads m_user_hero_data, so the caller must assign the user record first, as SetHero does
        // before calling it.
        SetRarityStars(m_user_hero_data.rarity, m_user_hero_data.job_level);
    }

    private void SetRarityStarsHeroID(int hero_id)
    {
        // Uses the hero's initial rarity from the server list with job level 0, so the plain star
        // sprite is always chosen.
        SvHeroData svHero   = BaseDataManager.GetBaseData().heroList[hero_id];
        SetRarityStars(svHero.init_rarity, 0);
    }
	/// <summary>
	/// 期間限定HERO設定
	/// </summary>
	public void SetRental(SvUserRentalData rental)
    {
        // When HeroUtil.IsRental accepts the data, the background, remaining-time text and use
        // count are filled in. Otherwise the background is hidden and both labels are cleared. The
        // count object and the root are left as they are.
        if(HeroUtil.IsRental(rental)) {
            SetActiveRental(true);
            SetRentalText(rental.end_time);
            SetRentalUseNum(rental.use_cnt);
        } else {
            SetActiveRental(false);

            m_rental.rental_txt.text = string.Empty;
            m_rental.num_text.text = string.Empty;
        }
    }

	/// <summary>
	/// 期間限定のアクティブフラグ設定
	/// </summary>
	public void SetActiveRental(bool active)
    {
        m_rental.bg.gameObject.SetActive(active);
    }

	/// <summary>
	/// 期間限定残り表示設定
	/// </summary>
    public void SetRentalText(long end_time)
    {
        m_rental.rental_txt.text = HeroUtil.GetRentedText(end_time);
    }
	/// <summary>
	/// 利用可能回数のアクティブフラグ設定
	/// </summary>
    public void SetActiveRentalUseNum(bool active)
    {
        m_rental.num.gameObject.SetActive(active);
    }

	/// <summary>
	/// 利用可能回数表示設定
	/// </summary>
    public void SetRentalUseNum(int use_num)
    {
        // Zero or fewer uses switches to the "over" message. Both keys are formatted with the same
        // number, so a use_num of 2 fills the normal message with 2.
        string key = use_num <= 0 ? "RENTAL_ICON_USE_CNT_OVER" : "RENTAL_ICON_USE_CNT";
        m_rental.num_text.text = string.Format(Localization.Get(key), use_num);
    }

    public void SetActiveRarityStars(bool active)
    {
        m_rarity_icon.gameObject.SetActive(active);
    }
    
    public void SetGeneralCaption(string caption)
    {
        // Only the exact empty string hides the caption; any other text is shown in the label that
        // otherwise displays the "not set" message.
        if(caption == string.Empty) {
            m_not_set_label.gameObject.SetActive(false);
        } else {
                m_not_set_label.gameObject.SetActive(true);
                m_not_set_label.text = caption;
        }
    }

    public void SetHeroFrame(bool is_awoken, int job_level = 0)
    {
        m_hero_type_frame.gameObject.SetActive(true);
        // Both sprite names come from m_sv_hero_data.id, so SetHeroData must have found the hero
        // beforehand. The job level changes only the type icon.
        m_hero_type_frame.spriteName = HeroUtil.GetHeroIconFrameName(m_sv_hero_data.id, is_awoken);

        m_hero_type_icon.gameObject.SetActive(true);
        m_hero_type_icon.spriteName = HeroUtil.GetHeroTypeIconName(m_sv_hero_data.id, is_awoken, job_level);
        
    }
    private void SetHeroFrame()
    {
        // The awakened state is looked up from the hero id, and no job level is passed, so the
        // type icon uses the default of 0.
        bool is_awoken = HeroUtil.IsAwoken(m_sv_hero_data.id);

        SetHeroFrame(is_awoken);
    }

    public void SetJobLevel(int job_level)
    {
        // The label is hidden when the job level is 0 or less, but its text is still refreshed
        // from HeroUtil.
        m_job_level_label.gameObject.SetActive(job_level > 0);
        m_job_level_label.text = HeroUtil.GetHeroJobLevelStr(job_level);
    }

    public void SetTravelPoint(int add_item, float add_exp)
    {
        // The item bonus is shown only when positive, and the experience bonus only when above 1.
        // For example, (0, 1.0) hides the display, while (2, 1.5) produces two localized strings
        // that are passed to the switching label together.
        if(add_item > 0 || add_exp > 1) {
            List<string> list = new List<string>();

            if(add_item > 0) {
                list.Add(string.Format(Localization.Get("HERO_ICON_EVENT_SPECIAL_ITEM"), add_item));
            }

            if(add_exp > 1) {
                list.Add(string.Format(Localization.Get("HERO_ICON_EVENT_SPECIAL_EXP"), add_exp));
            }


            if(list.Count > 0) {
                m_travel_point_eff.SetActive(true);
                m_travel_point_root.SetActive(true);
                // The effect and the root are turned on before the text is handed over, so both
                // appear together with the label.
                m_travel_point_label.SetText(list.ToArray());
            }
            else {
                SetTravelPoint(0, 0.0f);
            }
        }
        else {
            // SetNone, SetDefeat and SetHPSkill call this method with (0, 0) to clear the event
            // display.
            m_travel_point_root.SetActive(false);
            m_travel_point_eff.SetActive(false);
        }
    }

    public void SetActiveHeroFrame(bool active)
    {
        m_hero_type_frame.gameObject.SetActive(active);
        m_hero_type_icon.gameObject.SetActive(active);
    }
    
    private void SetHeroLevel()
    {
        // This is the user-data variant: the cap comes from the rarity table entry for the user's
        // rarity, and a missing entry passes a cap of 0.
        if (BaseDataManager.GetBaseData().heroRarityList.ContainsKey(m_user_hero_data.rarity)) {
            SvHeroRarityData svHeroRarity   = BaseDataManager.GetBaseData().heroRarityList[m_user_hero_data.rarity];
            SetHeroLevel(m_user_hero_data.level, svHeroRarity.levelcap);
        } else {
            SetHeroLevel(m_user_hero_data.level, 0);
        }
    }

    private void SetHeroLevel(int level, int max_level)
    {
        m_hero_level.gameObject.SetActive(true);
        // Reaching the cap colors the outline red. For example, level 60 with a cap of 60 turns
        // red, and with a cap of 0 every non-negative level is red.
        if (level >= max_level) {
            m_hero_level.effectColor = Color.red;
        } else {
            m_hero_level.effectColor = Color.black;
        }
        // The icon's GameObject must carry an NGUIColorInheritance component, because GetComponent
        // is dereferenced here without a null check. The call pushes the new outline color out
        // before the text changes.
        GetComponent<NGUIColorInheritance>().ForceUpdateColor();
        string text = Localization.Get("COMMON_ICON_LEVEL");
        m_hero_level.text = string.Format(text, level);
        Level = level;
    }

    public void SetActiveHeroLevel(bool active)
    {
        m_hero_level.gameObject.SetActive(active);
    }

    public void SetNone()
    {
        // The records are cleared first, then the hero widgets are hidden by passing false to the
        // shared state switch.
        SetDataNull();
        SetWidgetsHeroSetState(false);
        // マーカー初期化
        SelectedNum = 0;
        // SelectedNum = 0 hides only the marker for the current mode, so both markers are hidden
        // explicitly as well.
        m_selected_multi.gameObject.SetActive(false);
        m_selected_single.gameObject.SetActive(false);
        // ロック初期化
        m_lock.gameObject.SetActive(false);
        m_leader_icon.gameObject.SetActive(false);
        // ゲージ初期化
        m_gauge_hp.gameObject.SetActive(false);
        m_gauge_skill.gameObject.SetActive(false);
        SetTravelPoint(0, 0.0f);
        SetActiveRental(false);
        SetActiveRentalUseNum(false);
    }

    /// <summary>
    /// ユーザーの持つヒーローの情報を表示するための者
    /// </summary>
    /// <param name="user_hero_data">SvUserHeroData</param>
    public void SetHero(SvUserHeroData user_hero_data, bool is_awoken, int add_item = 0, float add_exp = 0f, bool is_button = true)
    {
        // The button style and the overlays from earlier displays are reset before the null check,
        // so they are reset even when the icon is cleared.
        SetButtonStyle(is_button);

        m_defeat_obj.gameObject.SetActive(false);
        m_gauge_hp.gameObject.SetActive(false);
        m_gauge_skill.gameObject.SetActive(false);

        if (user_hero_data != null) {
            // The order matters: the records are loaded first because SetHeroFrame reads
            // m_sv_hero_data, and the user record is stored before SetRarityStars, which reads it.
            SetHeroData(user_hero_data.hero_id);
            m_user_hero_data = user_hero_data;
            SetWidgetsHeroSetState(true);
            SetHeroTex(user_hero_data.hero_id, is_awoken);
            SetRarityStars();
            SetHeroFrame(is_awoken, user_hero_data.job_level);
            SetJobLevel(user_hero_data.job_level);
            SetTravelPoint(add_item, add_exp);
            SetRental(user_hero_data.rental);

            // Both flags are compared with 1, so any other value hides the lock or leader mark.
            // The leader sprite is reset to the plain leader icon, which replaces any guild sprite
            // left from SetHeroGuild.
            m_lock.gameObject.SetActive(user_hero_data.is_locked == 1);
            // リーダーか判定
            m_leader_icon.gameObject.SetActive(user_hero_data.is_leader == 1);
            m_leader_icon.spriteName = IconLeader;
            // Same cap lookup as the private SetHeroLevel: an unknown rarity passes a cap of 0,
            // which puts every level in the at-cap color.
            if (BaseDataManager.GetBaseData().heroRarityList.ContainsKey(user_hero_data.rarity)) {
                SvHeroRarityData svHeroRarity = BaseDataManager.GetBaseData().heroRarityList[user_hero_data.rarity];
                SetHeroLevel(user_hero_data.level, svHeroRarity.levelcap);
            } else {
                SetHeroLevel(user_hero_data.level, 0);
            }
        } else {
            // A null user record clears the whole icon instead of drawing a hero.
            SetNone();
        }
    }

    /// <summary>
    /// ゲストの持つヒーローの情報を表示するための者
    /// </summary>
    public void SetHero(int hero_id, int level, bool awoken, int add_item, float add_exp, bool is_button = true)
    {
        SetButtonStyle(is_button);

        m_defeat_obj.gameObject.SetActive(false);
        m_gauge_hp.gameObject.SetActive(false);
        m_gauge_skill.gameObject.SetActive(false);

        // Guest display: the user record is cleared, so UserData returns null and the close
        // handler of the hero-info window skips its lock refresh. Rarity comes from the server's
        // initial rarity, with job level 0.
        SetHeroData(hero_id);
        m_user_hero_data = null;
        SetWidgetsHeroSetState(true);
        SetHeroTex(hero_id, awoken);
        if (m_sv_hero_data != null) {
            SetRarityStars(m_sv_hero_data.init_rarity, 0);
        }
        if (m_cl_hero_data != null) {
            SetHeroFrame(awoken);
        }
        // The cap defaults to 1 when no server record exists, so any level of 1 or more shows in
        // the at-cap color.
        int max_level = 1;
        if (m_sv_hero_data != null) {
            SvHeroRarityData svData = BaseDataManager.GetBaseData().heroRarityList[m_sv_hero_data.init_rarity];
            if (svData != null) {
                max_level = svData.levelcap;
            }
        }
        SetHeroLevel(level, max_level);
        SetTravelPoint(add_item, add_exp);
    }

    public void SetHeroGuild(int hero_id, int level, int rarity, int job_level, bool awoken, int member_status, int add_item, float add_exp, bool is_button)
    {
        SetButtonStyle(is_button);

        m_defeat_obj.gameObject.SetActive(false);
        m_gauge_hp.gameObject.SetActive(false);
        m_gauge_skill.gameObject.SetActive(false);

        // Guild display: rarity and job level come from the caller instead of the server defaults,
        // and the job level is applied to the stars, the type icon and the label.
        SetHeroData(hero_id);
        m_user_hero_data = null;
        SetWidgetsHeroSetState(true);
        SetHeroTex(hero_id, awoken);

        SetRarityStars(rarity, job_level);
        SetHeroFrame(awoken, job_level);
        SetJobLevel(job_level);

        SetTravelPoint(add_item, add_exp);

        // The cap is looked up with the caller's rarity, and it stays at 1 only when the table
        // returns null.
        int max_level = 1;
        SvHeroRarityData svData = BaseDataManager.GetBaseData().heroRarityList[rarity];
        if (svData != null) {
            max_level = svData.levelcap;
        }

        SetHeroLevel(level, max_level);
        // The guild variant of the leader mark replaces the plain leader flag used by the
        // user-data SetHero.
        SetGuildLeaderIcon(m_leader_icon, member_status);
    }

    public static void SetGuildLeaderIcon(UISprite leader_icon, int member_status)
    {
        //メンバー状態  0:一般 1:ギルドリーダー 2:ギルドサブリーダー
        if (member_status == 1) {
            // Static, so other screens can apply the same rule to their own sprite. For example, a
            // member_status of 2 shows the sub-leader sprite, and 0 or any unlisted value hides
            // the icon.
            leader_icon.gameObject.SetActive(true);
            leader_icon.spriteName = IconLeaderGuild;
        } else if (member_status == 2) {
            leader_icon.gameObject.SetActive(true);
            leader_icon.spriteName = IconLeaderGuildSub;
        } else {
            leader_icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 倒れたときのヒーロー表示を行う
    /// </summary>
    public void SetDefeat()
    {
        // Shows the defeat overlay and drops the button style, without clearing the hero data
        // already drawn.
        m_defeat_obj.gameObject.SetActive(true);
        SetButtonStyle(false);
        SetTravelPoint(0, 0.0f);
    }

    /// <summary>
    /// HPゲージと必殺技ゲージを表示する
    /// </summary>
    public void SetHPSkill(float hp, float skill)
    {
        // Both gauges are switched on, and their values are assigned directly to the sliders
        // without scaling.
        m_gauge_hp.gameObject.SetActive(true);
        m_gauge_hp.value = hp;

        m_gauge_skill.gameObject.SetActive(true);
        m_gauge_skill.value = skill;
        SetTravelPoint(0, 0.0f);
    }

	/// <summary>
    /// 友達画面のヒーロー表示
	/// </summary>
    public void SetFriendHero(SvFriendProfileData friend, int add_item, float add_exp = 0f, bool is_button = true)
	{
        // The friend's profile fields are copied into a fresh user record, which then goes through
        // the user-data SetHero, so UserData afterwards returns this built record.
        m_user_hero_data            = new SvUserHeroData();
        m_user_hero_data.rarity     = friend.hero_rarity;
        m_user_hero_data.level      = friend.hero_level;
        m_user_hero_data.job_level  = friend.hero_job_level;
        m_user_hero_data.hero_id    = friend.hero_id;
        m_user_hero_data.hp         = friend.hero_hp;
        m_user_hero_data.atk        = friend.hero_atk;
        m_user_hero_data.cannon_interval = friend.hero_cannon_interval;
        m_user_hero_data.cannon_skill    = friend.hero_cannon_skill;
        m_user_hero_data.user_hero_id    = -1;  // 友達がその他を選択した場合の処理用

        bool is_awoken = HeroUtil.IsAwoken((HeroAwakeningTypeDef)friend.hero_awakening);

        // The awakened state comes from the friend's awakening value rather than from the hero id.
        SetHero(m_user_hero_data, is_awoken, add_item, add_exp, is_button);
    }

    /// <summary>
    /// 機能拡張：ヒーローダイアログ
    /// 選択したいかなる場合もヒーロー情報ウィンドウを開く。
    /// </summary>
	public void Extend_OpenHeroInfo(bool by_long_push, bool enable_lock_button = true)
    {
		// Every Extend_* method follows this get-or-add pattern, so repeated calls reconfigure one
		// component instead of stacking duplicates.
		HeroIconExtend_HeroInfo extend = gameObject.GetComponent<HeroIconExtend_HeroInfo>();
		if(extend == null) {
			extend = gameObject.AddComponent<HeroIconExtend_HeroInfo>();
		}

        extend.openByLongPush = by_long_push;
        extend.enableLockButton = enable_lock_button;
		// The window may change the lock state, so on close the lock mark is redrawn from the user
		// record and any UnableSelect component is re-enabled and applied again. Guest icons have
		// no user record and skip both steps.
		extend.onCloseHeroWindow = delegate {
			if(m_user_hero_data != null) {
				m_lock.gameObject.SetActive(m_user_hero_data.is_locked == 1);
				HeroIconExtend_UnableSelect unableSelect = gameObject.GetComponent<HeroIconExtend_UnableSelect>();
				if(unableSelect != null) {
					unableSelect.enabled = true;
					unableSelect.Apply();
				}
			}
		};
    }

    /// <summary>
    /// 機能拡張：ヒーローステータスのみ
    /// </summary>
    public void Extend_OpenSimpleHeroInfo(bool by_long_push)
    {
        // Shares one SimpleHeroInfo component with the no-button variant. Whichever method is
        // called last decides whether the window has a confirm button.
        HeroIconExtend_SimpleHeroInfo extend = gameObject.GetComponent<HeroIconExtend_SimpleHeroInfo>();
        if (extend == null) {
            extend = gameObject.AddComponent<HeroIconExtend_SimpleHeroInfo>();
        }
        extend.openByLongPush = by_long_push;
        extend.windowWithConfirmButton = true;
    }

    /// <summary>
    /// 機能拡張：ヒーローステータスのみ
    /// </summary>
    public void Extend_OpenSimpleHeroInfoNoButton(bool by_long_push)
    {
        HeroIconExtend_SimpleHeroInfo extend = gameObject.GetComponent<HeroIconExtend_SimpleHeroInfo>();
        if (extend == null) {
            extend = gameObject.AddComponent<HeroIconExtend_SimpleHeroInfo>();
        }
        extend.openByLongPush = by_long_push;
        extend.windowWithConfirmButton = false;
    }

    /// <summary>
    /// 機能拡張：図鑑表示
    /// </summary>
    public void Extend_OpenPictureBook(bool by_long_push)
    {
        HeroIconExtend_PictureBook extend = gameObject.GetComponent<HeroIconExtend_PictureBook>();
        if (extend == null) {
            extend = gameObject.AddComponent<HeroIconExtend_PictureBook>();
        }
        extend.openByLongPush = by_long_push;
    }

    /// <summary>
    /// 指定条件で選択可能・不能を切り替える機能拡張
    /// </summary>
    public void Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation situation)
    {
        // Situation.None only disables the component. Any other situation enables it and applies
        // the rule right away.
        HeroIconExtend_UnableSelect extend = gameObject.GetComponent<HeroIconExtend_UnableSelect>();
        if (extend == null) {
            extend = gameObject.AddComponent<HeroIconExtend_UnableSelect>();
        }
        extend.situation = situation;
        
        if (situation == HeroIconExtend_UnableSelect.Situation.None) {
            extend.enabled = false;
        } else {
            extend.enabled = true;
            extend.Apply();
        }
    }

    //機能拡張：選択不可条件の変更を確認する
    public void Extend_UnableSelect_Refresh()
    {
        // Re-enables the component and applies it again regardless of its situation, including a
        // situation of None or a component that was just added.
        HeroIconExtend_UnableSelect extend = gameObject.GetComponent<HeroIconExtend_UnableSelect>();
        if (extend == null) {
            extend = gameObject.AddComponent<HeroIconExtend_UnableSelect>();
        }
        extend.enabled = true;
        extend.Apply();
    }
    
    public void Extend_SetShipFrame(ClShipData ship_data)
    {
        // A null ship restores the normal hero frame, which needs m_sv_hero_data to be set.
        if (ship_data == null) {
            SetHeroFrame();
        } else {
            m_hero_type_icon.spriteName = ship_data.category_icon_name;
            // After the reparent, the type icon sits beside the frame under the frame's parent.
            // Deactivating the frame on the next lines then cannot hide the ship's category icon.
            m_hero_type_icon.gameObject.transform.parent = m_hero_type_frame.gameObject.transform.parent;

            m_hero_type_icon.gameObject.SetActive(true);
            m_hero_type_frame.gameObject.SetActive(false);
        }
    }
}
