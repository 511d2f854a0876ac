/*
 * Keeps one gacha tab's content widgets in step with server pack data and lays them out in an NGUI
 * table inside a scroll view. RegistGachaPack appends a pack to an existing content or
 * instantiates a new content from a prefab chosen by pack type. RebuildGacha compares a fresh pack
 * array with the current contents: it drops missing packs, adds new ones, copies fields onto kept
 * ones, destroys emptied contents, then refreshes every content and realigns. The table stays
 * disabled from Awake until AlignGacha first repositions it, and FixedUpdate rewrites the
 * free-draw label from the timestamp and count set through two write-only properties.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LinqWrapper;

public abstract class GachaPageBase : MonoBehaviour
{
	[SerializeField] protected GameObject m_content_root_node;
	/// <summary>
	/// Contents in creation order, exposed as the same list instance through Contents, so
	/// subclasses read and edit each content's GachaPack list in place.
	/// </summary>
	private List<GachaContentBase> m_contents = new List<GachaContentBase>();
	[SerializeField] protected UITable m_table;
	/// <summary>
	/// Maps a pack's gacha_type to the prefab its content is built from; Premium and Area share one
	/// prefab, and a type missing here makes the indexer in RegistGachaPack throw
	/// KeyNotFoundException.
	/// </summary>
	private static Dictionary<GachaTypeDef, string> s_prefab_def = new Dictionary<GachaTypeDef, string>()
	{
		{ GachaTypeDef.Normal, "Assets/Resources/Prefabs/Interfaces/Gacha/gacha_free.prefab"},
		{ GachaTypeDef.Premium, "Assets/Resources/Prefabs/Interfaces/Gacha/gacha_rare.prefab"},
		{ GachaTypeDef.Area, "Assets/Resources/Prefabs/Interfaces/Gacha/gacha_rare.prefab"},
		{ GachaTypeDef.Box, "Assets/Resources/Prefabs/Interfaces/Gacha/gacha_box.prefab"},
	}; 
	protected UIScrollView m_scroll_view;
	
	public abstract GachaTabDef Tab { get; }
	public List<GachaContentBase> Contents
	{
		get{return m_contents;}
	}
	
	protected virtual void Awake()
	{
		m_scroll_view = NGUITools.FindInParents<UIScrollView>( this.gameObject );
		
		// A disabled table counts as not yet laid out: AlignGacha repositions it whenever it is
		// disabled and then enables it.
		if(m_table!=null) m_table.enabled = false;
	}
	
	protected virtual void Start(){ }
	/// <summary>
	/// Each activation aligns without resetting the scroll, so Reposition runs here only while the
	/// table is still disabled.
	/// </summary>
	protected virtual void OnEnable(){ AlignGacha( false );}
	
	public void ResetPositionScrollView()
	{
		// Forces Reposition even on an enabled table and snaps the scroll view back to its start.
		AlignGacha(true);
	}
	
	[SerializeField]UILabel free_next_recTs_label;
	long freeNextTs;
	/// <summary>
	/// A negative timestamp makes FixedUpdate leave the label alone; the default of 0 already
	/// counts as active.
	/// </summary>
	public long SetFreeNextTs{ set{ freeNextTs = value;} }
	int freeCount;
	public int SetFreeCount{ set{ freeCount = value;} }
	/// <summary>
	/// Its digits are appended to the localized free-count text before freeCount is formatted into
	/// it.
	/// </summary>
	int maxFreeCount = 5;
	void FixedUpdate()
	{
		if( freeNextTs >= 0 )
		{
			TimeSpan diff_ts = TimeUtil.GetDateTime(freeNextTs,true) - TimeUtil.Now;
			string strNowTs = String.Empty;
			// Once the next-free time has passed, a positive count fills the localized format,
			// e.g. freeCount 3 puts 3 into its slot and the text ends in 5; -1 picks a separate
			// message, and 0 or any other negative picks the no-count message.
			if(TimeUtil.Now >= TimeUtil.GetDateTime(freeNextTs,true)){
				if(freeCount>0){
					string visible_count = Localization.Get("GACHA_HAVE_FREE_COUNT") + maxFreeCount;
					strNowTs = string.Format(visible_count, freeCount);
				}
				else if(freeCount == -1){
					strNowTs = Localization.Get("GACHA_HAVE_FREE_GACHA");
				}
				else{
					strNowTs = Localization.Get("GACHA_HAVE_NO_FREE_COUNT");
				}
				
			}else{
				// Before that time, a count of 0 still shows the no-count message; any other
				// count, including -1, shows the remaining time in TimeUtil's HHMMSS form, with
				// fractional seconds dropped by the long cast.
				if(freeCount == 0){
					strNowTs = Localization.Get("GACHA_HAVE_NO_FREE_COUNT");
				}else{
					strNowTs = TimeUtil.Time2String((long)diff_ts.TotalSeconds, TimeUtil.TIME_TYPE.HHMMSS) + " "  + Localization.Get("GACHA_FREE_NEXT_TIME");
				}
			}
			SetFreeNextRctTsLabel(strNowTs);
		}
	}
	
	public void RebuildGacha(SvGachaPack[] packs, GachaExecutor exec)
	{
		var reference_conts = new Dictionary<int, GachaContentBase>();
		var reference_packs = new Dictionary<int, GachaContentBase>();
		var del_info = new List<SvGachaPack>();
		
		// 前データから削除分を消しておく
		foreach(var cont in m_contents)
		{
			// Walks backwards so that RemoveAt(i) does not shift entries not yet visited.
			for( int i = cont.GachaPack.Count-1; 0 <= i; i-=1 )
			{
				var pack = cont.GachaPack[i];
				int pgid = pack.group_enable_id;
				// Group id 0 means no restriction group, so 0 is never a key here; the first
				// content seen for a group becomes the target for that group's new packs.
				if( pgid != 0 && !reference_conts.ContainsKey(pgid) )
				{
					// 制限グループが同じならプールされるコンテンツは同一のものとする
					reference_conts[pgid] = cont;
				}
				// Add throws ArgumentException if the same pack id sits in two contents; removed
				// packs are recorded too.
				reference_packs.Add(pack.id, cont);
				var itr = Linq.FirstOrDefault(packs, itm => itm.id == pack.id);
				if( itr == null )
				{
					// 消えたパックの回収
					del_info.Add(pack);
					cont.GachaPack.RemoveAt(i);
				}
			}
		}
		
		// 現在のパックから追加分を処理する
		var new_gacha = new List<SvGachaPack>();
		foreach(var pack in packs)
		{
			// A pack is new if its id was not seen; otherwise it goes to the update branch.
			if( !reference_packs.ContainsKey(pack.id) )
			{
				new_gacha.Add(pack);
				// Because reference_conts has no key 0, new ungrouped packs always go through
				// RegistGachaPack, which may still attach them to the content holding their
				// group_gacha_id.
				if( !reference_conts.ContainsKey(pack.group_enable_id) )
				{
					// 制限グループが異なるならコンテンツ化する
					RegistGachaPack(pack, exec);
				}
				else
				{
					var cont = reference_conts[pack.group_enable_id];
					cont.AddGachaPack( pack );
				}
			}
			else
			{
				// Only the listed fields are copied onto the existing pack object; priority, type
				// and group ids keep their old values, and the pack stays in its original content.
				var cont = reference_packs[pack.id];
				for(int i=0; i<cont.GachaPack.Count; i+=1)
				{
					var item = cont.GachaPack[i];
					if( cont.GachaPack[i].id == pack.id )
					{
						// 更新
						item.state_1 = pack.state_1;
						item.state_2 = pack.state_2;
						item.message = pack.message;
						item.term_message = pack.term_message;
						item.disp_status = pack.disp_status;
						item.lineup_list = pack.lineup_list;
						item.banner = pack.banner;
						item.box_gacha = pack.box_gacha;
					}
				}
			}
		}
		
		// パックからいなくなったコンテンツの回収
		// 制限グループが異なる場合に処理が必要
		var del_cont_grp = Linq.Where(del_info, rg=> Linq.FirstOrDefault(new_gacha, ng=> ng.group_enable_id == rg.group_enable_id) == null );
		var is_cont_destroy = false;
		foreach( var del_pack in del_cont_grp )
		{
			var cont = reference_conts[del_pack.group_enable_id];
			// A content is destroyed only once it holds no packs.
			if( cont.GachaPack.Count == 0 )
			{
				// Destroy takes effect at the end of the frame, so detaching first keeps the
				// realignment in this same call from counting the object as a table child.
				cont.gameObject.transform.parent = null;
				m_contents.Remove(cont);
				Destroy(cont.gameObject);
				is_cont_destroy = true;
			}
		}
		
		// 各コンテンツ更新
		foreach(var cont in m_contents) 
		{
			// Every remaining content is refreshed, including those whose packs did not change.
			cont.ApplyGachaPack();
			cont.UpdateContent();
		}
		// 表示更新
		this.AlignGacha(is_cont_destroy);
	}
	
	/// <summary>
	/// Groups a pack into the content already holding a pack whose id equals this pack's
	/// group_gacha_id; otherwise a content is made from the pack type's prefab and added.
	/// </summary>
	public void RegistGachaPack(SvGachaPack pack, GachaExecutor exec)
	{
		GachaContentBase content = null;
		foreach(var cont in m_contents) {
			// The first content that holds the pack named by group_gacha_id wins; if no pack has
			// that id, a new content is created.
			if( cont.GachaPack.Exists(i=>i.id==pack.group_gacha_id) ) {
				content = cont;
				break;
			}
		}
		if( content == null) {
			// Each new content is made from its pack type's prefab under the root node.
			var obj = (GameObject)Instantiate(ResourceLoader.Load(s_prefab_def[(GachaTypeDef)pack.gacha_type]));
			// Parented under the root node so the table lays it out; Setup gets this page and the
			// shared executor before any pack is added.
			obj.transform.parent = m_content_root_node.transform;
			content = obj.GetComponent<GachaContentBase>();
			content.Setup( this, exec );
			m_contents.Add(content);
		}
		// Unlike RebuildGacha, this neither applies the packs nor updates the content.
		content.GachaPack.Add(pack);
	}
	
	private void AlignGacha( bool reset_scrollview=false )
	{
		// Without a scroll view nothing is laid out, even if a table exists.
		if(m_scroll_view==null) return;
		
		if( !m_table.enabled || reset_scrollview ) {
			m_table.Reposition();
			m_table.enabled = true;
		}
		
		if( reset_scrollview && m_scroll_view!=null ) {
			m_scroll_view.ResetPosition();
		}
	}
	
	private void SetFreeNextRctTsLabel(string nowTs)
	{
		free_next_recTs_label.text = nowTs;
	}
}
