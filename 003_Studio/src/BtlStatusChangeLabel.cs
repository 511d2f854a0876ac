/*
 * Shows a floating up or down label, with an arrow icon, above a battle object that follows the
 * object. Set colors, animates and texts the label, starts its countdown and raises m_flag. After
 * that the manager calls Exec each frame: Exec moves the label to the owner, counts down, clears
 * m_flag when the time runs out, and has the manager destroy the label once its animation stops or
 * its owner is no longer alive. The two static IsDrawStatus overloads decide whether a change
 * should show a label at all, and pick its direction, text and label type.
 */
using UnityEngine;

public class BtlStatusChangeLabel : BtlSpriteBase
{
	/// <summary>
	/// Counted down by a fixed amount on each Exec call, not read from a clock.
	/// </summary>
	public float LABEL_TIME;

	/// <summary>
	/// Raised by Set and cleared when the timer runs out or the owner dies. While it is raised, the
	/// manager holds back new labels for the same owner.
	/// </summary>
	public bool m_flag = false;

	public UICustomLabel m_label = null;

	public Color m_up_top;
	public Color m_up_btm;

	public Color m_down_top;
	public Color m_down_btm;

	public Animation m_anim = null;

	public BtlObject 			 		m_owner = null;
	public float 						m_scale;
	public float 						m_offset_y;

	public ST_CHANGE_LABEL_TYPE m_type = ST_CHANGE_LABEL_TYPE.NONE;

	public float m_timer = 0.0f;

	public void Set(BtlObject owner, bool up, string str)
	{
		SetColor(up);

		SetAnim(up);

		m_label.SetTagText(SetText(up, str));

		m_owner = owner;

		// Local position is zeroed here, but Exec overwrites the world position on every call, so
		// this only affects the first frame.
		transform.localPosition = Vector3.zero;

		transform.localScale 	=  Vector3.one * m_scale;

		m_timer = LABEL_TIME;

		m_flag = true;

		CalcBillboard();
	}

	/// <summary>
	/// Expects m_owner to be non-null; an unset owner would throw on the first line.
	/// </summary>
	public override void Exec()
	{
		//終了時に保持しているオブジェクトが死亡していたら消去
		if (!m_owner.IsLive())
		{
			m_flag = false;
			BtlMain.GetBtlMain().m_sprite_manager.m_status_change_mgr.Destroy(this);
			return;
		}

		//追従用
		Vector3 pos = m_owner.GetPosition();

		// m_offset_y lifts the label above the owner's position. For example, an owner at y 2 with
		// an offset of 1.5 puts the label at y 3.5.
		pos.y += m_offset_y;

		transform.position = pos;


		// Lifetime is counted in Exec calls. When LABEL_TIME is a whole multiple of the step,
		// m_flag drops on exactly that many calls.
		m_timer -= BtlFunc.GetFrameTimeConst();

		if (m_timer <= 0.0f)
		{
			m_flag = false;
		}

		// Removal depends on the animation ending, not on the timer. A label can still be on
		// screen with m_flag already cleared, and it is then no longer counted as playing.
		if (!m_anim.isPlaying)
		{
			BtlMain.GetBtlMain().m_sprite_manager.m_status_change_mgr.Destroy(this);
		}
	}

