using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finds the BtlObjects of the battle that an attack, a projectile or a passive skill reaches.
/// Every object of both players is kept in one list (built once the battle is loaded); the
/// target names of the master rows (HIT_TGT, FLY_TGT_TYPE, PASSIVE_TGT: MYSELF / MIKATA / TEKI,
/// then CHARA / SHIPOBJ, a colour, a unit or object kind) are read into a SearchParam.
/// </summary>
public static class BtlTargetSearch
{
	public enum SIDE { ALL, MYSELF, MIKATA, TEKI }
	public enum KIND { ANY, CHARA, SHIPOBJ }

	/// <summary>Who a target name stands for.</summary>
	public struct SearchParam
	{
		public SIDE side;
		public KIND kind;
		public ColorTypeDef color;
		public UNIT_TYPE unit_type;
		public bool cannoneer;
		public bool attack_only;
		public bool has_obj_type;
		public SHIP_OBJ_TYPE obj_type;
		public int basic;			// 0: any, 1: basic facilities, 2: added ones
		public bool fly_hit;		// fly units can be hit
	}

	public static SearchParam s_work_search_param;

	static List<BtlObject> s_all = new List<BtlObject>();

	/// <summary>Collects every object of both players (ship objects and units).</summary>
	public static void CreateBtlObjectAllList(int total_count)
	{
		s_all = new List<BtlObject>(total_count);
		BtlMain main = BtlMain.GetBtlMain();
		for (int pidx = 0; pidx < BtlDef.PLAYER_MAX; pidx++)
		{
			BtlPlayer player = main.GetBtlPlayer(pidx);
			foreach (Ship ship in player.m_ship) s_all.AddRange(ship.GetShipObject());
			for (int i = 0; i < player.m_soldier_count; i++) s_all.Add(player.m_soldier[i]);
		}
	}

	public static List<BtlObject> GetBtlObjectAll()
	{
		return s_all;
	}

	/// <summary>
	/// Reads a target name (e.g. "TEKI_CHARA_RED", "MIKATA_SHIPOBJ_BASE") and the fly_hit text of
	/// the attack into the search parameters.
	/// </summary>
	public static void CalcSearchParam(ref SearchParam param, string tgt_string, string fly_hit, bool is_fly_attack)
	{
		param = new SearchParam();
		param.color = ColorTypeDef.NONE;
		param.unit_type = UNIT_TYPE.NONE;
		param.fly_hit = is_fly_attack || (!string.IsNullOrEmpty(fly_hit) && fly_hit != "NONE" && fly_hit != "0");
		if (string.IsNullOrEmpty(tgt_string)) return;
		foreach (string token in tgt_string.Split('_'))
		{
			switch (token)
			{
				case "MYSELF": param.side = SIDE.MYSELF; break;
				case "MIKATA": param.side = SIDE.MIKATA; break;
				case "TEKI": param.side = SIDE.TEKI; break;
				case "ALL": break;
				case "CHARA": param.kind = KIND.CHARA; break;
				case "SHIPOBJ": param.kind = KIND.SHIPOBJ; break;
				case "SHIPCANNON": param.kind = KIND.SHIPOBJ; param.has_obj_type = true; param.obj_type = SHIP_OBJ_TYPE.ATTACK; break;
				case "ATTACK":
					if (param.kind == KIND.SHIPOBJ) { param.has_obj_type = true; param.obj_type = SHIP_OBJ_TYPE.ATTACK; }
					else param.attack_only = true;
					break;
				case "RESOURCE": param.has_obj_type = true; param.obj_type = SHIP_OBJ_TYPE.RESOURCE; break;
				case "OBJECT": param.has_obj_type = true; param.obj_type = SHIP_OBJ_TYPE.OBJECT; break;
				case "BASE": param.basic = 1; break;
				case "ADD": param.basic = 2; break;
				case "CANNONEER": param.cannoneer = true; break;
				case "GREEN": param.color = ColorTypeDef.GREEN; break;
				case "BLUE": param.color = ColorTypeDef.BLUE; break;
				case "RED": param.color = ColorTypeDef.RED; break;
				case "WHITE": param.color = ColorTypeDef.WHITE; break;
				default:
					UNIT_TYPE unit_type;
					if (System.Enum.TryParse(token, out unit_type)) param.unit_type = unit_type;
					break;
			}
		}
	}

