/*
 * Decides from the flags in situation whether a hero icon must be blocked and with which message.
 * A caller sets situation, then calls Apply. Apply checks each set flag against the hero's data
 * and game state. The first check that blocks calls DisableButton or DisableColor, writes a
 * localized label and ends the loop. If anything needs the extension, Apply enables the component;
 * otherwise disabling it lets the base OnDisable restore the icon.
 */
using UnityEngine;
using System;

using BitEnumExtension;

[RequireComponent(typeof(HeroIcon))]
public class HeroIconExtend_UnableSelect : IconExtend_UnableSelect
{
	/// <summary>
	/// Flags can be combined; Apply handles them one at a time and stops at the first that blocks.
	/// </summary>
	[System.Flags]
	public enum Situation
	{
		None								= 0,
		EvolutionBaseSelect					= 1 << 0,   // 進化の素体に指定できない、もしくは選択済み
		TrainingBaseSelect					= 1 << 1,   // 育成の素体に指定できない
		EvolutionConsumeSelect				= 1 << 2,   // 進化の消費素材にできない
		TrainingConsumeSelect				= 1 << 3,   // 育成の育成素材にできない
		SortieSelect						= 1 << 4,   // 出撃選択にできない
		Locked								= 1 << 5,   // ロック済み(変更前elite_flg)
		ComposeNoMoreMaterial				= 1 << 6,   // これ以上合成できない
		SortieSelectSameHero				= 1 << 7,   // 出撃選択済み
		AnotherDeck							= 1 << 8,   // 別デッキ選択済み
		JobChangeBaseSelect					= 1 << 9,   // 転職の素材に指定できない、もしくは選択ずみ
		GuildChainSortie					= 1 << 10,	// ギルド連鎖戦出撃済み
		GachaBoxLeftZero					= 1 << 11,	// ガチャBOX限界
		Rental								= 1 << 12,	// Heroレンタル中
        GvgDeck                             = 1 << 13,	// GvG防衛デッキ登録中
        GvgSortie                           = 1 << 14,	// GvG出撃済み
    }

	//----------------------------------------------------------

	/// <summary>状態をあらわすビットを格納します。</summary>
	public Situation situation;

	//----------------------------------------------------------

	protected override void DisableButton ()
	{
		base.DisableButton ();

		// This compares the whole value, so if any other flag is also set the click handler stays
		// null instead of showing the same-hero message.
		if ( situation == Situation.SortieSelectSameHero ){
			
			target.eventClicked = (icon)=>
			{
				SingletonBase<UIInstantMessage>.Instance.Add ( Localization.Get("SORTIE_SELECT_ERROR_SAME_HERO") );
			};
		}
		else{
			
			target.eventClicked = null;
		}
	}