	//ステータス変化が出る条件を満たしているか
	public static bool IsDrawStatus(out bool up, out string str, out ST_CHANGE_LABEL_TYPE type, BtlObject obj, PASSIVE_TYPE passive_type, float val)
	{
		bool draw = false;

		up		= false;

		str 	= string.Empty;

		type	= ST_CHANGE_LABEL_TYPE.NONE;

		// Any type not listed leaves draw false, str empty and type NONE. A value of exactly 1.0
		// counts as up.
		switch (passive_type)
		{
			case PASSIVE_TYPE.ATTACK_CHANGE:	draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_ATK"); 			type = ST_CHANGE_LABEL_TYPE.ATTACK; 	break;
			case PASSIVE_TYPE.ATK_SPD_CHANGE:	draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_ATK_SPD"); 		type = ST_CHANGE_LABEL_TYPE.SPEED; 	break;
			case PASSIVE_TYPE.RANGE_CHANGE:		draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_RANGE"); 			type = ST_CHANGE_LABEL_TYPE.RANGE; 	break;
			case PASSIVE_TYPE.HIT_RANGE_CHANGE:	draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_HIT_RANGE"); 	type = ST_CHANGE_LABEL_TYPE.RANGE; 	break;
			case PASSIVE_TYPE.SPEED_CHANGE:		draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_SPD"); 			type = ST_CHANGE_LABEL_TYPE.SPEED; 	break;
			// Guard is read the other way round: 0.8 shows the up arrow and 1.2 shows the down
			// arrow.
			case PASSIVE_TYPE.GUARD_CHANGE:		draw = true; up = val <  1.0f; str = Localization.Get("BTL_ST_GUARD"); 		type = ST_CHANGE_LABEL_TYPE.GUARD; 	break;
			case PASSIVE_TYPE.HP_CHANGE:		draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_HP"); 			type = ST_CHANGE_LABEL_TYPE.HP; 		break;
			case PASSIVE_TYPE.HOUGEKI_TEC_CHANGE:	draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_HOUGEKI_TEC"); 	type = ST_CHANGE_LABEL_TYPE.HOUGEKI_TEC; 	break;
			case PASSIVE_TYPE.SOUTEN_TEC_CHANGE:	draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_SOUTEN_TEC"); 	type = ST_CHANGE_LABEL_TYPE.SOUTEN_TEC; 	break;
		}

		// Second pass that hides labels which would not apply. Attack and range changes are hidden
		// on objects without a weapon, and speed and tec changes are hidden on ShipObject. HP and
		// guard are never hidden here.
		bool had_weapon = BtlFunc.IsShipObjectHadWeapon(obj);

		switch (passive_type)
		{
			case PASSIVE_TYPE.ATTACK_CHANGE:		{if (!had_weapon)	    draw = false;}break;
			case PASSIVE_TYPE.ATK_SPD_CHANGE:		{if (!had_weapon)	    draw = false;}break;
			case PASSIVE_TYPE.RANGE_CHANGE:			{if (!had_weapon)	    draw = false;}break;
			case PASSIVE_TYPE.HIT_RANGE_CHANGE:		{if (!had_weapon)	    draw = false;}break;
			case PASSIVE_TYPE.SPEED_CHANGE:			{if (obj is ShipObject) draw = false;}break;
			case PASSIVE_TYPE.HOUGEKI_TEC_CHANGE:	{if (obj is ShipObject) draw = false;}break;
			case PASSIVE_TYPE.SOUTEN_TEC_CHANGE:	{if (obj is ShipObject) draw = false;}break;
		}

		return draw;
	}

