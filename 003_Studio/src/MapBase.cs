/*
 * Builds and drives one map series: SetAreaData reads the series and area tables and opens the
 * areas the user owns, then InitLoad creates the map UI, clouds, area backgrounds and the ship.
 * CheckMapState rebuilds hubs, courses, badges and balloons from the user's quest data. After a
 * quest, ItemDetailDialog chains the reward dialogs into ItemGotDialogClosed, which either starts
 * drawing newly opened courses (CourseOpen, then DrawCourseProcess and DrawCourseEndCheck, called
 * repeatedly by MapMain) or shows the area or chapter open button. m_current_area_index,
 * m_current_hub_index and m_area_open_step tie these paths together, and camera and prologue state
 * persist in PlayerPrefs under keys suffixed with the series number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapBase : MonoBehaviour
{
	/// <summary>
	/// Indexed in the same order as m_area, so element i is the parent for area i's background,
	/// hubs and ship placement.
	/// </summary>
	public GameObject[] m_map_object_root;		// エリアのルート(3D)
	/// <summary>
	/// Parallel to m_map_object_root; clouds for area i are children of element i and are removed
	/// by destroying all of its children.
	/// </summary>
	public GameObject[] m_cloud_object_root;	// 雲のルート(3D)
	public GameObject m_ui_prefab;				// マップUIプレハブ
	public MapMain m_map_main;					// マップメイン
	[HideInInspector]
	public MapShip m_map_ship;					// マップ上の船

	/// <summary>
	/// Filled by SetAreaData in the order of m_series.GetIds(), so an index here, a root index and
	/// a position in the ID array all refer to the same area.
	/// </summary>
	protected MapArea[] m_area;					// マップエリア
	protected MapSeries m_series;				// マップシリーズ

	protected GameObject m_map_cloud;			// 雲プレハブ
	protected GameObject m_map_cloud_open;		// 開放時雲プレハブ
	/// <summary>
	/// An index into the current area's hub list, not a hub ID; IDs are converted with
	/// GetHubIndexFromID.
	/// </summary>
	protected int m_current_hub_index;			// ハブの番地
	protected MapCourse m_current_course;		// コースオブジェクト

	// AreaOpenの時に使う
	protected int m_current_area_index;			// エリアの番地
	/// <summary>
	/// Fraction of the current course line drawn, from 0 up to 1; DrawCourseProcess treats any
	/// value of 1 or more as complete.
	/// </summary>
	protected float m_course_rate;				// コースの描画割合
	/// <summary>
	/// Which of the last quest's three cultivate IDs (0 to 2) is being drawn during the course
	/// animation chain.
	/// </summary>
	protected int m_cultivate_step;				// 生成クエストの番地
	/// <summary>
	/// Sum of GetWidth() over the areas loaded as open; multiplied by 2272 it gives the x offset
	/// where the next area starts.
	/// </summary>
	protected float m_map_total_width;			// エリア全体のwidth
	/// <summary>
	/// Incremented once per open area found by LoadArea, so it is the index of the first unopened
	/// area and m_area_open_step - 1 is the last opened one; with areas 0 and 1 open it is 2.
	/// </summary>
	protected int m_area_open_step;				// 新規エリアを開放する時の番地
	protected Animation m_area_open_animation = null;	// 新規開放時アニメーション

	protected string m_current_bgm = string.Empty;	// 現在のBGMパス
	protected bool m_auto_change_bgm = true;		// BGMを自動で切り替えるか
	/// <summary>
	/// Area ID whose prologue is pending, or 0 for none; saved as "prologue_story" plus the series
	/// number and cleared by FinishPrologueDrama.
	/// </summary>
	protected int m_prologue_story = 0;				// プロローグストーリー
	/// <summary>
	/// Caller's callback from ItemDetailDialog; ItemClosed runs it in place of ItemGotDialogClosed
	/// and then resets it, so it fires at most once.
	/// </summary>
	private System.Action<WindowResponse.Reply> m_item_closed_delegate = null;
	/// <summary>
	/// Set once the map-object effect of the current course has finished; DrawCourseEndCheck uses
	/// it to split its work across two calls.
	/// </summary>
	private bool m_obj_effect_done = false;

	// シリーズ番号
	protected virtual int m_map_series
	{
		get
		{
			// The base class reports series 1; this value selects the series table, the
			// PlayerPrefs key suffixes and the scene switch in OpenAreaSelectWindow.
			return 1;
		}
	}
	protected virtual int m_hard_map_series
	{
		get
		{
			// Series whose area at the same index ChangeAreaTitle checks to decide whether the
			// mode change button is enabled.
			return 6;
		}
	}

	public virtual bool m_is_hard_mode
	{
		get
		{
			// When true, ChangeAreaTitle always enables the mode change, and area opening and
			// achievement dialogs apply the hard-mode checks.
			return false;
		}
	}

	/// <summary>
	/// マップ初期化ロード
	/// </summary>
	public virtual void InitLoad()
	{
		// Requires SetAreaData to have run first, because the loop reads m_area. LoadCloud must
		// come before the loop, since LoadArea can call ArrangeCloud, which instantiates
		// m_map_cloud.
		m_current_hub_index = 0;
		LoadUI();
		LoadCloud();
		// Reset because LoadArea adds each open area's width to it when placing the next area.
		m_map_total_width = 0.0f;
		for(int i = 0; i < m_area.Length; ++i)
		{
			LoadArea(i);
		}
		// Runs after every open background has been registered with AddWidgets in LoadArea, so the
		// camera sees the full width.
		m_map_main.m_map_camera.CalculateWidgets();

		LoadMapShip();
		LoadEffect();
	}

	/// <summary>
	/// 雲のロード
	/// </summary>
	public void LoadCloud()
	{
		// Loads two prefabs: the regular cloud that ArrangeCloud places, and the variant that
		// OpenArea places over a newly opened area.
		m_map_cloud = ResourceLoader.Load("Assets/Download/Prefabs/Models/Map/_m_right_cloud.prefab") as GameObject;
		m_map_cloud_open = ResourceLoader.Load("Assets/Download/Prefabs/Models/Map/_m_cloud_open.prefab") as GameObject;
	}

	/// <summary>
	/// エフェクトのロード
	/// </summary>
	public virtual void LoadEffect()
	{
	}
	/// <summary>
	/// 雲を配置
	/// </summary>
	void InstantiateCloud(int area, GameObject prefab)
	{
		GameObject obj = SceneManager.Instantiate(prefab) as GameObject;
		Transform t = obj.transform;
		t.parent = m_cloud_object_root[area].transform;
		// The cloud sits at x -1136 (half of the 2272 stride used in LoadArea) under the area's
		// cloud root and is turned 180 degrees about Y.
		t.localPosition = new Vector3(-1136, 0, 0);
		t.localRotation = Quaternion.Euler(0, 180, 0);
		t.localScale = new Vector3(1, 1, 1);
	}
	/// <summary>
	/// 雲を削除
	/// </summary>
	void DestroyCloud(int area)
	{
		Transform t = m_cloud_object_root[area].transform;
		// Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
		// inside the loop and indexing by i reaches every child.
		for(int i = 0; i < t.childCount; ++i) {
			Transform child = t.GetChild(i);
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// 雲を再配置
	/// </summary>
	public void ArrangeCloud(int area)
	{
		// Area 0 has no earlier area, so there are no old clouds to remove before placing the new
		// one.
		if(area != 0) {
			DestroyCloud(area-1);
		}
		InstantiateCloud(area, m_map_cloud);
	}

	/// <summary>
	/// 解放時の雲を削除
	/// </summary>
	public void DestroyOpenCloud()
	{		
		// Removes the clouds under the last opened area's root, which is where OpenArea placed the
		// opening cloud.
		DestroyCloud(m_area_open_step - 1);
	}

	/// <summary>
	/// 船のロード
	/// </summary>
	public void LoadMapShip()
	{
		// The ship is a plain object built with new, not a component, and is replaced on each
		// call.
		m_map_ship = new MapShip();
		m_map_ship.Load();
	}

	// UI ロード
	void LoadUI()
	{
		// Created inside the "map" UI group; the back-reference set on the next lines lets MapUI
		// reach MapMain.
		UIManager.BeginGroup("map");
		GameObject obj = UIManager.Create(m_ui_prefab, PANEL_TYPE.UI_MAIN);
		m_map_main.m_map_ui = obj.GetComponent<MapUI>();
		m_map_main.m_map_ui.m_map_main = m_map_main;

		UIManager.EndGroup();
	}

	public void DestroyHub()
	{
		if(m_area != null) {
			for(int area = 0; area < m_area.Length; ++area) {
				for(int i = 0; i < m_area[area].GetHubsCount(); ++i) {
					// Only the 2D icon objects are destroyed; hubs with no icon are skipped by the
					// Unity null check.
					if(m_area[area].GetHub(i).m_gameobject_2d) {
						GameObject.Destroy(m_area[area].GetHub(i).m_gameobject_2d);
					}
				}
			}
		}
	}

	// マップ帰りを検知し
	// イベント戦終了なら再度Awakeをさせない
	public bool CheckBackFromRTS()
	{
		// Returns true only for a return from a cleared battle, and clears the return flag so a
		// second call returns false.
		if(GameWork.s_map_start_data.m_is_battle_return && GameWork.s_map_start_data.m_is_battle_cleared) {
			GameWork.s_map_start_data.m_is_battle_return = false;
			return true;
		}
		return false;
	}

	// インゲームチュートリアルのチェック
	public virtual void CheckIngameTutorial()
	{
	}

	// 加入ヒーローを取得
	public int GetJoinInHeroId()
	{
		// Returns 0 when the next area already has an entry in the user's areas; otherwise returns
		// that area's hero. m_area_open_step must still index a valid ID in the series.
		if(UserDataManager.Areas.ContainsKey(GetNextAreaId()))
		{
			return 0;
		}
		else
		{
			return GetArea(GetNextAreaId()).GetHeroId();
		}
	}
	/// 現在選択されているエリアID取得
	public int GetCurrentAreaId()
	{
		// Returns 0 before SetAreaData has created m_area.
		if(m_area == null) {
			return 0;
		}
		return m_area[m_current_area_index].GetId();
	}

	/// 新しくできるエリアID取得
	protected int GetNextAreaId()
	{
		return m_series.GetIds()[m_area_open_step];
	}

	// エリア取得
	protected MapArea GetArea(int id)
	{
		// Linear search by area ID; returns null when the ID is not in this series.
		for(int i = 0; i < m_area.Length; ++i) {
			if(m_area[i].GetId() == id) {
				return m_area[i];
			}
		}
		return null;
	}

	// エリアIDから番地を取得
	protected int GetAreaIDToIndex(int id)
	{
		for(int i = 0; i < m_area.Length; ++i) {
			if(m_area[i].GetId() == id) {
				return i;
			}
		}
		// An unknown ID returns 0, the same as the first area; GetPrologueDrama therefore maps a
		// cleared prologue ID of 0 to area index 0.
		return 0;
	}

	// コースを開く
	protected void CourseEnable( int area, int hub )
	{
		// Cultivate IDs of 0 mean no target, so the course, hub and colour helpers below all
		// return early on hub 0.
		if(hub == 0) {
			return;
		}
		// The hub ID is turned into its index within the area, and the course is looked up by that
		// index.
		MapCourse course = GetArea(area).GetCourseFromStartEnd(GetArea(area).GetHubIndexFromID(hub));
		if(course != null) {
			course.Enable();
		}
	}

	// ヒブを開く
	protected void HubEnable( int area, int hub, bool force = false)
	{
		if(hub == 0) {
			return;
		}
		
		// Without force, a hub is enabled only if the user has at least one quest at that area and
		// hub; CheckHubOpen relies on this so targets with no quests stay hidden.
		if(!force && QuestUtil.GetUserQuestsByAreaAndHub(area, hub, true).Count == 0)
		{
			return;
		}

		MapHub temp = GetArea(area ).GetHubFromID(hub);
		temp.Enable();
	}

	// ヒブを表示しない
	protected void HubInvisible( int area, int hub )
	{
		if(hub == 0) {
			return;
		}
		MapHub temp = GetArea(area ).GetHubFromID(hub);
		temp.Invisible();
	}

	protected void HubSetDisabledColor( int area, int hub)
	{
		if(hub == 0) {
			return;
		}
		GetArea(area).GetHubFromID(hub).SetDisabledColor();
	}

	public bool IsHubEnable( int area_id, int hub_id )
	{
		// GetArea returns null for an area outside the series, so these lookups need an area ID
		// that belongs to it.
		return GetArea(area_id).GetHubFromID(hub_id).GetActive();
	}

	public Vector3 GetHubPosition( int area_id, int hub_id )
	{
		return GetArea(area_id).GetHubFromID(hub_id).m_gameobject_3d.transform.position;
	}

	public int GetAreaMax()
	{
		return m_area.Length;
	}

	public GameObject GetHubIconObject( int area_id, int hub_id )
	{
		return GetArea(area_id).GetHubFromID(hub_id).m_gameobject_2d;
	}

	// エピローグかを判定
	public bool IsEpilogue(SvQuestData detail)
	{
		// Compares against the last ID in the series; with IDs {101, 102, 103}, a cultivate_map_id
		// of 103 or higher counts as the epilogue.
		return detail.cultivate_map_id >= m_series.GetIds()[m_series.GetIds().Length - 1];
	}

	// 素材を生成するかを確認
	public virtual bool GetHubProductResourse()
	{
		return false;
	}

	// 宝箱クエストか
	public bool IsTresureIconPlaying()
	{
		// Reads the hub at the current area and hub indexes, so it reflects the most recent
		// selection.
		return m_area[m_current_area_index].GetHub(m_current_hub_index).IsTresureIconPlaying();
	}

	// 最終エリアか
	public bool IsLastArea()
	{
		// True when the current area is the last opened one, index m_area_open_step - 1.
		return m_current_area_index == m_area_open_step -1;
	}

	/// <summary>
	/// シリーズを取得
	/// </summary>
	public int GetMapSeries()
	{
		return m_map_series;
	}

	// データをセット
	public virtual void SetAreaData()
	{
		// Restores a prologue left pending by OpenArea, so it can still play if the scene is
		// reloaded before the prologue runs.
		m_prologue_story = PlayerPrefs.GetInt("prologue_story" + m_map_series, 0);

		m_series = DataTableManager.GetData<MapSeries>(m_map_series);
		// Sized to the series ID list, which keeps m_area parallel to GetIds().
		m_area = new MapArea[m_series.GetIds().Length];
		for(int i = 0; i < m_area.Length; i++) {
			m_area[i] = DataTableManager.GetData<MapArea>(m_series.GetIds()[i]);
		}

		// ユーザーデータから解放している場所を設定
		foreach(int id in m_series.GetIds()) {
			// An area counts as open only when its key is present and its value is true.
			if(UserDataManager.Areas.ContainsKey(id) && UserDataManager.Areas[id]) {
				GetArea(id).Open();
				FirstHubEnable(id);
			}
		}
	}

	protected virtual void FirstHubEnable(int area)
	{
	}

	// データをクリア
	public void ClearAreaData()
	{
		foreach(MapArea area in m_area) {
			area.Clear();
		}
	}

	/// <summary>
	/// マップエリアのロードを実行
	/// </summary>
	private void LoadArea(int area_index)
	{
		// OpenArea calls this with m_area_open_step + 1 on its second call, which can reach the
		// array length, so this bound returns early.
		if(area_index >= m_area.Length) {
			return;
		}

		// 開放されているエリアならロード
		if(m_area[area_index].IsOpen()) {
			// The background's x offset is the width total times 2272. With open widths 1 and 2,
			// area 0 starts at 0, area 1 at 2272 and area 2 at 3 × 2272 = 6816.
			UIWidget bg = m_area[area_index].LoadBG(m_map_object_root[area_index].transform, m_map_total_width * 2272);
			m_map_main.m_map_camera.AddWidgets(bg);
			m_area[area_index].LoadObjects(m_map_object_root[area_index].transform, new MapHub.OnClickDelegate(OnClickMapButton));

			// The course that leaves this area is enabled only when the following area is also
			// open.
			if(area_index < m_area.Length -1 && m_area[area_index + 1].IsOpen()) {
				MapCourse course = m_area[area_index].GetTerminateCourse();
				if(course != null) {
					course.Enable();
				}
			}
			// Both counters advance only for open areas, which is why m_area_open_step ends up
			// equal to the number of leading open areas.
			m_map_total_width += m_area[area_index].GetWidth();
			m_area_open_step++;
		}
		else {
			// Only the first unopened area right after an open one, and not the last area in the
			// series, is moved to the next slot and covered by clouds; later unopened areas are
			// left alone.
			if(area_index != 0 && m_area[area_index - 1].IsOpen() && area_index < m_area.Length -1) {
				// エリアを次の位置に配置
				m_map_object_root[area_index].transform.localPosition = new Vector3(m_map_total_width * 2272, 0, 0);
				ArrangeCloud(area_index);
			}
		}
	}

	// 宝箱のアイコンを非表示にする
	public void TresureIconDisable(SvQuestData detail)
	{
		// Returns silently when the quest's area is not in this series; non-treasure hubs are left
		// unchanged.
		MapArea area = GetArea(detail.area_id);
		if(area == null) {
			return;
		}
		MapHub hub = area.GetHubFromID(detail.position_id);
		if( MapHub.IsTreasure(hub.GetHubType()))
		{
			hub.DisableTresureIcon();
		}
	}

	/// <summary>
	/// Badges and both open buttons are reset first, so that CheckCourseOpen can turn the buttons
	/// back on. Hubs are enabled before courses, and CheckAreaState runs last because it reads
	/// whether the area open button is enabled.
	/// </summary>
	public void CheckMapState()
	{
		foreach(MapArea mapArea in m_area)
		{
			mapArea.BadgeClear();
		}
		m_map_main.m_map_ui.SetAreaOpenButton(false);
		m_map_main.m_map_ui.SetChapterOpenButton(false, 0);

		CheckHubOpen();
		foreach(MapArea mapArea in m_area)
		{
			mapArea.SetupDisableObject();
		}
		CheckCourseOpen();

		CheckAreaState();
    }

    /// <summary>
    /// Recomputes resources and badges for every area; the balloon chain is skipped for series 2
    /// and 3.
    /// </summary>
    public void CheckAreaState()
    {
		// エリアボタンの計算
		for(int i = 0; i < m_area.Length; ++i) {
			m_area[i].CalcProductResources();
			m_area[i].SetBadge();

			// 冒険シリーズはボタンを使わない
			if(m_map_series != 2 && m_map_series != 3) {

				// 数珠つなぎボタン
				bool is_next_chain = false;
				// The last area never chains. Area i chains when area i + 1 is open, or when area
				// i is open and the area open button is enabled.
				if(i < m_area.Length - 1) {
					is_next_chain = m_area[i+1].IsOpen();

					// 次のマップボタンが有効ならばchainも有効
					if(m_area[i].IsOpen() && !is_next_chain) {

						// 次のマップボタンが有効?
						is_next_chain = m_map_main.m_map_ui.GetIsAreaOpenButtonEnable(true);
					}
				}

				m_area[i].SetBalloon(is_next_chain);
			}
		}

	}

	public MapSeries GetSeries()
	{
		return m_series;
	}

	// 各エリアの有効、未有効チェック
	private void CheckCourseOpen()
	{
		// Goes through the user's quests in this series; cleared quests open courses and buttons,
		// and uncleared ones add badges and "next" marks.
		foreach(SvQuestAllData questData in QuestUtil.GetUserQuestBySeries(m_series.GetIds())) {
			SvQuestData quest = QuestUtil.GetBaseQuestByID(questData.quest_id);

			// フレンド貢献ヒブは最後の判定に使いたいので先にチェック
			if(quest.type == QuestUtil.QuestTypeHifu) {
				// Friend share is marked on every such hub, cleared or not, before the other
				// checks.
				MapHub hub = GetArea(quest.area_id).GetHubFromID(quest.position_id);
				hub.SetFriendShare(true);
			}

			if(questData.is_cleared == 1) {
				// クリア済み
				TresureIconDisable(quest);

				// 最後クエストから繋がるコースがなければスキップ
				if(QuestUtil.GetLastQuestId() == questData.quest_id) {
					// The last quest is skipped here, so its courses are not enabled;
					// ItemGotDialogClosed works from QuestUtil's last-quest data to draw them.
					continue;
				}

				// A quest can open up to three courses; IDs of 0 are ignored by CourseEnable.
				CourseEnable(quest.area_id, quest.cultivate_id1);
				CourseEnable(quest.area_id, quest.cultivate_id2);
				CourseEnable(quest.area_id, quest.cultivate_id3);

				// エリア解放等が直前のクエストで発生していた場合を処理
				CheckAreaOpenButton(quest);

				// Map objects unlocked by cleared quests are enabled here with true, while
				// DrawCourseEndCheck passes false together with a completion callback.
				if(quest.enable_map_object != 0) {
					GetArea(quest.area_id).EnableDisabledMapObject(quest.enable_map_object, true);
				}
			}
			else
			{
				// 進行可能クエストは未クリアでもバッジを表示する
				if(QuestUtil.IsPlayableQuest(quest.type)) {
					// Badges count playable uncleared quests; map and extend quests also mark
					// their hub as "next".
					IncrementBadge(quest);
				}
				if(quest.type == QuestUtil.QuestTypeMap ||
				   quest.type == QuestUtil.QuestTypeExtend) {
					SetNextIcon(quest, true);
				}
			}
		}
	}

	/// <summary>
	/// Like SetNextIcon below, this assumes the quest's area is in this series, since GetArea is
	/// not null-checked.
	/// </summary>
	private void IncrementBadge(SvQuestData detail)
	{
		MapHub hub = GetArea(detail.area_id).GetHubFromID(detail.position_id);
		hub.IncrementBadge();
	}

	private void SetNextIcon(SvQuestData detail, bool b)
	{
		MapHub hub = GetArea(detail.area_id).GetHubFromID(detail.position_id);
		hub.SetNext(b);
	}

	// 次のエリアを解放するボタンを見えるようにする
	private void CheckAreaOpenButton(SvQuestData detail)
	{
		// A cultivate_map_id of 0 means the quest opens no area.
		if(detail.cultivate_map_id != 0) {
			// The chapter button applies only when the target area is neither in the user's areas
			// nor in this series.
			bool isChapter = true;
			// シリーズ内で解放済みエリアなら章解放ボタンの条件を満たさない
			if( UserDataManager.Areas.ContainsKey(detail.cultivate_map_id) ) {
				isChapter = false;
			}
			foreach(int area_id in m_series.GetIds()) {
				if(detail.cultivate_map_id == area_id) {
					isChapter = false;
				}
			}

			// An epilogue target always keeps isHigher true. Otherwise it becomes false when the
			// target is in this series and the user already has it, or in hard mode when
			// IsNextHardOpen fails.
			bool isHigher = true;
			bool isEpiloge = IsEpilogue(detail);
			if(!isEpiloge) {
				foreach(int area_id in m_series.GetIds()) {
					if(detail.cultivate_map_id == area_id) {
						if(UserDataManager.Areas.ContainsKey(area_id)) {
							isHigher = false;
						}
					}
				}

				if(m_is_hard_mode && !IsNextHardOpen(detail.area_id)) {
					isHigher = false;
				}
			}

			// シリーズ外の新規エリアが出来た
			if(isChapter) {
				// The chapter button takes priority; the area button is considered only when
				// isChapter is false.
				m_map_main.m_map_ui.SetChapterOpenButton(true, detail.cultivate_map_id);
			}
			// シリーズ内の次のエリアが解放
			else if(isHigher) {
				m_map_main.m_map_ui.SetAreaOpenButton(true, isEpiloge);
			}
		}
	}

	// 次の難関に行けるダイアログ表示チェックを行う
	public bool IsNextHardOpen(int area)
	{
		// Looks up the map data of area + 1 for its base_area, then returns true as soon as any
		// cleared quest in that base area opens a map (cultivate_map_id not 0).
		int base_area = BaseDataManager.GetMapData(area + 1).base_area;

		foreach(SvQuestAllData quest in UserDataManager.Quests.Values) {
			if(quest.is_cleared != 0) {
				SvQuestData quest_data = QuestUtil.GetBaseQuestByID(quest.quest_id);
				if(quest_data.area_id == base_area
				   && quest_data.cultivate_map_id != 0) {
					return true;
				}
			}
		}
		return false;
	}

	// 各ヒブの有効、未有効チェック
	protected virtual void CheckHubOpen()
	{
		// Runs before CheckCourseOpen in CheckMapState. Hubs reached by cleared quests are
		// enabled, and the cleared quest's own hub loses its "next" mark.
		foreach(SvQuestAllData questData in QuestUtil.GetUserQuestBySeries(m_series.GetIds())) {
			SvQuestData quest = QuestUtil.GetBaseQuestByID(questData.quest_id);

			if(questData.is_cleared == 1) {
				// クリア済み
				if(quest.type == QuestUtil.QuestTypeExtend) {
					// Cleared extend quests grey out their own hub.
					HubSetDisabledColor(quest.area_id, quest.position_id);
				}

				// 最後クエストから繋がるコースがなければスキップ
				if(QuestUtil.GetLastQuestId() == questData.quest_id) {
					// Same as in CheckCourseOpen: the last quest's targets are left to the
					// post-quest flow.
					continue;
				}

				// ヒブを有効化
				HubEnable( quest.area_id, quest.cultivate_id1 );
				HubEnable( quest.area_id, quest.cultivate_id2 );
				HubEnable( quest.area_id, quest.cultivate_id3 );

				// 既に進行可能なクエストならここで表示
				SetNextIcon(quest, false);
			}
		}
		// Hook for subclasses, called after the quest loop.
		HubEnableAdditive();
	}

	// 各ヒブの有効、未有効のチェック追加処理
	protected virtual void HubEnableAdditive()
	{
	}

	// マップエリアの開放
	public void OpenArea()
	{
		// With 4 series IDs, a step of 3 or more opens nothing and only plays the area BGM.
		if(m_area_open_step >= m_series.GetIds().Length -1) {
			PlayAreaBGM();
			return;
		}

		// The user data is updated locally first, so the area counts as open in later checks
		// without reloading.
		UserDataManager.Areas[m_series.GetIds()[m_area_open_step]] = true;
		m_area[m_area_open_step].Open();

		// エリアを開放
		LoadArea(m_area_open_step);
		// The first LoadArea loads the newly opened area and advances m_area_open_step; the
		// second, now with the next index, places the following unopened area and its clouds.
		LoadArea(m_area_open_step);

		// 雲の表示
		InstantiateCloud(m_area_open_step -1, m_map_cloud_open);

		// カメラの設定
		m_map_main.m_map_camera.CalculateWidgets();

		// プロローグ決定
		m_map_main.SetAreaOpenAnimationStart();

		// Clamped to 0 so that m_area is never indexed with -1.
		int prev_area_step = m_area_open_step - 1;
		if(prev_area_step < 0) {
			prev_area_step = 0;
		}
		// The prologue becomes the newly opened area's ID and is saved, so OnClickMapButton on its
		// hub 1 starts the prologue.
		int new_prologue_story_area_id = m_area[prev_area_step].GetId();

		m_prologue_story = new_prologue_story_area_id;
		PlayerPrefs.SetInt("prologue_story" + m_map_series, m_prologue_story);
	}

	/// <summary>
	/// エリアの最初のクエスト拠点を開く
	/// </summary>
	public void OpenFirstHub()
	{
		// エリアのコース、クエストの有効化
		{
			// 前のエリアのコースを開けておく
			MapCourse course = m_area[m_current_area_index - 1].GetTerminateCourse();
			// Requires m_current_area_index of at least 1, because the previous area's exit course
			// and root are used here and in MoveToHub below.
			if(course != null) {
				course.Activate();
			}

			// クエストを有効化
			MapHub hub = m_area[m_current_area_index].GetHub(0);
			// The first hub (index 0) of the current area is activated; the badge loop queries hub
			// 1 of area ID m_current_area_index + 1.
			hub.Activate();

			// バッジの表示
			List<SvQuestAllData> quests = QuestUtil.GetUserQuestsByAreaAndHub(m_current_area_index + 1, 1, false);
			// One badge per quest found; map-type quests also mark the hub as "next".
			foreach(SvQuestAllData quest in quests) {
				hub.IncrementBadge();
				if(QuestUtil.GetBaseQuestByID(quest.quest_id).type == QuestUtil.QuestTypeMap) {
					hub.SetNext(true);
				}
			}
			hub.SetBadge();
		}

		for(int i = 0; i < m_area.Length; ++i) {
			// Same chain rule as CheckAreaState, except that area i does not need to be open for
			// the open button to enable its chain.
			if(m_map_series != QuestUtil.QuestSeriesAdventure && m_map_series != QuestUtil.QuestSeriesAdventureForHard) {
				// 数珠つなぎボタン
				bool is_next_chain = false;
				if(i < m_area.Length - 1) {
					is_next_chain = m_area[i+1].IsOpen();
					// 次のマップボタンが有効ならばchainも有効
					if(!is_next_chain) {

						// 次のマップボタンが有効?
						is_next_chain = m_map_main.m_map_ui.GetIsAreaOpenButtonEnable(true);;
					}
				}

				m_area[i].SetBalloon(is_next_chain);
			}
		}
		// The ship moves from the previous area's root to the first hub of the newly opened area.
		m_map_ship.MoveToHub(
			m_area[m_current_area_index],
			m_area[m_current_area_index - 1],
			m_area[m_current_area_index].GetHub(0).GetID(),
			m_map_object_root[m_current_area_index].transform,
			m_map_object_root[m_current_area_index - 1].transform,
			false,
			null);
	}

	// エリアごとのBGMを再生
	public void PlayAreaBGM()
	{
		// AreaMoveNextArea turns auto change off, and then nothing plays until
		// SetAutoChangeBGM(true).
		if(!m_auto_change_bgm) {
			return;
		}

		m_current_bgm = m_area[m_current_area_index].GetBGM();
		BgmManager.StartBGM(m_current_bgm);
	}

	public void SetAutoChangeBGM(bool b)
	{
		m_auto_change_bgm = b;
	}

	virtual protected void ItemClosed(WindowResponse.Reply rep)
	{
		// With no caller callback the default flow ItemGotDialogClosed runs; the callback is then
		// reset, and the in-game tutorial request is made in either case.
		if(m_item_closed_delegate == null) {
			ItemGotDialogClosed(rep);
		} else {
			m_item_closed_delegate(rep);
		}
		m_item_closed_delegate = null;

		TutorialManager.RequestIngameTutorial_QuestEnd();
	}

	/// アイテム獲得ダイアログ
    public void ItemDetailDialog(System.Action<WindowResponse.Reply> closed = null, bool treasure = false)
    {
        // Stored before the early return, so the caller's callback still runs through ItemClosed
        // when there is no battle result.
        m_item_closed_delegate = closed;
        System.Action<WindowResponse.Reply> callback = ItemClosed;
        if(GameWork.s_btl_result_data == null || GameWork.s_btl_result_data.result_data == null) {
            callback(WindowResponse.Reply.Accept);
            return;
        }
		SeManager.PlayJingle("ME_03");
		// Dialogs chain as ship window, then landmark window, then ItemClosed; each step is
		// included only when the result has a ship or landmark.
		if(GameWork.s_btl_result_data.result_data.win_ship_list != null && GameWork.s_btl_result_data.result_data.win_ship_list.Length > 0) {
			callback = ItemShipGotDialog;
		} else if(GameWork.s_btl_result_data.result_data.win_landmark != 0) {
			callback = ItemLandmarkGotDialog;
		}
		if(treasure) {
			SvAchievement type = GameWork.s_map_start_data.m_hard_achievement;

			if(m_is_hard_mode 
			   && type != null
			   && type.is_receivable == 1)
			{
				// For a treasure in hard mode the achievement is marked as received here, so
				// HardModeAchievementGotWindow later skips its dialog.
				type.is_receivable = 0;
			}

			SvQuestRewardData[] rewards = GameWork.s_btl_result_data.result_data.rewards;
			SvQuestRewardCrewData[] crews = GameWork.s_btl_result_data.result_data.crews;
			// Slots 0 to 2 hold gold, food and CP, plus one slot per reward. With 5 rewards of
			// which 2 are money, the length is 8, slots 3 to 5 are filled and slots 6 and 7 stay
			// null.
			SvItemData[] items = new SvItemData[(rewards != null ? rewards.Length : 0) + 3];
			long[] heroids = new long[crews.Length];
			for(int i = 0; i < crews.Length; ++i) {
				heroids[i] = crews[i].crew_id;
			}
			// 同じGainKindの報酬は加算する
			items[0] = new SvItemData();
			items[0].category = (int)ItemUtil.GainKind.MONEY;
			items[0].num = GameWork.s_btl_result_data.result_data.win_gold;
			items[1] = new SvItemData();
			items[1].category = (int)ItemUtil.GainKind.FOOD;
			items[1].num = GameWork.s_btl_result_data.result_data.win_food;
			items[2] = new SvItemData();
			items[2].category = (int)ItemUtil.GainKind.CP;
			items[2].num = GameWork.s_btl_result_data.result_data.win_cp;

			int addIndex = 0;
			if(rewards != null && rewards.Length > 0) {
				foreach(SvQuestRewardData data in rewards) {
					if(data.reward_data.category == (int)ItemUtil.GainKind.MONEY) {
						items[0].num += data.reward_data.num;
					} else if(data.reward_data.category == (int)ItemUtil.GainKind.FOOD) {
						items[1].num += data.reward_data.num;
					} else if(data.reward_data.category == (int)ItemUtil.GainKind.CP) {
						items[2].num += data.reward_data.num;
					} else {
						items[3 + addIndex] = data.reward_data;
						addIndex++;
					}
				}
			}

			// Null slots are skipped; the dialog appears if any amount is non-zero or there are
			// crew heroes, and otherwise the chain continues at once with Accept.
			int total = 0;
			foreach(SvItemData item in items) {
				if(item != null) {
					total += item.num;
				}
			}
			if(total != 0 || (heroids != null && heroids.Length > 0)) {
				ItemUtil.ShowItemGetDialog(items, heroids, callback);
			} else {
				callback(WindowResponse.Reply.Accept);
			}
		} else {
			// A non-treasure quest shows the clear direction with gold, food, CP, three-star CP
			// and guild reward, and continues through the same callback chain.
			bool isTravelEvent = QuestUtil.IsTravelEventArea(QuestUtil.GetLastBaseQuest().area_id);
			MapQuestClearDirection.Open(true, isTravelEvent, GameWork.s_btl_result_data.result_data.win_gold, GameWork.s_btl_result_data.result_data.win_food, callback, Localization.Get("QUEST_CLEAR"), GameWork.s_btl_result_data.result_data.win_cp, 
			                            GameWork.s_btl_result_data.result_data.win_3Star_cp, GameWork.s_btl_result_data.result_data.guild_cmd_reward
			);
		}
    }

	/// 船獲得ダイアログ
	void ItemShipGotDialog(WindowResponse.Reply closed)
	{
		// Continues to the landmark window when a landmark was won, otherwise ends the chain in
		// ItemClosed.
		System.Action<WindowResponse.Reply> callback = ItemClosed;
		if(GameWork.s_btl_result_data.result_data.win_landmark != 0) {
			callback = ItemLandmarkGotDialog;
		}
		MapShipGotWindow.Open(GameWork.s_btl_result_data.result_data.win_ship_list, callback);
	}

	/// ランドマーク獲得ダイアログ
	void ItemLandmarkGotDialog(WindowResponse.Reply closed)
	{
		System.Action<WindowResponse.Reply> callback = ItemClosed;
		MapLandmarkGotWindow.Open(GameWork.s_btl_result_data.result_data.win_landmark, callback);
	}


	/// <summary>
	/// アイテム獲得ダイアログ閉じれれた
	/// </summary>
	public void ItemGotDialogClosed(WindowResponse.Reply rep)
	{
		// Runs in order: hard achievement dialog, next quest introduction, then either the course
		// drawing animation or the area open buttons.
		HardModeAchievementGotWindow( () => {
			IntroductionNextQuest( () => {
				// A first cultivate ID that is not 0 starts the course chain at step 0;
				// DrawCourseEndCheck advances through the remaining IDs.
				if(QuestUtil.GetLastCultivateId(0) != 0) {
					m_cultivate_step = 0;
					m_current_area_index = GetAreaIDToIndex(QuestUtil.GetLastAreaId());
					CourseOpen( m_current_area_index, m_area[m_current_area_index].GetHubIndexFromID(QuestUtil.GetLastCultivateId(0)) );

					PlayAreaBGM();
				}
				else {
					int cultivate_map_id = QuestUtil.GetLastBaseQuest().cultivate_map_id;
					// Only an area the user does not have yet leads to a button.
					if(cultivate_map_id != 0 && !UserDataManager.Areas.ContainsKey(cultivate_map_id)) {
						// A target outside this series is a new region and gets the chapter
						// button; one inside the series gets the area button, set to isHigher.
						bool isRegion = true;
						foreach(int area_id in m_series.GetIds()) {
							if(cultivate_map_id == area_id) {
								isRegion = false;
							}
						}

						int base_area = BaseDataManager.GetMapData(cultivate_map_id).base_area;
						bool isHigher = true;

						if(m_is_hard_mode && !IsNextHardOpen(QuestUtil.GetLastBaseQuest().area_id)) {
							isHigher = false;
						}

						// シリーズ外の新規エリアが出来た
						if(isRegion) {
							m_map_main.m_map_ui.SetChapterOpenButton(isRegion, cultivate_map_id);
						}
						// シリーズ内の次のエリアが解放
						else {
							m_map_main.m_map_ui.SetAreaOpenButton(isHigher, IsEpilogue(QuestUtil.GetLastBaseQuest()));
						}

						// Rebuilt so the balloons reflect the area button just set.
						CheckAreaState();
					}
					SvQuestData lastQuest = QuestUtil.GetLastBaseQuest();
					if(lastQuest != null) {
						TresureIconDisable(lastQuest);
					}
					// Ends the flow; course drawing ends through DrawCourseEndCheck instead.
					SetNomalState();
				}
			});
		});
	}

	void HardModeAchievementGotWindow(Action callback)
	{
		SvAchievement achievement = GameWork.s_map_start_data.m_hard_achievement;

		// Skipped when not in hard mode, or when there is no achievement or it is not receivable.
		if(!m_is_hard_mode 
		   || (m_is_hard_mode && (achievement == null || achievement.is_receivable == 0)))
		{
			callback();
			return;
		}

		string reward_text = string.Empty;
		bool is_first = true;
		// Reward texts are joined with "、" between entries and with no leading separator.
		foreach(SvItemData reward in achievement.reward_list) {
			if(!is_first) {
				reward_text += "、";
			}
			is_first = false;

			reward_text += ItemUtil.CreateItemText(reward.category, reward.id, reward.num);
		}
		string text = string.Format(Localization.Get("MAP_UI_HARD_ACHIEVEMENT_TEXT"), achievement.val, reward_text);
		UIDialogData data = new UIDialogData(
			Localization.Get("MAP_UI_HARD_ACHIEVEMENT_CAPTION"),
			text,
			DialogBase.Type.Confirm,
			Localization.Get("DIALOG_BUTTON_OK"),
			Localization.Get("DIALOG_BUTTON_OK"));
		
		// On close the achievement is marked received locally, and the callback runs only after
		// the server receive request completes.
		DialogMessage.Open(data, null, (WindowResponse.Reply rep) => {
			achievement.is_receivable = 0;
			
			m_map_main.m_map_communication.ReceiveHardModeAchievement(() => {
				callback();
			});
		}, false);
	}
	
	void IntroductionNextQuest(Action callback)
	{
		SvQuestData last_quest = QuestUtil.GetLastBaseQuest();

		int open_quest_id = 0;
		// Only drama and battle quests introduce a next quest: the first base quest whose
		// activate_parameter equals the last quest's ID.
		if(last_quest.type == QuestUtil.QuestTypeDrama || last_quest.type == QuestUtil.QuestTypeBattle) {
			foreach(SvQuestData quest_data in BaseDataManager.GetBaseData().questList.Values) {
				if(quest_data.activate_parameter == last_quest.id) {
					open_quest_id = quest_data.id;
					break;
				}
			}
		}
		if(open_quest_id > 0) {
			SvQuestData quest_data = QuestUtil.GetBaseQuestByID(open_quest_id);
			MapArea map_data = DataTableManager.GetData<MapArea>(quest_data.area_id);

			// A playable quest gets a No/Yes dialog and Accept jumps to it; otherwise a notice is
			// shown. The callback runs in both cases after the dialog closes.
			if(QuestUtil.CanPlayQuest(open_quest_id)) {
				UIDialogData data = new UIDialogData(
					Localization.Get("INTRODUCTION_NEXT_QUEST_TITLE"),
					string.Format(Localization.Get("INTRODUCTION_NEXT_QUEST_CONTEXT"), map_data.GetTitle(), quest_data.title_text),
					DialogBase.Type.NoYes,
					Localization.Get("INTRODUCTION_NEXT_QUEST_GO"),
					Localization.Get("INTRODUCTION_NEXT_QUEST_NO"));
				System.Action<WindowResponse.Reply> close_action = (WindowResponse.Reply rep) => {
					if(rep == WindowResponse.Reply.Accept) {
						QuestUtil.JumpQuestMap(open_quest_id, false, DIALOG_KIND.NONE);
					}
					callback();
				};
				
				DialogMessage.Open(data, null, close_action);
			} else {
				UIDialogData data = new UIDialogData(
					Localization.Get("INTRODUCTION_NEXT_QUEST_TITLE"),
					Localization.Get("INTRODUCTION_NEXT_QUEST_NOT_OPEN"),
					DialogBase.Type.Confirm,
					Localization.Get("INTRODUCTION_NEXT_QUEST_OK")
				);
				System.Action<WindowResponse.Reply> close_action = (WindowResponse.Reply rep) => {
					callback();
				};
				
				DialogMessage.Open(data, null, close_action);
			}
		} else {
			callback();
		}
	}

	public void ShareQuestOpenDialog()
	{
		// Returns before the list is cleared, so the pending quests stay for a later call.
		if(TutorialManager.IsTutorial) {
			// メインストーリーまでスキップするチュートリアル中は表示しない
			return;
		}
		SvQuestAllData[] quests = GameWork.s_btl_result_data.open_friend_share_quests;
		if(quests != null && quests.Length > 0) {
			// The first time, the share quest tutorial is requested instead of the dialog.
			if(!TutorialManager.IsIngameTutorialDone(TutorialIngameDef.MAP_ShareQuest)) {
				TutorialManager.RequestTutorial_Ingame(new TutorialIngameDef[]{ TutorialIngameDef.MAP_ShareQuest });
			} else {
				UIDialogData data = new UIDialogData(
					Localization.Get("FRIEND_SHARE_QUEST_OPEN_DIALOG_TITLE"),
					Localization.Get("FRIEND_SHARE_QUEST_OPEN_DIALOG_TEXT"),
					DialogBase.Type.NoYes,
					Localization.Get("FRIEND_SHARE_QUEST_OPEN_DIALOG_AGITO"),
					Localization.Get("FRIEND_SHARE_QUEST_OPEN_DIALOG_CLOSE"));
				System.Action<WindowResponse.Reply> close_action = (WindowResponse.Reply rep) => {
					if(rep == WindowResponse.Reply.Accept) {
						SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.sim));
					}
				};
				
				DialogMessage.Open(data, null, close_action);
			}
			// Cleared so the prompt appears only once per battle result.
			GameWork.s_btl_result_data.open_friend_share_quests = null;
		}
	}

	/// <summary>
	/// コースオープン
	/// </summary>
	void CourseOpen(int area_index, int hub_index)
	{
		// Drawing starts only for an existing course that is not yet active; otherwise the map
		// returns to the normal state.
		m_current_course = m_area[area_index].GetCourseFromStartEnd(hub_index);

		if(m_current_course != null && !m_current_course.GetActive()) {
			m_current_area_index = area_index;
			m_current_hub_index = hub_index;
			m_course_rate = 0;

			m_map_main.SetDrawCourseInit();
		} else {
			SetNomalState();
			return;
		}
	}

	/// <summary>
	/// コースリクエスト発行直後
	/// </summary>
	public void CourseInit()
	{
		// Touch stays locked from here until DrawCourseEndCheck finishes the last course.
		UIManager.LockTouch();
		m_current_course.EnableLine();
		m_current_course.SetLineRate(m_course_rate);
	}

	/// <summary>
	/// コースリクエスト発行後
	/// </summary>
	public bool DrawCourseProcess()
	{
		// Series 3 draws a course in 0.5 s and others in 3 s; at 60 fps a 3 s course gains about
		// 0.0056 per frame and is complete after about 180 frames.
		if(m_map_series == 3) {
			// コースの描画度更新
			m_course_rate += Time.deltaTime / 0.5f;		// 0.5秒かけて描画
		} else {
			// コースの描画度更新
			m_course_rate += Time.deltaTime / 3.0f;		// 3秒かけて描画
		}

		if(m_course_rate >= 1) {
			// コースが完成したらデータのセーブ
			SaveCameraPosition();
			return true;
		}
		else {
			// 描画をコースの割合で切る
			m_current_course.SetLineRate(m_course_rate);

			// The 2D line end is mapped to x and z and added to the area root, so the camera
			// follows the line tip.
			Vector2 end = m_current_course.GetLineEnd();			
			Vector3 offset = new Vector3(end.x, 0, end.y);
			SetCameraPosition(m_map_object_root[m_current_area_index].transform.position + offset);
		}
		return false;
	}

	public bool DrawCourseEndCheck()
	{
		// Works in two phases. A call with the flag false finishes the line and activates the hub
		// and course, and the flag is set at once or when the object effect ends. The next call
		// with the flag true moves to the next cultivate ID, up to three.
		if(m_obj_effect_done) {
			m_obj_effect_done = false;
			m_cultivate_step++;
			// Another non-zero cultivate ID restarts drawing through CourseOpen and returns false;
			// otherwise touch is unlocked and true ends the chain.
			if(m_cultivate_step < 3 && QuestUtil.GetLastCultivateId(m_cultivate_step) != 0) {
				m_current_area_index = GetAreaIDToIndex(QuestUtil.GetLastAreaId());
				CourseOpen( m_current_area_index, m_area[m_current_area_index].GetHubIndexFromID(QuestUtil.GetLastCultivateId(m_cultivate_step)) );
				return false;
			}

			UIManager.UnlockTouch();
			return true;
		}
		else {
			m_course_rate = 0;
			m_current_course.SetLineRate(1);
			m_area[m_current_area_index].GetHub(m_current_hub_index).Activate();
			m_current_course.Activate();

			SvQuestData quest = QuestUtil.GetLastBaseQuest();
			if(quest.enable_map_object != 0) {
				m_obj_effect_done = false;
				m_area[m_current_area_index].EnableDisabledMapObject(quest.enable_map_object, false, 
				                                                 () => {
					m_obj_effect_done = true;
				});

				return false;
			}
			else {
				m_obj_effect_done = true;
				return false;
			}
		}
	}

	virtual public bool GetUserQuest(int area_id, int hub_id )
	{
		// Subclasses can add quests through GetUserQuestAdditve; an empty list returns false, so
		// OnClickMapButton neither moves the ship nor the camera.
		List<SvQuestAllData> questsTemp = QuestUtil.GetUserQuestsByAreaAndHub( area_id, hub_id );
		GetUserQuestAdditve(area_id, hub_id, questsTemp);

		if(questsTemp.Count == 0) {
			return false;
		}

		// ソートして generics -> [] に変更
		questsTemp.Sort(QuestListSort);
		
		// リストにセット
		m_map_main.m_map_quest_list.SetQuestList(questsTemp.ToArray());
		m_map_main.m_map_quest_list.Open();
		return true;
	}

	// クエストリストのソート
	virtual protected int QuestListSort(SvQuestAllData a, SvQuestAllData b)
	{
		var questA = QuestUtil.GetBaseQuestByID(a.quest_id);
		var questB = QuestUtil.GetBaseQuestByID(b.quest_id);

		// Sort order: higher priority first, then quests with a user record, then is_new before
		// not new, then uncleared before cleared, then lower type, then lower ID. For example,
		// priorities 5 and 3 give 3 - 5 = -2, so the priority 5 quest comes first.
		if (questA.priority != questB.priority) { return questB.priority - questA.priority; }

		int dataA = QuestUtil.GetUserQuestByID(a.quest_id) == null ? 0 : 1;
		int dataB = QuestUtil.GetUserQuestByID(b.quest_id) == null ? 0 : 1;
		
		if(dataA == dataB) {
			if(a.is_new == b.is_new) {
				if(a.is_cleared == b.is_cleared) {
					if(questA.type == questB.type) {
						return a.quest_id - b.quest_id;
					} else {
						return questA.type - questB.type;
					}
				} else {
					return a.is_cleared - b.is_cleared;
				}
			} else {
				return b.is_new - a.is_new;
			}
		}
		else {
			return dataB - dataA;
		}
	}
	virtual protected void GetUserQuestAdditve(int area_id, int hub_id, List<SvQuestAllData> quests)
	{
	}

	/// 出現プロローグ返答待ち
	public string GetPrologueDrama()
	{
		// An unknown or cleared prologue ID maps to area index 0 through GetAreaIDToIndex.
		int story_area_index = GetAreaIDToIndex(m_prologue_story);
		return m_area[story_area_index].GetPrologue();
	}

	/// 出現プロローグ終了後処理
	public void FinishPrologueDrama()
	{
		PlayAreaBGM();

		// m_prologue_story is cleared before the click, so OnClickMapButton opens the hub normally
		// instead of starting the prologue again.
		int temp = m_prologue_story;
		m_prologue_story = 0;
		PlayerPrefs.SetInt("prologue_story" + m_map_series, m_prologue_story);

		OnClickMapButton(temp, 1);
	}

	/// エピローグ返答待ち
	public string GetEpilogueDrama()
	{
		// Uses the last opened area, index m_area_open_step - 1.
		return m_area[m_area_open_step -1].GetEpilogue();
	}

	/// エピローグ処理完了
	public void FinishEpilogueDrama()
	{
		int[] area_ids = m_series.GetIds();
		// When the last opened area's ID is at or beyond the limit, the coming-soon animation
		// plays; otherwise the BGM stops and the server is asked to open the next ID, at index
		// m_area_open_step.
		if(area_ids[m_area_open_step-1] >= QuestUtil.GetLimitArea(m_series.GetIds())) {	// max_count == area_open_step で開放しきったことになる
			PlayAreaBGM();
			StartToBeContinued();
		} else {
			BgmManager.StopBGM();
			// エリアを開放
			m_map_main.m_map_communication.OpenArea(area_ids[m_area_open_step]);
		}
	}

	/// <summary>
	/// エリア開放後の今後の展開
	/// </summary>
	void StartToBeContinued()
	{
		UIManager.BeginGroup("tobe_continue");
		
		GameObject obj_;
		obj_ = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Map/anim_coming_soon.prefab", PANEL_TYPE.UI_MAIN);
		// m_area_open_animation holds whichever of the two animations was created last;
		// IsPlayingStartAreaAnimation checks its "AreaOpen" clip.
		m_area_open_animation = obj_.GetComponent<Animation>();
		UIManager.EndGroup();
	}

	/// <summary>
	/// 新規エリア開放時アニメーション
	/// </summary>
	public void StartAreaOpenAnimation()
	{
		UIManager.BeginGroup("area_open");

		GameObject obj_;
		obj_ = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Map/next_area_open.prefab", PANEL_TYPE.UI_MAIN);
		m_area_open_animation = obj_.GetComponent<Animation>();

		// アニメーションに応じたエリア名
		MapOpenAnimation map_open_ani = obj_.GetComponent<MapOpenAnimation>();
		// Shows the title of the area just opened together with the open step count.
		map_open_ani.SetAreaName(m_area[(int)m_area_open_step-1].GetTitle(), m_area_open_step);

		UIManager.EndGroup();
	}

	/// <summary>
	/// 新規エリア開放アニメーション再生中？
	/// </summary>
	/// <returns><c>true</c>, if playing start area animation was ised, <c>false</c> otherwise.</returns>
	public bool IsPlayingStartAreaAnimation ()
	{
		return m_area_open_animation.IsPlaying("AreaOpen");
	}

	/// <summary>
	/// 新規エリア開放時アニメーション削除
	/// </summary>
	public void ClearStartAreaAnimation ()
	{
		// Only the "area_open" group is cleared; the "tobe_continue" group stays.
		UIManager.ClearGroup("area_open");
	}

	/// <summary>
	/// エリアを移動する
	/// </summary>
	public void AreaMoveNextArea()
	{
		// Auto BGM is turned off and the current path cleared, so PlayAreaBGM does nothing until
		// SetAutoChangeBGM(true).
		SeManager.PlayJingle("ME_04");
		m_current_bgm = string.Empty;
		SetAutoChangeBGM(false);

		m_current_area_index = m_area_open_step -1;
		m_current_hub_index = 0;
		SaveCameraPosition();

		// Moves to the newly opened area with a duration argument of 3, where AreaMove uses 0.2.
		m_map_main.m_map_camera.SetMapBlock(m_current_area_index, 3);

		// MapScene_Gimmickの適用
		m_area[m_current_area_index].SetTreasure(false);
	}

	/// <summary>
	/// 表示を切り替える
	/// </summary>
	public void SetTreasure(bool b=true)
	{
		m_area[m_current_area_index].SetTreasure(b);
	}

	// カメラを移動する
	public void LookAtHub( int area_id, int hub_id, Vector3 offset )
	{
		// The offset is added to the hub's world position; OnClickMapButton passes half the camera
		// aspect on x.
		Vector3 hub_position = GetArea(area_id).GetHubFromID(hub_id).m_gameobject_3d.transform.position;
		hub_position += offset;
		m_map_main.m_map_camera.MoveHorizontal( hub_position, m_map_main.m_map_camera.gameObject.transform.rotation, m_map_main.m_map_camera.m_min_camera_size, 0.2f, UITweener.Method.EaseInOut );
	}

	/// <summary>
	/// マップ終了時に呼ぶ
	/// </summary>
	void SaveCameraPosition()
	{
		// 最大エリアの場所には行かせない
		if(m_current_area_index > m_series.GetIds().Length - 1) {
			m_current_area_index = m_series.GetIds().Length - 1;
		}

		PlayerPrefs.SetInt("MAP_LAST_AREA_ID" + m_map_series, m_current_area_index);
		PlayerPrefs.SetInt("MAP_LAST_HUB_ID" + m_map_series, m_current_hub_index);
		PlayerPrefs.SetFloat("MAP_SIZE" + m_map_series, m_map_main.m_map_camera.GetComponent<Camera>().orthographicSize);
	}

	/// <summary>
	/// カメラ初期位置を参照する
	/// </summary>
	public void SetInitCameraPosition()
	{
		// A pending quest open takes its area and hub from the start data, with hub 0 meaning the
		// first hub; otherwise the saved area, hub and zoom are restored.
		if(GameWork.s_map_start_data.m_is_open_quest) {
			m_current_area_index = GetAreaIDToIndex(GameWork.s_map_start_data.m_open_quest_area);
			if(GameWork.s_map_start_data.m_open_quest_hub != 0 && m_current_area_index < m_area.Length) {
				m_current_hub_index = m_area[m_current_area_index].GetHubIndexFromID(GameWork.s_map_start_data.m_open_quest_hub);
			} else {
				m_current_hub_index = 0;
			}
		} else {
			// Editorで設定された場所か、最後に居た場所が初期位置
			m_current_area_index = PlayerPrefs.GetInt("MAP_LAST_AREA_ID" + m_map_series, 0);
			m_current_hub_index = PlayerPrefs.GetInt("MAP_LAST_HUB_ID" + m_map_series, 0);
			m_map_main.m_map_camera.GetComponent<Camera>().orthographicSize = PlayerPrefs.GetFloat("MAP_SIZE" + m_map_series,  m_map_main.m_map_camera.m_init_camera_size);
		}

		// 最大エリアの場所には行かせない
		if(m_current_area_index > m_series.GetIds().Length - 1) {
			m_current_area_index = m_series.GetIds().Length - 1;
		}

		// Sets the title and mode button for the chosen area before any fallback below.
		ChangeAreaTitle(m_current_area_index);

		// ロケーション設定のクエストが進行出来るならロケーション設定位置へ移動する
		// 進行できないならエリアをExcelで設定してある番号へ移動する
		if(!m_area[m_current_area_index].GetHub(m_current_hub_index).GetActive()) {
			m_current_area_index = 0;
			m_current_hub_index = 0;
		}
		Vector3 position = m_area[m_current_area_index].GetHub(m_current_hub_index).m_gameobject_3d.transform.position;
		SetCameraPosition(position);
		
		// The ship is placed with no previous area and a true flag, where the move calls below
		// pass false.
		m_map_ship.MoveToHub(m_area[m_current_area_index], null, m_area[m_current_area_index].GetHub(m_current_hub_index).GetID(), 
							 m_map_object_root[m_current_area_index].transform, 
							 null, 
							 true);
		UpdateHubPosition(true);

		// The quest list opens only when a hub was given; the flag is cleared either way, so it
		// applies once.
		if(GameWork.s_map_start_data.m_is_open_quest) {
			if(GameWork.s_map_start_data.m_open_quest_hub != 0) {
				OnClickMapButton(GameWork.s_map_start_data.m_open_quest_area, GameWork.s_map_start_data.m_open_quest_hub);
			}
			GameWork.s_map_start_data.m_is_open_quest = false;
		}

	}

	/// <summary>
	/// カメラ開始位置を参照する
	/// </summary>
	public void SetNextStartCameraPosition()
	{
		Vector3 position = m_area[m_current_area_index].GetHub(m_current_hub_index).m_gameobject_3d.transform.position;
		// A 3 s ease-out pan that keeps the current zoom.
		m_map_main.m_map_camera.MoveHorizontal( position, m_map_main.m_map_camera.gameObject.transform.rotation, m_map_main.m_map_camera.m_camera.orthographicSize, 3, UITweener.Method.EaseOut);

	}

	/// カメラ位置を変更する
	public void SetCameraPosition(Vector3 pos, bool smooth = false)
	{
		// Smooth pans over 0.2 s at the current zoom; otherwise the camera jumps.
		if(smooth) {
			m_map_main.m_map_camera.MoveHorizontal(pos, m_map_main.m_map_camera.gameObject.transform.rotation, m_map_main.m_map_camera.m_camera.orthographicSize, 0.2f, UITweener.Method.EaseOut);
		} else {
			m_map_main.m_map_camera.SetPosition(pos);
		}
	}

	// ワールドマップを移動する
	public void AreaMove(int area)
	{
		m_map_main.m_map_camera.SetMapBlock(area, 0.2f);
	}

	public void ChangeAreaTitle(int area_index)
	{
		// Also sets m_current_area_index, which later calls such as PlayAreaBGM read.
		m_current_area_index = area_index;
		if(!m_is_hard_mode) {
			MapSeries data = DataTableManager.GetData<MapSeries>(m_hard_map_series);
			bool enable_mode_change_button = false;
			if(data != null) {
				// The hard series is indexed with this series' area index, so the two lists are
				// treated as parallel; the mode change is enabled only if that hard area is open.
				int area_id = data.GetIds()[m_current_area_index];
				if(UserDataManager.Areas.ContainsKey(area_id) && UserDataManager.Areas[area_id]) {
					enable_mode_change_button = true;
				}
			}
			m_map_main.m_map_ui.EnableModeChange(enable_mode_change_button);
		}
		else {		// 難関ならもう一度通常ルートにいける
			m_map_main.m_map_ui.EnableModeChange(true);
		}

		m_map_main.m_map_ui.SetAreaTitle(m_area[area_index].GetTitle(), 
		                                 QuestUtil.IsAreaComplete(m_series.GetIds()[area_index]));
	}

	public void OpenAreaSelectWindow()
	{
		MapAreaSelectWindow win = null;
		// win is assigned before the callback can run, so Close inside it reaches the opened
		// window.
		win = MapAreaSelectWindow.Open(m_map_series, (MapAreaSelectWindowResponse.Reply rep, int area_id, bool change_scene) => {
			win.Close();
			if(change_scene) {
				GameWork.s_map_start_data.m_is_open_quest = true;
				GameWork.s_map_start_data.m_open_quest_area = area_id;
				GameWork.s_map_start_data.m_open_quest_hub = 0;
				GameWork.s_map_start_data.m_open_quest_id = 0;

				// Maps the series number to a target scene; other series values change no scene
				// even when change_scene is true.
				switch(m_map_series)
				{
					case 6:		// 通常第二→難関第二				
						SceneManager.ChangeScene("hard_second_map", SceneManager.Type.Object, true, true, false, true, true, true);
                        break;
				case 1:		// 難関第二→通常第二
					SceneManager.ChangeScene("second_map", SceneManager.Type.Object, true, true, false, true, true, true);
						break;
					case 8:		// 通常第一 → 難関第一
						SceneManager.ChangeScene("hard_map", SceneManager.Type.Object, true, true, false, true, true, true);
						break;
					case 7:		// 難関第一 → 通常第一
						SceneManager.ChangeScene("map", SceneManager.Type.Object, true, true, false, true, true, true);
						break;
				}	
			
			} else {
				// Without a scene change the camera only scrolls to the chosen area.
				AreaMove(GetAreaIDToIndex(area_id));
			}
		});
	}

	/// マップボタンが押されたら
	virtual public void OnClickMapButton(int area_id, int hub_id )
	{
		// 処理中ならクリック動作を受けつけない
		if(m_map_main.IsProcExec()) {
			// Clicks are ignored while MapMain reports a process running.
			return;
		}

		// プロローグか判定
		if(area_id == m_prologue_story && hub_id == 1) {
			// プロローグ始まり
			m_map_main.SetDramaStartPrologue();
		} 
		else {
			// ハブの番地を代入
			m_current_area_index = GetAreaIDToIndex(area_id);
			// Stores the hub index, not its ID, for the other methods to use.
			m_current_hub_index = GetArea(area_id).GetHubIndexFromID( hub_id );

			// 宝箱
			if( MapHub.IsTreasure( GetArea(area_id).GetHub(m_current_hub_index).GetHubType() )) {
				// Treasure hubs centre the camera smoothly; the previous area is found by ID minus
				// one and may be null, in which case a null root is passed.
				SetCameraPosition(m_area[m_current_area_index].GetHub(m_current_hub_index).m_gameobject_3d.transform.position, true);
				MapArea prevArea = GetArea(area_id-1);
				if(m_map_series == 3)
				{
					// Series 3 starts the treasure request right away without waiting for the ship
					// to arrive.
					m_map_ship.MoveToHub(
						GetArea(area_id),
						prevArea,
						hub_id,
						m_map_object_root[GetAreaIDToIndex(area_id)].transform,
						prevArea != null ? m_map_object_root[GetAreaIDToIndex(area_id-1)].transform : null,
						false,
						null,
						3.0f);

					// アイコン非表示
					GetArea( area_id ).GetHub( m_current_hub_index ).TresureIconOpen();
					m_map_main.m_map_communication.TresureQuest( area_id, hub_id );
				}
				else
				{
					// Other series lock touch and send the treasure request only in the ship's
					// arrival callback.
					UIManager.LockTouch();
					// 船の位置を移動させる
					m_map_ship.MoveToHub(
						GetArea(area_id),
						prevArea,
						hub_id,
						m_map_object_root[GetAreaIDToIndex(area_id)].transform,
						prevArea != null ? m_map_object_root[GetAreaIDToIndex(area_id-1)].transform : null,
						false,
						() => {
							UIManager.UnlockTouch();
							// アイコン非表示
							GetArea( area_id ).GetHub( m_current_hub_index ).TresureIconOpen();
							m_map_main.m_map_communication.TresureQuest( area_id, hub_id );
						},
						3.0f);
				}
			}
			// ヒブ
			else {
				// クエストがそもそも一個でもあったら動作
				if( GetUserQuest(area_id, hub_id) ) {
					// Only hubs with quests move the ship, pan the camera and save the position.
					MapArea prevArea = GetArea(area_id-1);
					m_map_ship.MoveToHub(
						GetArea(area_id),
						prevArea,
						hub_id,
						m_map_object_root[GetAreaIDToIndex(area_id)].transform,
						prevArea != null ? m_map_object_root[GetAreaIDToIndex(area_id-1)].transform : null
					);

					// カメラ移動
					LookAtHub(area_id, hub_id, new Vector3(m_map_main.m_map_camera.GetAspect()/2, 0, 0));

					// カメラ位置のセーブ　
					SaveCameraPosition();
				}
			}
		}
	}

	/// 移動時に再設定が必要
	public void UpdateHubPosition( bool all = false )
	{
		// Refreshes every area, whatever the value of all.
		if(m_area != null) {
			for(int i = 0; i < m_area.Length; ++i) {
				m_area[i].UpdatePosition();
			}
		}
	} 

	/// 各状態のFinish関数
	public void SetNomalState()
	{
		// The share dialog reads the battle result before ClearLastQuest, then MapMain's process
		// is cleared and the area BGM resumes.
		ShareQuestOpenDialog();
		QuestUtil.ClearLastQuest();
		m_map_main.SetProcNull();
		PlayAreaBGM();
	}

	// 戦闘から戻ってきた時は行わないアクション
	virtual public void InsertDialog_ExceptBackFromRTS()
	{
	}

}