	/// <summary>Whether an object is one that the parameters stand for, seen from owner.</summary>
	public static bool IsTarget(SearchParam param, BtlObject owner, BtlObject tgt)
	{
		if (tgt == null || !tgt.IsLive()) return false;
		switch (param.side)
		{
			case SIDE.MYSELF: if (tgt != owner) return false; break;
			case SIDE.MIKATA: if (tgt.m_pl_idx != owner.m_pl_idx) return false; break;
			case SIDE.TEKI: if (tgt.m_pl_idx == owner.m_pl_idx) return false; break;
		}
		CharaBase chara = tgt as CharaBase;
		ShipObject ship_obj = tgt as ShipObject;
		if (param.kind == KIND.CHARA && chara == null) return false;
		if (param.kind == KIND.SHIPOBJ && ship_obj == null) return false;
		if (param.color != ColorTypeDef.NONE && tgt.GetColorType() != param.color) return false;
		if (chara != null)
		{
			if (param.unit_type != UNIT_TYPE.NONE && chara.m_cl_unit_type_data.unit_type != param.unit_type) return false;
			if (param.cannoneer && !chara.IsCannoneer()) return false;
			if (!param.fly_hit && tgt.IsFlyBtlObject()) return false;
		}
		if (ship_obj != null)
		{
			if (param.has_obj_type && ship_obj.m_cl_ship_obj_data.ship_obj_type != param.obj_type) return false;
			if (param.basic == 1 && !ship_obj.IsBasicFacility) return false;
			if (param.basic == 2 && ship_obj.IsBasicFacility) return false;
		}
		if (param.attack_only && !BtlObject.IsAttackObject(tgt)) return false;
		return true;
	}

	static SearchParam HitParam(AttackData attack_data, AttackHitData hit_data)
	{
		SearchParam param = new SearchParam();
		CalcSearchParam(ref param, BtlFunc.GetHitTgtString(hit_data.hit_target), attack_data.fly_hit, BtlObject.IsFlyAttack(attack_data));
		return param;
	}

	static bool IsExcept(BtlObject obj, int except_chara_idx)
	{
		return except_chara_idx >= 0 && obj is CharaBase && obj.m_index == except_chara_idx;
	}

	static bool InHeight(BtlObject obj, Vector3 center, float h_min, float h_max)
	{
		float dy = obj.GetPosition().y - center.y;
		return dy + obj.GetHeight() >= h_min && dy <= h_max;
	}

	/// <summary>The targets of a hit shape (a sphere of the hit radius) around center_pos.</summary>
	public static BtlObject[] SearchHitBtlObject(BtlObject self, AttackData attack_data, AttackHitData hit_data, Vector3 center_pos, float hit_rate, int except_chara_idx)
	{
		SearchParam param = HitParam(attack_data, hit_data);
		float radius = hit_data.radius * hit_rate;
		List<BtlObject> list = new List<BtlObject>();
		foreach (BtlObject obj in s_all)
		{
			if (IsExcept(obj, except_chara_idx) || !IsTarget(param, self, obj)) continue;
			Vector3 d = obj.GetPosition() - center_pos;
			d.y = 0.0f;
			if (d.magnitude > radius + obj.GetRadius()) continue;
			if (hit_data.y_max > hit_data.y_min && !InHeight(obj, center_pos, hit_data.y_min, hit_data.y_max)) continue;
			list.Add(obj);
		}
		return list.ToArray();
	}

	/// <summary>The nearest of the targets of a hit shape (an area attack centred on one target).</summary>
	public static BtlObject SearchHitBtlObjectAreaTarget(BtlObject self, AttackData attack_data, AttackHitData hit_data, Vector3 center_pos, float hit_rate, int except_chara_idx)
	{
		return SearchHitBtlObjectAreaTargetMinDistance(center_pos, SearchHitBtlObject(self, attack_data, hit_data, center_pos, hit_rate, except_chara_idx), 0.0f);
	}

	/// <summary>The targets of a ring: farther than range_in and within attack_range, inside the heights.</summary>
	public static BtlObject[] SearchHitBtlObjectRange(BtlObject self, AttackData attack_data, AttackHitData hit_data, float attack_range, float range_in, float h_min, float h_max, Vector3 center_pos, int except_chara_idx)
	{
		SearchParam param = HitParam(attack_data, hit_data);
		List<BtlObject> list = new List<BtlObject>();
		foreach (BtlObject obj in s_all)
		{
			if (IsExcept(obj, except_chara_idx) || !IsTarget(param, self, obj)) continue;
			Vector3 d = obj.GetPosition() - center_pos;
			d.y = 0.0f;
			float dist = d.magnitude;
			if (dist > attack_range + obj.GetRadius() || dist < range_in) continue;
			if (h_max > h_min && !InHeight(obj, center_pos, h_min, h_max)) continue;
			list.Add(obj);
		}
		return list.ToArray();
	}

