/*
 * Shows one hero's experience result and animates its level gauge. SetResultHero must come first:
 * it keeps the pre-battle hero data and hero master data, writes the name, level and gauge, and
 * attaches a hero icon. StartLevelUp then takes the post-battle data, sets the drawn and target
 * level and fill, and writes the gained experience text. Every Update calls ExecLevelUp, which
 * steps the drawn values through UIResultLevel.CalcLevelUp until it reports done. Along the way it
 * shows the level-up effects and plays the hero's voice once.
 */
using System;
using UnityEngine;

public class UIResultHero : MonoBehaviour
{
	public UIResultLevel m_owner;
	public UILabel m_hero_name;
	public UILabel m_hero_lv;
	public UILabel m_hero_lv_up;
	public GameObject m_hero_lv_up_obj;
	public UITweener[] m_hero_lv_up_tweeners;
	public UISprite m_hero_lv_gauge;
	public GameObject m_icon_bg;
	public UILabel m_hero_comment;

	public UILabel m_exp_label; // 加算経験値を表示するラベル

	public BoxCollider m_box_collider;

	// 以下レベルアップ関連
	private bool m_level_up_play = false; // レベルアップ中か
	private System.Int32 m_draw_lv = 0;
	private float m_draw_exp_amount = 0.0f;

	// レベルアップ値
	private System.Int32 m_tgt_lv = 0;
	private float m_tgt_exp_amount = 0.0f;

	// レベルアップボイス1回キー
	private bool m_oneshot_voice;

	// レベルアップ前のユーザーヒーローデータ
	public SvUserHeroData m_old_user_hero_data = null;

	// レベルアップ後のユーザーデータ
	private SvUserHeroData m_new_user_hero_data = null;

	// ヒーローマスタ
	private SvHeroData m_sv_hero_data = null;

	// ヒーローアイコン
	private HeroIcon m_hero_icon;

	// Use this for initialization
	void Start()
	{
		// Start resets the level-up state, so StartLevelUp has to be called after this object's
		// Start has run. Otherwise this reset clears m_level_up_play and the animation never
		// plays.
		this.m_level_up_play = false;
		this.m_draw_lv = 0;
		this.m_draw_exp_amount = 0.0f;

		this.m_tgt_lv = 0;
		this.m_tgt_exp_amount = 0.0f;

		this.m_oneshot_voice = false;
	}

	void OnDestory()
	{
	}

	// Update is called once per frame
	void Update()
	{
		this.ExecLevelUp();
	}

	/// <summary>リザルト画面でのユーザーヒーローデータの表示</summary>
	public void SetResultHero(SvUserHeroData old_user_hero_data)
	{
		this.m_old_user_hero_data = old_user_hero_data; // レベルアップ前のユーザーヒーローデータ
		this.m_sv_hero_data = CharaHero.GetSvHeroData(old_user_hero_data.hero_id);

		this.m_hero_name.text = HeroUtil.GetName(old_user_hero_data.hero_id);
		this.m_hero_lv.text = Localization.Get("RESULT_LV") + old_user_hero_data.level;
		this.m_hero_lv_up_obj.SetActive(false);
		// The tweeners are collected with inactive children included, since the level-up object
		// was just deactivated.
		this.m_hero_lv_up_tweeners = this.m_hero_lv_up_obj.GetComponentsInChildren<UITweener>(true);

		int exp = old_user_hero_data.exp;
		int lv = old_user_hero_data.level;
		int next_lv = lv + 1;
		this.m_hero_lv_gauge.fillAmount = this.CalcHeroLevelAmount(lv, next_lv, exp);

		// ヒーローアイコン生成
		this.m_hero_icon = HeroIcon.Create();
		this.m_hero_icon.SetHero(
			old_user_hero_data,
			HeroUtil.IsAwoken(old_user_hero_data.hero_id),
			HeroUtil.GetEventSpecialPoint(old_user_hero_data.hero_id),
			HeroUtil.GetEventSpecialExp(old_user_hero_data.hero_id),
			false);
		// Parenting the icon and then resetting its scale and position places it at the origin of
		// its background with unit scale.
		this.m_hero_icon.gameObject.transform.parent = this.m_icon_bg.transform;
		this.m_hero_icon.gameObject.transform.localScale = Vector3.one;
		this.m_hero_icon.gameObject.transform.localPosition = Vector3.zero;

		// ヒーローレベルは非表示（UIResultLevelで表示しているため）
		this.m_hero_icon.SetActiveHeroLevel(false);
	}

