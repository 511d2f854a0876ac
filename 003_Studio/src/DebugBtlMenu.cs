/*
 * Battle debug page that toggles static test flags on BtlDef, picks an ocean model variant and
 * takes a PVP user id typed as text. It draws nothing while a BtlMain exists, so these settings
 * can only be changed outside battle. The public statics expose the chosen ocean model and the PVP
 * id.
 */
using UnityEngine;

public class DebugBtlMenu : AbstractDebugMenu
{
	/// <summary>
	/// Index into s_ocean_type; 0 means "None" and turns the debug ocean off.
	/// </summary>
	static int s_ocean_id = 0;
	static string[] s_ocean_type = new string[] {
		"None", 
		"01_01",
		"03_01",
		"05_01",
		"06_01",
	};

	public static int s_debug_pvp_user_id = -1;
	public static string s_debug_pvp_user_str = string.Empty;
	public static bool UseDebugOceanMdl
	{
		get
		{
			return s_ocean_id != 0;
		}
	}

	public static string DebugOceanMdl
	{
		get
		{
			// For example, index 2 yields "_other_rtsarea_ocean_03_01_"; at index 0 it still
			// formats with "None".
			return string.Format("_other_rtsarea_ocean_{0}_",s_ocean_type[s_ocean_id]);
		}
	}

    public override void OnGUI() {
		
		BtlMain btl_main = BtlMain.GetBtlMain();

		if (btl_main)
			return;
		
		int btn_w = 120;
		int btn_h = 60;
		int indent = 0;
		int line = 0;

		var rs = GUIScaler.Instance;

		// indent++ moves each button 140 units right within its row and line moves rows 100 units
		// down, all scaled through GUIScaler.
		if (GUI.Button(rs.GetRect(50 + indent++ * 140, 50 + 100 * line, btn_w, btn_h), "REPLAY : " + BtlDef.TEST_REPLAY))
			BtlDef.TEST_REPLAY = !BtlDef.TEST_REPLAY;

		indent = 0;
		++line;

		if (GUI.Button(rs.GetRect(50 + indent++ * 140, 50 + 100 * line, btn_w, btn_h), "OCEAN : " + s_ocean_type[s_ocean_id]))
		{
			s_ocean_id += 1;
			if (s_ocean_id >= s_ocean_type.Length) {
				s_ocean_id = 0;
			}
		}

		indent = 0;
		++line;

		if (GUI.Button(rs.GetRect(50 + indent++ * 140, 50 + 100 * line, btn_w, btn_h), "ITEMGET:" + BtlDef.TEST_FORCE_ITEMGET))
			BtlDef.TEST_FORCE_ITEMGET = !BtlDef.TEST_FORCE_ITEMGET;
		if (GUI.Button(rs.GetRect(50 + indent++ * 140, 50 + 100 * line, btn_w, btn_h), "RESULT_TEST : " + BtlDef.TEST_RESULT))
			BtlDef.TEST_RESULT = !BtlDef.TEST_RESULT;

		if (GUI.Button(rs.GetRect(50 + indent++ * 140, 50 + 100 * line, btn_w, btn_h), "JOB_CHANGE_TYPE : " + BtlDef.TEST_JOB_CHANGE_TYPE))
		{
			BtlDef.TEST_JOB_CHANGE_TYPE += 1;
			// Cycles -1 through 3; after 3 it wraps back to -1.
			if(BtlDef.TEST_JOB_CHANGE_TYPE > 3 )
			{
				BtlDef.TEST_JOB_CHANGE_TYPE = -1;
			}
		}

		if (GUI.Button(rs.GetRect(50 + indent++ * 140, 50 + 100 * line, btn_w, btn_h), "FRIEND_LEADER : " + BtlDef.TEST_FRIEND_LEADER))
			BtlDef.TEST_FRIEND_LEADER = !BtlDef.TEST_FRIEND_LEADER;

		indent = 0;
		++line;

		if (GUI.Button(rs.GetRect(50 + indent++ * 140, 50 + 100 * line, btn_w, btn_h), "SP_SHIP:" + BtlDef.TEST_FORCE_SPSHIP))
			BtlDef.TEST_FORCE_SPSHIP = !BtlDef.TEST_FORCE_SPSHIP;

		string[] sel = { "NONE","ON","OFF"  };
		// sel maps TEST_USE_RIGIDBODY values 0 to 2 onto NONE, ON and OFF, and the value wraps
		// from 2 back to 0.
		if (GUI.Button(rs.GetRect(50 + indent++ * 140, 50 + 100 * line, btn_w, btn_h), "SHIP_PHISIC:" + sel[BtlDef.TEST_USE_RIGIDBODY]))
		{ 
			BtlDef.TEST_USE_RIGIDBODY += 1;
			if(BtlDef.TEST_USE_RIGIDBODY > 2)
			{
				BtlDef.TEST_USE_RIGIDBODY = 0;
			}
		}

		// PVP 指定ディバッグ
		GUILayout.BeginArea(new Rect(Screen.width / 2f - 100f, Screen.height / 2f - 100f, 200f, 200f));
		GUILayout.Label("PVP USER ID");
		GUILayout.BeginHorizontal(GUILayout.Width(Screen.width/8));
		s_debug_pvp_user_str = GUILayout.TextField(s_debug_pvp_user_str);
		// The id is recomputed from the text on each GUI pass, with -1 passed as the fallback.
		s_debug_pvp_user_id = s_debug_pvp_user_str.ToInt(-1);	
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	public override string GetMenuName() { return "Battle"; }
	public override DebugState ThisState() { return DebugState.Battle; }
	public override DebugState PrevState() { return DebugState.Top; }
}