	/// <summary>
	/// The targets along a straight shot: within hitrange of the line from center_pos (beyond
	/// the small circle around center_small_pos) for fly_range, rotated by rot_x and rot_y.
	/// </summary>
	public static BtlObject[] SearchHitBtlObjectPierce(BtlObject self, AttackData attack_data, AttackHitData hit_data, Vector3 center_pos, float fly_range, Vector3 center_small_pos, float hitrange, float rot_x, float rot_y, float h_min, float h_max, int except_chara_idx)
	{
		return Pierce(self, attack_data, hit_data, center_pos, fly_range, hitrange, rot_x, rot_y, h_min, h_max, except_chara_idx, true);
	}

	/// <summary>As SearchHitBtlObjectPierce, on the ground plane only (heights are not checked).</summary>
	public static BtlObject[] SearchHitBtlObjectPierceXZ(BtlObject self, AttackData attack_data, AttackHitData hit_data, Vector3 center_pos, float fly_range, Vector3 center_small_pos, float hitrange, float rot_x, float rot_y, float h_min, float h_max, int except_chara_idx)
	{
		return Pierce(self, attack_data, hit_data, center_pos, fly_range, hitrange, rot_x, rot_y, h_min, h_max, except_chara_idx, false);
	}

	static BtlObject[] Pierce(BtlObject self, AttackData attack_data, AttackHitData hit_data, Vector3 center_pos, float fly_range, float hitrange, float rot_x, float rot_y, float h_min, float h_max, int except_chara_idx, bool use_height)
	{
		SearchParam param = HitParam(attack_data, hit_data);
		Vector3 dir = Quaternion.Euler(use_height ? rot_x : 0.0f, rot_y, 0.0f) * Vector3.forward;
		List<BtlObject> list = new List<BtlObject>();
		foreach (BtlObject obj in s_all)
		{
			if (IsExcept(obj, except_chara_idx) || !IsTarget(param, self, obj)) continue;
			Vector3 d = obj.GetPosition() - center_pos;
			if (!use_height)
			{
				d.y = 0.0f;
			}
			float along = Vector3.Dot(d, dir);
			if (along < 0.0f || along > fly_range) continue;
			float off = (d - dir * along).magnitude;
			if (off > hitrange + obj.GetRadius()) continue;
			if (use_height && h_max > h_min && !InHeight(obj, center_pos, h_min, h_max)) continue;
			list.Add(obj);
		}
		return list.ToArray();
	}

	public static BtlObject SearchHitBtlObjectAreaTargetMaxDistance(Vector3 center_pos, BtlObject[] list)
	{
		BtlObject best = null;
		float best_dist = -1.0f;
		foreach (BtlObject obj in list)
		{
			float dist = (obj.GetPosition() - center_pos).sqrMagnitude;
			if (dist > best_dist)
			{
				best_dist = dist;
				best = obj;
			}
		}
		return best;
	}

	/// <summary>The nearest object that is at least range_in away.</summary>
	public static BtlObject SearchHitBtlObjectAreaTargetMinDistance(Vector3 center_pos, BtlObject[] list, float range_in)
	{
		BtlObject best = null;
		float best_dist = float.MaxValue;
		foreach (BtlObject obj in list)
		{
			float dist = (obj.GetPosition() - center_pos).magnitude;
			if (dist < range_in) continue;
			if (dist < best_dist)
			{
				best_dist = dist;
				best = obj;
			}
		}
		return best;
	}

	/// <summary>
	/// The objects one hit of an attack reaches: the hit shape around the target (or in front of
	/// the attacker), and the main target among them.
	/// </summary>
	public static void CalcAttackHitBtlObject(out BtlObject[] tgt_objs, out BtlObject tgt_object, HitBtlObjectGetData data)
	{
		Vector3 off = data.atk_qua * new Vector3(data.hit_data.off_x, data.hit_data.off_y, data.hit_data.off_z);
		Vector3 center = (data.tgt_object != null) ? data.tgt_pos : data.atk_pos + off;
		tgt_objs = SearchHitBtlObject(data.my_object, data.attack_data, data.hit_data, center, data.hit_rate, data.except_chara_idx);
		List<BtlObject> list = new List<BtlObject>();
		foreach (BtlObject obj in tgt_objs)
		{
			if (data.except_shipobj_idx >= 0 && obj is ShipObject && obj.m_index == data.except_shipobj_idx && obj.m_pl_idx == data.my_object.m_pl_idx) continue;
			list.Add(obj);
		}
		tgt_objs = list.ToArray();
		tgt_object = (data.tgt_object != null && list.Contains(data.tgt_object)) ? data.tgt_object : SearchHitBtlObjectAreaTargetMinDistance(center, tgt_objs, 0.0f);
	}