	//ステータス変化が出る条件を満たしているか
	public static bool IsDrawStatus(out bool up, out string str, out ST_CHANGE_LABEL_TYPE type, BtlObject obj, STATUS_CHANGE_TYPE st_type, float val)
	{
		bool draw = false;

		up				= false;

		str 			= string.Empty;

		type			= ST_CHANGE_LABEL_TYPE.NONE;

		switch (st_type)
		{
			case STATUS_CHANGE_TYPE.ATK_UP:				draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_ATK"); 			type = ST_CHANGE_LABEL_TYPE.ATTACK; 	break;
			case STATUS_CHANGE_TYPE.SPD_UP:				draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_SPD"); 			type = ST_CHANGE_LABEL_TYPE.SPEED; 	break;
			case STATUS_CHANGE_TYPE.ATK_SPD_UP:			draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_ATK_SPD"); 	type = ST_CHANGE_LABEL_TYPE.SPEED; 	break;
			case STATUS_CHANGE_TYPE.GUARD_UP:			draw = true; up = val <  1.0f; str = Localization.Get("BTL_ST_GUARD"); 		type = ST_CHANGE_LABEL_TYPE.GUARD; 	break;
			case STATUS_CHANGE_TYPE.HOUGEKI_TEC_UP:		draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_HOUGEKI_TEC"); 	type = ST_CHANGE_LABEL_TYPE.HOUGEKI_TEC; 	break;
			case STATUS_CHANGE_TYPE.SOUTEN_TEC_UP:		draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_SOUTEN_TEC"); 	type = ST_CHANGE_LABEL_TYPE.SOUTEN_TEC; 	break;

			// The direction comes from the value, not from the enum name. For example, ATK_DOWN
			// with a value of 1.1 still shows the up arrow.
			case STATUS_CHANGE_TYPE.ATK_DOWN:			draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_ATK"); 			type = ST_CHANGE_LABEL_TYPE.ATTACK; 	break;
			case STATUS_CHANGE_TYPE.SPD_DOWN:			draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_SPD"); 			type = ST_CHANGE_LABEL_TYPE.SPEED; 	break;
			case STATUS_CHANGE_TYPE.ATK_SPD_DOWN:		draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_ATK_SPD"); 	type = ST_CHANGE_LABEL_TYPE.SPEED; 	break;
			case STATUS_CHANGE_TYPE.GUARD_DOWN:			draw = true; up = val <  1.0f; str = Localization.Get("BTL_ST_GUARD"); 		type = ST_CHANGE_LABEL_TYPE.GUARD; 	break;
			case STATUS_CHANGE_TYPE.HOUGEKI_TEC_DOWN:	draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_HOUGEKI_TEC"); 	type = ST_CHANGE_LABEL_TYPE.HOUGEKI_TEC; 	break;
			case STATUS_CHANGE_TYPE.SOUTEN_TEC_DOWN:	draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_SOUTEN_TEC"); 	type = ST_CHANGE_LABEL_TYPE.SOUTEN_TEC; 	break;
			case STATUS_CHANGE_TYPE.RANGE_CHANGE:		draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_RANGE"); 	type = ST_CHANGE_LABEL_TYPE.RANGE; 	break;
			case STATUS_CHANGE_TYPE.HIT_RANGE_CHANGE:		draw = true; up = val >= 1.0f; str = Localization.Get("BTL_ST_HIT_RANGE"); 	type = ST_CHANGE_LABEL_TYPE.RANGE; 	break;
		}

		bool had_weapon = BtlFunc.IsShipObjectHadWeapon(obj);
		// GUARD_UP and GUARD_DOWN have no filter in this pass, so they are drawn on every object.
		switch (st_type)
		{
			case STATUS_CHANGE_TYPE.ATK_UP:				{if (!had_weapon)	    draw = false;}break;
			case STATUS_CHANGE_TYPE.SPD_UP:				{if (obj is ShipObject) draw = false;}break;
			case STATUS_CHANGE_TYPE.ATK_SPD_UP:			{if (!had_weapon)	    draw = false;}break;
			case STATUS_CHANGE_TYPE.RANGE_CHANGE:		{if (!had_weapon)	    draw = false;}break;
			case STATUS_CHANGE_TYPE.HIT_RANGE_CHANGE:	{if (!had_weapon)	    draw = false;}break;
			case STATUS_CHANGE_TYPE.HOUGEKI_TEC_UP:		{if (obj is ShipObject) draw = false;}break;
			case STATUS_CHANGE_TYPE.SOUTEN_TEC_UP:		{if (obj is ShipObject) draw = false;}break;

			case STATUS_CHANGE_TYPE.ATK_DOWN:			{if (!had_weapon)	    draw = false;}break;
			case STATUS_CHANGE_TYPE.SPD_DOWN:			{if (obj is ShipObject) draw = false;}break;
			case STATUS_CHANGE_TYPE.ATK_SPD_DOWN:		{if (!had_weapon)	    draw = false;}break;
			case STATUS_CHANGE_TYPE.HOUGEKI_TEC_DOWN:	{if (obj is ShipObject) draw = false;}break;
			case STATUS_CHANGE_TYPE.SOUTEN_TEC_DOWN:	{if (obj is ShipObject) draw = false;}break;
		}

		return draw;
	}

	private string SetText(bool up, string str)
	{
		string label_str = string.Empty; 

		if (up)
		{
			// The icon tag is markup for m_label.SetTagText and goes in front of the localized
			// status name.
			label_str = "<icon=font_status_up_arrow_icon_32>";
		}
		else
		{
			label_str = "<icon=font_status_down_arrow_icon_32>";
		}

		label_str += str;

		return label_str;
	}

	private void SetColor(bool up)
	{
		if (up)
		{
			m_label.gradientTop 	= m_up_top;
			m_label.gradientBottom 	= m_up_btm;
		}
		else
		{
			m_label.gradientTop 	= m_down_top;
			m_label.gradientBottom 	= m_down_btm;
		}
	}

	private void SetAnim(bool up)
	{
		if (up)
		{
			// Both clip names must exist on m_anim, because Exec destroys the label when the clip
			// stops playing.
			m_anim.Play("BattleStatusUp");
		}
		else
		{
			m_anim.Play("BattleStatusDown");
		}
	}
}