	/// <summary>ゲージの長さの割合を取得</summary>
	private float CalcHeroLevelAmount(int lv, int next_lv, int exp)
	{
		int growth_type = this.m_sv_hero_data.growth_type;
		SvHeroLevelData lv_data = BaseDataManager.GetHeroLevelData(growth_type, lv);
		SvHeroLevelData next_lv_data = BaseDataManager.GetHeroLevelData(growth_type, next_lv);
		int lv_exp = 0;
		int next_exp = 0;
		bool is_max = false;
		bool error = false;
		// A missing entry for the current level is an error and yields 0. A missing entry for the
		// next level means the hero is at max level and yields 1. If both are missing, the error
		// case wins.
		if (lv_data != null)
		{
			lv_exp = lv_data.req_exp;
		}
		else
		{
			BtlFunc.DEBUG_WARNING("英雄レベルデータがありません。 : Lv." + lv);
			BtlFunc.DEBUG_BREAK();
			error = true;
		}
		if (next_lv_data != null)
		{
			next_exp = next_lv_data.req_exp;
		}
		else
		{
			is_max = true;
		}

		if (error)
		{
			return 0.0f;
		}
		if (is_max)
		{
			return 1.0f;
		}

		return UIResultLevel.CalcExpAmount(exp, lv_exp, next_exp);
	}

	/// <summary>レベルアップ開始。リザルト側で一括実行</summary>
	public void StartLevelUp(SvUserHeroData new_user_hero_data)
	{
		this.m_new_user_hero_data = new_user_hero_data;

		int from_lv = this.m_old_user_hero_data.level;
		int tgt_lv = this.m_new_user_hero_data.level;

		int exp = this.m_new_user_hero_data.exp;
		int lv = this.m_new_user_hero_data.level;
		int next_lv = lv + 1;

		this.m_draw_lv = from_lv;
		// The gauge animates from whatever fill SetResultHero drew, not from a fresh calculation.
		this.m_draw_exp_amount = this.m_hero_lv_gauge.fillAmount;

		this.m_tgt_lv = tgt_lv;
		this.m_tgt_exp_amount = this.CalcHeroLevelAmount(lv, next_lv, exp);

		this.m_level_up_play = true;

		// Gained experience is the plain difference of the two totals, written into the text by
		// replacing {0}.
		int add_exp = this.m_new_user_hero_data.exp - this.m_old_user_hero_data.exp;
		string exp_text = Localization.Get("RESULT_EXP_ADD");
		exp_text = exp_text.Replace("{0}", add_exp.ToString());
		if (this.IsExpUpColor(this.m_old_user_hero_data.hero_id)) // 経験値UP中は橙
		{
			ColorCode.ApplyColor_String(ref exp_text, ColorType.CampaignNo);
		}
		this.m_exp_label.text = exp_text;
	}

	/// <summary>経験値UP中か</summary>
	private bool IsExpUpColor(int hero_id)
	{
		// 経験値にブーストのかかるキャンペーンか
		SvCampaignData campaign_data = null;
		// Either an active quest experience-rate campaign or a hero event multiplier above 1.0
		// makes the gained experience text use the campaign color.
		if (CampaignUtil.IsBattleCampaign(out campaign_data, CampaignTypeDef.QUEST_EXP_RATE))
		{
			return true;
		}
		// イベントポイント期間か
		if (HeroUtil.GetEventSpecialExp(hero_id) > 1.0f)
		{
			return true;
		}
		return false;
	}

	/// <summary>レベルアップ実行。ゲージ操作関連</summary>
	private void ExecLevelUp()
	{
		if (!this.m_level_up_play) return;

		bool isDone, isLevelUp;
		// CalcLevelUp advances m_draw_lv and m_draw_exp_amount in place toward the targets each
		// frame, and also receives the old level.
		UIResultLevel.CalcLevelUp(out isDone, out isLevelUp, ref this.m_draw_lv, ref this.m_draw_exp_amount, this.m_tgt_lv, this.m_tgt_exp_amount, this.m_old_user_hero_data.level);
		// ゲージの長さを反映
		this.m_hero_lv_gauge.fillAmount = this.m_draw_exp_amount;

		if (isLevelUp)
		{
			this.m_hero_lv_up_obj.SetActive(true);
			if (this.m_hero_lv_up_tweeners != null)
			{
				foreach (var tweener in this.m_hero_lv_up_tweeners)
				{
					tweener.ResetToBeginning();
					tweener.PlayForward();
				}
			}
			// レベルアップ時はレベルとコメントを変更する
			ClHeroData cl_hero_data = DataTableManager.GetData<ClHeroData>(this.m_old_user_hero_data.hero_id);
			this.m_hero_comment.text = DataTableManager.GetText(cl_hero_data.uid_hero_levelup_shout);
			// CalcLevelUp has already advanced m_draw_lv, so this shows the level just reached.
			this.m_hero_lv_up.text = Localization.Get("RESULT_LV") + this.m_draw_lv;

			// レベルアップ時音声
			if(m_oneshot_voice == false)
			{
				// The flag is only reset in Start, so this hero plays the level-up voice at most
				// once, even when several levels are gained.
				HeroUtil.PlayHeroVoice(m_old_user_hero_data.hero_id, HERO_VOICE_ID.RESULT_LV_UP);
				m_oneshot_voice = true;
			}
		}

		// 最終レベルまで到達したらレベルアップ完了
		if (isDone)
		{
			this.m_level_up_play = false;
		}
	}
}