	/// <summary>
	/// The nearest object of player find_pl_idx that self may target, within the search distances and
	/// heights and, when deg is set, within deg degrees of self's facing.
	/// </summary>
	public static BtlObject GetDistAngleBtlObject(int find_pl_idx, CharaBase self, Vector3 pos, TargetGetData data)
	{
		BtlObject best = null;
		float best_dist = float.MaxValue;
		foreach (BtlObject obj in s_all)
		{
			if (obj == self || !obj.IsLive() || obj.m_pl_idx != find_pl_idx) continue;
			if (!data.tgt_any && !obj.CheckTgtType(self, data.tgt_type, data.atk_move_type, data.atk_type)) continue;
			if (data.find_color_type != ColorTypeDef.NONE && data.find_color_type != ColorTypeDef.ALL && obj.GetColorType() != data.find_color_type) continue;
			Vector3 d = obj.GetPosition() - pos;
			if (data.search_h_max > data.search_h_min && (d.y < data.search_h_min || d.y > data.search_h_max)) continue;
			d.y = 0.0f;
			float dist = d.magnitude - obj.GetRadius();
			if (dist > data.search_range_out || dist < data.search_range_in) continue;
			if (data.deg > 0.0f)
			{
				float ang = Mathf.Abs(Mathf.DeltaAngle(data.my_rot_y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg));
				if (ang > data.deg) continue;
			}
			if (dist < best_dist)
			{
				best_dist = dist;
				best = obj;
			}
		}
		return best;
	}

	/// <summary>
	/// The targets a projectile is aimed at by its fly row: the given target, one at random,
	/// all of them, or the one with the most/least HP, distance or attack.
	/// </summary>
	public static BtlObject[] GetFlyTargetObject(AttackFlyData fly_data, BtlObject my_obj, Vector3 pos, TargetGetData data, BtlObject tgt_object)
	{
		if (fly_data == null || fly_data.tgt_type == FLY_TGT_TYPE.TARGET)
		{
			return (tgt_object != null) ? new BtlObject[] { tgt_object } : new BtlObject[0];
		}
		string name = BtlFunc.GetFlyTgtTypeString(fly_data.tgt_type);
		string[] head = name.Split(new char[] { '_' }, 2);
		SearchParam param = new SearchParam();
		CalcSearchParam(ref param, (head.Length > 1 && (head[0] == "RANDOM" || head[0] == "ALL")) ? head[1] : name.Substring(name.IndexOf('_', name.IndexOf('_') + 1) + 1), null, true);
		List<BtlObject> list = new List<BtlObject>();
		foreach (BtlObject obj in s_all)
		{
			if (IsTarget(param, my_obj, obj)) list.Add(obj);
		}
		if (list.Count == 0) return new BtlObject[0];
		if (head[0] == "ALL") return list.ToArray();
		if (head[0] == "RANDOM") return new BtlObject[] { list[BtlFunc.BTL_RAND_I() % list.Count] };

		bool max = name.StartsWith("MAX");
		BtlObject best = null;
		float best_val = 0.0f;
		foreach (BtlObject obj in list)
		{
			float val = name.Contains("_HP_") ? obj.GetHP() : name.Contains("_DISTANCE_") ? (obj.GetPosition() - pos).magnitude : obj.GetAtk();
			if (best == null || (max ? val > best_val : val < best_val))
			{
				best = obj;
				best_val = val;
			}
		}
		return new BtlObject[] { best };
	}

	/// <summary>The objects a passive skill works on (PASSIVE_TGT), seen from owner.</summary>
	public static BtlObject[] SearchPassiveSkillBtlObject(PASSIVE_TGT passive_tgt, BtlObject owner)
	{
		if (passive_tgt == PASSIVE_TGT.NONE) return new BtlObject[0];
		SearchParam param = new SearchParam();
		CalcSearchParam(ref param, BtlFunc.GetPassiveTgtString(passive_tgt), null, true);
		List<BtlObject> list = new List<BtlObject>();
		foreach (BtlObject obj in s_all)
		{
			if (IsTarget(param, owner, obj)) list.Add(obj);
		}
		return list.ToArray();
	}
}