	/// <summary>状態に応じた挙動を反映させます。</summary>
	public override void Apply ()
	{
		// Relies on the icon being a HeroIcon; RequireComponent keeps one on this object.
		var hero_icon = (HeroIcon)target;
		var user_hero_data = hero_icon.UserData;
		
		// Stops text alternation left over from an earlier Apply before the checks start again.
		if( altenator != null ){
			altenator.ResetTweenDefault ();
		}

		// Stays false when no check applies; the last line then disables the component, and its
		// OnDisable restores the button.
		bool enable_extend = false;

		var situations = BitEnum.ToEnumArray<Situation> ( situation );

		foreach ( Situation case_of in situations ){

			// Only icons with SelectedNum 0 are blocked here; a selected icon falls through to the
			// next flag.
			if ( case_of == Situation.ComposeNoMoreMaterial ){

				// GUI表示での素材選択数が0の場合
				if ( ((HeroIcon)target).SelectedNum == 0 ){

					DisableButton();

					target.m_state_label.text = Localization.Get("ICON_NOMORE_MATERIAL");

					enable_extend = true;

					break;
				}
			}
			else if ( case_of == Situation.EvolutionBaseSelect ){

				// The rental check has already disabled the button and set the label; this branch
				// only records that and stops.
				if ( IsUnableSelectRentalHeroInCompose (user_hero_data) ){

					enable_extend = true;
					break;
				}
				
				// The rarity row for the hero's current rarity, whose levelcap is compared below.
				var max = BaseDataManager.GetBaseData().heroRarityList[ user_hero_data.rarity ];
				
				// レアリティ最大の場合
				if ( user_hero_data.rarity == BaseDataManager.GetDefineData (DefineDataType.HERO_MAX_RARITY) ){

					DisableButton();

					target.m_state_label.text = Localization.Get ( "HERO_ICON_RARE_MAX" );

					enable_extend = true;

					break;
				}
				
				// Lvが限界に達しいない場合
				if ( user_hero_data.level < max.levelcap ){

					DisableButton();

					SetAlternateTextMode ( 
                        				Localization.Get ( "HERO_ICON_LEVEL_SHORTAGE" ),
                        				"After " + (max.levelcap - user_hero_data.level).ToString() + " Level" );

					enable_extend = true;

					break;
				}
			}
			else if ( case_of == Situation.TrainingBaseSelect ){

				if ( IsUnableSelectRentalHeroInCompose (user_hero_data) ){

					enable_extend = true;
					break;
				}

				var max               = BaseDataManager.GetBaseData().heroRarityList[ user_hero_data.rarity ];
				// Uses the row at rarity minus evolve_count, for example rarity 5 with
				// evolve_count 2 reads row 3. The hero is blocked only when both level and slot
				// count are at their limits.
				var current           = BaseDataManager.GetBaseData().heroRarityList[ user_hero_data.rarity - user_hero_data.evolve_count ];

				// Lv, 育成スロットともに限界の場合
				if ( user_hero_data.level == max.levelcap &&
					 user_hero_data.slot_num == current.max_slot_num){

					DisableButton();

					target.m_state_label.text = Localization.Get ( "HERO_ICON_LEVEL_MAX" );

					enable_extend = true;	

					break;
				}
			}
			else if ( case_of == Situation.JobChangeBaseSelect ){

				if ( IsUnableSelectRentalHeroInCompose (user_hero_data) ){

					enable_extend = true;
					break;
				}

				// 覚醒していない場合
				if ( user_hero_data.awakening_type != 2 ){

					DisableButton();
                    target.m_state_label.text = Localization.Get("JOB_CHANGE_NOAWAKE");
                    enable_extend = true;
                    break;
				}

                // 転職情報を取得
                var jobChangeDatas = BaseDataManager.GetSvHeroJobChangeDatas(user_hero_data.hero_id);

                if (jobChangeDatas == null)
                {
                    DisableButton();
                    // 転職データが存在しない
                    target.m_state_label.text = Localization.Get("JOB_CHANGE_NOT_IMPLEMENT");
                    enable_extend = true;
                    break;
                }

                // 最大転職済みの場合
                if (user_hero_data.job_level >= jobChangeDatas.Count)
                {
                    DisableButton();
                    target.m_state_label.text = Localization.Get("JOB_CHANGE_MAX");
                    enable_extend = true;
                    break;
                }

                // 転職可能なフラグを立てる
                bool _flag = true;

                // +1段階先を取得
                var nextData = BaseDataManager.GetSvHeroJobChangeData(user_hero_data.hero_id, user_hero_data.job_level + 1);

                foreach (var mate in nextData.materials)
                {
                    int _haveNum = 0;
                    var item = UserDataManager.GetItemData(mate.category, mate.id);

                    if (item != null)
                    {
                        _haveNum = item.num;
                    }

                    if (_haveNum < mate.num)
                    {
                        _flag = false;
                        break;
                    }
                }

                // A shortage only shows the label and enables the component, and the icon stays
                // clickable. With no break here, the loop goes on to the next flag.
                if (!_flag)
                {
                    // 素材不足メッセージ
                    target.m_state_label.text = Localization.Get("JOB_CHANGE_LESS_MATERIAL");
                    target.m_state_label.gameObject.SetActive(true);
                    enable_extend = true;
                }
                else
                {
                    // 非表示
                    target.m_state_label.gameObject.SetActive(false);
                }
            }
			else if ( case_of == Situation.EvolutionConsumeSelect ){

				// An icon already selected ends the whole loop unblocked, so later flags are not
				// checked for it.
				if ( hero_icon.SelectedNum != 0 ){
					break;
				}

				if ( IsUnableSelectRentalHeroInCompose (user_hero_data) ){

					enable_extend = true;
					break;
				}
				
				// 防衛部隊に設定されているなら生贄に指定不可能
				if( user_hero_data.defense_user_ship_id != 0 ) {
					
					DisableButton ();
					target.m_state_label.text = Localization.Get ("HERO_ICON_ON_DEFENCE");
					enable_extend = true;
					break;
				}
				
				// GA防衛部隊に設定されているなら
				if( HeroUtil.IsSetDeck ( (int)HeroDeck.DeckMode.GA, user_hero_data.user_hero_id ) ) {
					
					DisableButton ();
					target.m_state_label.text = Localization.Get ("HERO_ICON_GA_ON_DEFENCE");
					enable_extend = true;
					break;
				}

				// GvG防衛部隊に設定されているなら
				if ( GvGUtil.IsSetGvgDeckHero(user_hero_data.user_hero_id) )
				{
					DisableButton();
					target.m_state_label.text = Localization.Get("HERO_ICON_GVG_ON_DEFENSE");
					enable_extend = true;
					break;
				}
			}
			else if ( case_of == Situation.TrainingConsumeSelect ){

				// Same checks and order as the EvolutionConsumeSelect branch.
				if ( hero_icon.SelectedNum != 0 ){
					break;
				}

				if ( IsUnableSelectRentalHeroInCompose (user_hero_data) ){

					enable_extend = true;
					break;
				}
				
				// 防衛部隊に設定されているなら生贄に指定不可能
				if( user_hero_data.defense_user_ship_id != 0 ) {
					
					DisableButton ();
					target.m_state_label.text = Localization.Get ("HERO_ICON_ON_DEFENCE");
					enable_extend = true;
					break;
				}
				
				// GA防衛部隊に設定されているなら
				if( HeroUtil.IsSetDeck ( (int)HeroDeck.DeckMode.GA, user_hero_data.user_hero_id ) ) {
					
					DisableButton ();
					target.m_state_label.text = Localization.Get ("HERO_ICON_GA_ON_DEFENCE");
					enable_extend = true;
					break;
				}

				// GvG防衛部隊に設定されているなら
				if ( GvGUtil.IsSetGvgDeckHero(user_hero_data.user_hero_id) )
				{
					DisableButton();
					target.m_state_label.text = Localization.Get("HERO_ICON_GVG_ON_DEFENSE");
					enable_extend = true;
					break;
				}
			}	
			else if ( case_of == Situation.Locked ){
				
				if ( IsUnableSelectRentalHeroInCompose (user_hero_data) ){

					enable_extend = true;
					break;
				}

				// Leader is checked before lock, so a locked leader shows the leader text.
				if ( user_hero_data.is_leader == 1 ){
					
					DisableButton ();
					
					target.m_state_label.text = Localization.Get ("HERO_ICON_LEADER");
					
					enable_extend = true;
					
					break;
				}

				if ( user_hero_data.is_locked == 1 ){
					
					DisableButton ();
					
					target.m_state_label.text = Localization.Get ("HERO_ICON_LOCKED");
					
					enable_extend = true;
					
					break;
				}
			}
			else if( case_of == Situation.SortieSelect ){

				// These flags block unconditionally whenever they are set.
				DisableButton ();
				target.m_state_label.text = Localization.Get ("NO_SELECT_SHIPS");
				enable_extend = true;
				break;
			}
			else if ( case_of == Situation.SortieSelectSameHero ){

				DisableButton ();
				target.m_state_label.text = Localization.Get ("CANT_SET_SAME_HERO");
				enable_extend = true;
				break;
			}
			else if ( case_of == Situation.AnotherDeck ){

				DisableButton ();
				target.m_state_label.text = Localization.Get ("SORTIE_SELECT_ICON_ANOTHER_DECK");
				enable_extend = true;
				break;
			}
			else if ( case_of == Situation.GuildChainSortie ){
				DisableButton ();
				target.m_state_label.text = Localization.Get("HERO_ICON_ALREADY_SORTIE");
				enable_extend = true;
				break;
			}
			else if ( case_of == Situation.GachaBoxLeftZero ){

				// Only greys the button, so clicks still go through; the label is shown here
				// because DisableColor does not activate it.
				DisableColor ();
				target.m_state_label.text = Localization.Get ("GACHA_BOX_LEFT_ZERO");
				target.m_state_label.gameObject.SetActive (true);
				enable_extend = true;
				break;
			}
			else if ( case_of == Situation.Rental ){

				DisableButton ();
				target.m_state_label.text = Localization.Get ("RENTAL_UNABLE_SELECT_HERO_SUMMARY");
				target.m_state_label.gameObject.SetActive (true);
				enable_extend = true;
				break;
			}
		    else if (case_of == Situation.GvgDeck)
		    {
		        DisableButton();
		        target.m_state_label.text = Localization.Get("HERO_ICON_GVG_ON_DEFENSE");
		        enable_extend = true;
		        break;
		    }
		    else if (case_of == Situation.GvgSortie)
		    {
		        DisableButton();
		        target.m_state_label.text = Localization.Get("HERO_ICON_ALREADY_SORTIE");
		        enable_extend = true;
		        break;
            }
		}

		// Enabling lets Update run any alternating text. Disabling an enabled component runs
		// OnDisable, so a later Apply starts from a restored icon.
		this.enabled = enable_extend;
	}

	/// <summary>
	/// Returns true after disabling the button and setting the rental label when HeroUtil.IsRental
	/// holds; returns false and changes nothing otherwise.
	/// </summary>
	private bool IsUnableSelectRentalHeroInCompose ( SvUserHeroData user_hero_data )
	{
		if ( HeroUtil.IsRental (user_hero_data) ){

			DisableButton ();
			
			target.m_state_label.text = Localization.Get ("RENTAL_UNABLE_SELECT_HERO_SUMMARY");
			
			return true;
		}

		return false;
	}
}
