using UnityEngine;

/// <summary>
/// The pause menu of the battle (opened from the menu button): it can end the battle (give up),
/// and offers a mission retry once the battle has reached its result.
/// </summary>
public class UIBattleMenu : MonoBehaviour
{
	public const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Battle/battle_menu.prefab";

	static UIBattleMenu s_instance;

	public bool m_enable_mission_retry;

	public static UIBattleMenu CreateAndOpen(bool enable_mission_retry)
	{
		CloseWindow();
		GameObject go = UIManager.Create(PREFAB_PATH, PANEL_TYPE.UI_DIALOG);
		UIBattleMenu menu = go.GetComponent<UIBattleMenu>();
		if (menu == null) menu = go.AddComponent<UIBattleMenu>();
		menu.m_enable_mission_retry = enable_mission_retry;
		s_instance = menu;
		return menu;
	}

	public static void CloseWindow()
	{
		if (s_instance == null) return;
		Object.Destroy(s_instance.gameObject);
		s_instance = null;
	}

	/// <summary>
	/// The end button: the battle is given up from the menu and goes to its result (a result that
	/// is already under way is not pushed back).
	/// </summary>
	public static void OnClickBattleEndButtonCore()
	{
		BtlMain main = BtlMain.GetBtlMain();
		CloseWindow();
		main.m_game_param.m_clicked_btl_end_btn = true;
		if ((int)main.m_mode > (int)BATTLE_MODE.RESULT) return;
		if (main.m_stop_mode == STOP_MODE.STOP) main.ResetStop();
		main.m_game_param.m_is_give_up_end_menu = true;
		main.m_game_param.m_is_give_up_end = true;
		main.ChangeMode(BATTLE_MODE.RESULT);
	}
}
