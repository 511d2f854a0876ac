/*
 * Base-hero slot for job change: shows the chosen hero's icon, name, current and next job-type
 * tags and a description of the next job level. SetHero marks a list icon selected and builds a
 * fresh HeroIcon that flies into m_hero_icon_root; Reset sends it back and clears the text.
 * SetMode stores the click callback and resets the slot in Base mode. SetHero with a null icon
 * relies on a hero already being stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Compose;
public class JobChangeBaseHero : MonoBehaviour {

	private ComposeSelectType m_type;
	[SerializeField] private Transform m_hero_icon_root;
	[SerializeField] private UILabel m_hero_name;
	[SerializeField] private GameObject m_cursor;

	[SerializeField] private UICustomLabel m_type_before;
	[SerializeField] private UICustomLabel m_type_after;
	[SerializeField] private UICustomLabel m_status_label;


	private HeroIcon m_icon;
	public ComposeHeroIcon m_list_icon;

	private SvUserHeroData m_sv_user_hero;
	private Action m_callback;
	private Action<IconBase> m_hero_list_callback;

	/// <summary>
	/// 選択時
	/// </summary>
	private void OnClickedHeroIcon(IconBase icon)
	{
		// Long-press is cleared on click; only another SetHero or SetButtonEnable restores it.
		m_icon.eventLongPush = null;
		if (m_callback != null)
		{
			m_callback.Invoke();
		}
	}

	/// <summary>
	/// ヒーローのセット.
	/// </summary>
	public void SetHero( ComposeHeroIcon hero_icon, Action<ComposeIconBase> hero_list_callback, bool immediate = false)
	{
		if ( hero_icon != null ) {
			// The previous list icon loses its selection mark before the new one gets SelectedNum
			// 1.
			if ( m_list_icon != null ) {
				m_list_icon.SelectedNum = 0;
			}
			hero_icon.SelectMode = HeroIcon.Marker.Single;
			hero_icon.SelectedNum = 1;
			m_list_icon = hero_icon;
 
			m_sv_user_hero = hero_icon.UserData;
		} else {
			// A null icon reloads the stored hero from UserDataManager by user_hero_id, so
			// m_sv_user_hero must already be set, and since the non-immediate path reads
			// m_list_icon, this case needs immediate set to true.
			m_list_icon = null;
			m_sv_user_hero = UserDataManager.Heroes[m_sv_user_hero.user_hero_id];
		}

		if(m_icon != null)
		{
			UnityEngine.Object.Destroy(m_icon.gameObject);
		}

		m_icon = HeroIcon.Create();
		// 持っているヒーローを設定
		m_icon.SetHero(m_sv_user_hero, HeroUtil.IsAwoken(m_sv_user_hero.hero_id), HeroUtil.GetEventSpecialPoint(m_sv_user_hero.hero_id), 0f, true);

		// 一覧から選んだ時
		var tf = m_icon.transform;
		tf.parent = m_hero_icon_root;
		tf.localScale = Vector3.one;
		if (immediate) {
			tf.localPosition = Vector3.zero;
		} else {
			// The new icon starts at the list icon's world position, and AutoMoveIcon carries it
			// into the root.
			tf.position = m_list_icon.icon.transform.position;
			ComposeSelect.AutoMoveIcon(m_icon, m_hero_icon_root.transform.position);

		}

		m_icon.eventClicked = OnClickedHeroIcon;
		// Long-press wraps the hero data in a new ComposeHeroIcon and passes it to
		// hero_list_callback.
		m_icon.eventLongPush = (icon) => {
			ComposeHeroIcon temp = new ComposeHeroIcon( );
			temp.UserData = m_sv_user_hero;
			if ( hero_list_callback != null ) {
				hero_list_callback( temp );
			}
		};

		m_icon.SetDepth(5);

		// 名前の設定
		m_hero_name.text = HeroUtil.GetName(m_sv_user_hero.hero_id);		


		//次の転職情報を表示する
		SvHeroData sv_hero 			= BaseDataManager.GetBaseData().heroList[ m_sv_user_hero.hero_id ];
		ClHeroData hero_data 		= DataTableManager.GetData<ClHeroData>( m_sv_user_hero.hero_id );
		SvUnitTypeData sv_unit_type = BaseDataManager.GetBaseData().unitTypeList[ hero_data.unit_type_id ];
		ClUnitTypeData unit_type 	= DataTableManager.GetData<ClUnitTypeData>( hero_data.unit_type_id );
		List<SvHeroJobChangeData> joblist = BaseDataManager.GetSvHeroJobChangeDatas( m_sv_user_hero.hero_id );
		// The current tag gets a "+level" suffix only when job_level is nonzero.
		string typenow = IconTagDef.Get_24( unit_type.unit_type, (ColorTypeDef)sv_hero.color, HeroUtil.IsAwoken(m_sv_user_hero.hero_id), false ) + ( m_sv_user_hero.job_level != 0 ? "+" + m_sv_user_hero.job_level : string.Empty );
		m_type_before.SetTagText( typenow );
		// With three entries in joblist, job_level 2 gives 3 == 3, so the next tag takes the max
		// form with no suffix; job_level 1 gives "+2".
		bool isMax = ( m_sv_user_hero.job_level + 1 == joblist.Count );
		string typenext = IconTagDef.Get_24( unit_type.unit_type, (ColorTypeDef)sv_hero.color, HeroUtil.IsAwoken(m_sv_user_hero.hero_id), isMax ) + ( isMax == false ? "+" + ( m_sv_user_hero.job_level + 1 ) : string.Empty );
		m_type_after.SetTagText( typenext );
		
		//文字列を生成
		string changetype = HeroUtil.GetUnitTypeDescription( m_sv_user_hero.hero_id, m_sv_user_hero.job_level + 1 );
		// Newlines are stripped from the unit-type description so it runs as one block below the
		// formatted spec line.
		m_status_label.SetTagText( string.Format( Localization.Get("JOB_CHANGE_SPEC") , typenext) + "\n\n" + changetype.Replace("\n", string.Empty ) );
	}

	/// <summary>
	/// Enabling rebinds the same click and long-press handlers as SetHero, and disabling clears
	/// both; m_icon must already exist.
	/// </summary>
	public void SetButtonEnable(bool b, Action<ComposeIconBase> hero_list_callback)
	{
		m_icon.SetButtonStyle( b );
		if(b)
		{
			m_icon.eventClicked = OnClickedHeroIcon;
			m_icon.eventLongPush = (icon) => {
				ComposeHeroIcon temp = new ComposeHeroIcon( );
				temp.UserData = m_sv_user_hero;
				if ( hero_list_callback != null ) {
					hero_list_callback( temp );
				}
			};
		}
		else
		{
			m_icon.eventClicked = null;
			m_icon.eventLongPush = null;
		}
	}



	/// <summary>
	/// 初期状態に戻す.
	/// </summary>
	public void Reset(bool immediate = false)
	{
		if(m_icon != null)
		{
			m_icon.eventClicked = null;
			m_icon.eventLongPush = null;
			// The GameObject is captured before m_icon is nulled below, so the delayed destroy in
			// the move callback still has it.
			GameObject tempIconHolder = m_icon.gameObject;
			if(m_list_icon != null)
			{
				Vector3 target = Vector3.zero;
				// If the list icon has no icon object, the return target stays at the world
				// origin.
				if( m_list_icon.icon )
				{
					target = m_list_icon.icon.transform.position;
				}
				if (immediate) {
					// 一覧から選んだ時
					UnityEngine.Object.Destroy(tempIconHolder);
				} else {
					Vector3 targetPos = target;
					ComposeSelect.AutoMoveIcon(m_icon, targetPos, false, () => {
						// 破棄
						UnityEngine.Object.Destroy(tempIconHolder);
					});
				}
			}
			else
			{
				// 破棄
				UnityEngine.Object.Destroy(tempIconHolder);
			}
			m_icon = null;
		}

		if(m_list_icon != null)
		{
			m_list_icon.SelectedNum = 0; 
			m_list_icon = null;
		}
		m_sv_user_hero = null;
		m_type_before.SetTagText( string.Empty );
		m_type_after.SetTagText( string.Empty );
		m_status_label.SetTagText( string.Empty );
		m_hero_name.text = string.Empty;
	}

	/// <summary>
	/// モードチェンジ
	/// </summary>
	public void SetMode(ComposeSelectType type, ComposeSelectMode mode, Action callback, bool immediate = false)
	{
		m_type = type;
		m_callback = callback;
		switch (mode)
		{
			case ComposeSelectMode.Base:
				// Only Base mode resets; Material and HeroInfo keep the current hero and differ
				// only in whether the status label shows.
				Reset(immediate);
				m_cursor.gameObject.SetActive(true);
				m_status_label.gameObject.SetActive(true);
				break;
			case ComposeSelectMode.Material:
				m_cursor.gameObject.SetActive(false);
				m_status_label.gameObject.SetActive(true);
				break;
			case ComposeSelectMode.HeroInfo:
				m_cursor.gameObject.SetActive(false);
				m_status_label.gameObject.SetActive(false);
				break;
		}
	}

	public Vector3 GetIconPos()
	{
		return m_hero_icon_root.position;
	}
}
