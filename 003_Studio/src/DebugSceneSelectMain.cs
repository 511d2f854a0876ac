/*
 * Draws the debug boot menu with IMGUI: scene buttons, a server list with an editable free
 * address, the account picker from DebugAccountDataSave on the same object, and a Start button.
 * m_server_name_define and m_server_address_define are parallel arrays indexed by m_server_index.
 * The server name keys the account lists, and on each pass the matching address becomes
 * NetworkContext.rootURL. Start hands over to DebugAccountDataSave.StartGame and passes this
 * class's StartGame, which persists the server choice before booting. When a DebugTutorial
 * singleton exists, a toolbar switches between this menu and its tutorial panel.
 */
using UnityEngine;

/// <summary>
/// 	デバッグメニューのシーンです。
/// 	ここでアカウントの切り替えができます。
/// </summary>
public class DebugSceneSelectMain : MonoBehaviour
{
	//=========================================================================
	#region
	public const int BTN_WIDTH = 120;
	public const int BTN_HEIGHT = 100;
	public const int BTN_SHIFT_X = 140;
	public const int BTN_SHIFT_Y = 80;

	/// <summary>
	/// Taken from the same GameObject in Awake; Start and DrawSceneGUI use it without a null check.
	/// </summary>
	private DebugAccountDataSave account_save;

	/// <summary>
	/// 選択中のアカウントID
	/// </summary>
	private string selecting_account_id = string.Empty;

	/// <summary>
	/// 選択中のサーバーネームのインデックス
	/// </summary>
	private int m_server_index;

	/// <summary>
	/// Indexed in step with m_server_address_define: the name picks the account list and the
	/// address becomes the root URL, so both arrays must keep the same order and length.
	/// </summary>
	private string[] m_server_name_define =
	{
		"aws",
		"popo",
		"dog",
		"member1",
		"member2-NB",
		"member2-PC",
		"member3",
		"stg-02",
		"stg-03",
		"stg-04",
		"stg-05",
		"qa_server",
		"design_1.0.8",
		"localhost",
		"free",
	};

	private string[] m_server_address_define =
	{
		"https://gamedev.example:8443/socialsv/",
		"https://192.168.0.200:8443/socialsv/",
		"https://172.31.40.53:8444/socialsv/",
		"https://172.31.40.52:8443/socialsv/",
		"https://172.31.60.43:8443/socialsv/",
		"https://172.31.40.48:8443/socialsv/",
		"https://172.31.40.54:8443/socialsv/",
		"http://xxx.xxxx.xxx.xxx/socialsv/",
		"http://xxx.xxxx.xxx.xxx/socialsv/",
		"http://xxx.xxxx.xxx.xxx/socialsv/",
		"http://xxx.xxxx.xxx.xxx/socialsv/",
		"http://xxx.xxxx.xxx.xxx/socialsv/",
		"https://172.31.20.35:8443/socialsv/",
		"http://localhost:8080/socialsv/",
		"https://172.31.40.48:8443/socialsv/",
	};

	/// <summary>
	/// Holds labels only for the first two DEBUG_SCENE_ID values; DrawSceneGUI skips TUTORIAL
	/// before it would index this array.
	/// </summary>
	private static string[] s_debug_scene_path =
	{
		"account",
		"clear_account",
	};

	private enum DEBUG_SCENE_ID
	{
		ACCOUNT,
		CLEAR_ACCOUNT,
		TUTORIAL,

		MAX,
	}

	/// <summary>
	/// Slot of the last server entry, whose address is user-editable and saved under free_adress.
	/// </summary>
	private static int FREE_ADRESS_IDX = 14;

	/// <summary>
	/// スクロールビューのポジションの保存
	/// </summary>
	private Vector2 m_server_scroll_pos = new Vector2();

	private string[] toolbar_item = { "scene", "tutorial" };
	private int toolbar_index = 0;

	/// <summary>
	/// フォント
	/// </summary>
	public Font m_font;
	public static bool DEBUG_DRAW_OFF = false;
	#endregion

	#region Initialize
	void Awake()
	{
		account_save = GetComponent<DebugAccountDataSave>();
		// The account id last stored in PlayerPrefs becomes the starting selection.
		selecting_account_id = PlayerPrefs.GetString("account_id");
	}

	void Start()
	{
		m_server_index = PlayerPrefs.GetInt("server_index");
		// The stored index is checked against the address array's length, and an index past its
		// end falls back to slot 0.
		if (m_server_address_define.Length <= m_server_index)
		{
			m_server_index = 0;
		}
		account_save.UpdateAccountIndex(m_server_name_define[m_server_index], selecting_account_id);

		// rootURL is set here before the free address is restored. Because DrawSceneGUI reassigns
		// rootURL on every pass, a saved free-address slot still ends up using the loaded address.
		NetworkContext.rootURL = m_server_address_define[m_server_index];

		// フリーアドレスを最後に戻す
		m_server_address_define[FREE_ADRESS_IDX] = SystemFunction.LoadString("free_adress", m_server_address_define[FREE_ADRESS_IDX]);

		//リファレンスはいらないのでカメラを撮る
		Camera cam = gameObject.AddComponent<Camera>();
		// The camera added at runtime clears the screen to dark grey behind the GUI.
		cam.backgroundColor = new Color(0.2f, 0.2f, 0.2f, 1.0f);
	}
	#endregion

	#region drawing
	void OnGUI()
	{
		// Without a DebugTutorial singleton there is no toolbar, and the scene menu is drawn
		// directly.
		if (SingletonBase<DebugTutorial>.Instance != null)
		{
			GUILayout.BeginVertical();
			toolbar_index = GUILayout.Toolbar(toolbar_index, toolbar_item,
				GUILayout.Width(Screen.width),
				GUILayout.Height(50f));
			// Scene
			if (toolbar_index == 0)
			{
				DrawSceneGUI();
			}
			// Tutorial
			else if (toolbar_index == 1)
			{
				SingletonBase<DebugTutorial>.Instance.DrawGUI_BootStrap();
			}
			GUILayout.EndVertical();
		}
		else
		{
			DrawSceneGUI();
		}
	}
	void DrawSceneGUI()
	{
		// シーン移動ボタン
		// スクロールビューに入れないのは
		// 直接シーン移動させるので
		// シーン遷移が終わった後ビューを描画しようとすると落ちる。
		GUILayout.BeginHorizontal(GUILayout.Width(Screen.width / 2));
		// Loops over each DEBUG_SCENE_ID below MAX. TUTORIAL continues early, so
		// s_debug_scene_path is indexed only at 0 and 1.
		for (int i = 0; i < (int)DEBUG_SCENE_ID.MAX; ++i)
		{
			switch (i)
			{
				case (int)DEBUG_SCENE_ID.TUTORIAL:
					continue;
				default:
					if (GUILayout.Button(s_debug_scene_path[i], GUILayout.MinWidth(BTN_WIDTH), GUILayout.MinHeight(BTN_HEIGHT)))
					{
						switch (i)
						{
							case (int)DEBUG_SCENE_ID.ACCOUNT:
								SceneManager.ChangeScene("debug_account", SceneManager.Type.Object, false, false, false, true, true, true);
								break;
							case (int)DEBUG_SCENE_ID.CLEAR_ACCOUNT:
								// UNITY5_READY is read before DeleteAll and written back after it,
								// so clearing accounts keeps that flag. account_hash and
								// account_id are reset to empty strings, and the selection returns
								// to the first server.
								int ready_unity5 = PlayerPrefs.GetInt("UNITY5_READY", 0);
								PlayerPrefs.DeleteAll();
								// Setでメモアドレスを作る
								PlayerPrefs.SetString("account_hash", string.Empty);
								PlayerPrefs.SetString("account_id", string.Empty);
								PlayerPrefs.SetInt("UNITY5_READY", ready_unity5);
								m_server_index = 0;
								selecting_account_id = string.Empty;
								break;
						}
					}
					break;
			}
			GUILayout.Space(5);
		}
		GUILayout.EndHorizontal();

		// サーバー移動ボタン
		GUILayout.BeginHorizontal();
		// Converting a name to a GUIStyle fetches that style from the current skin, so the font
		// and size set here carry over to other uses of the same style.
		GUIStyle toggle_label_style = "Label";
		toggle_label_style.font = m_font;
		toggle_label_style.fontSize = 32;
		// サーバー名
		string server_name = m_server_name_define[m_server_index];

		GUILayout.BeginHorizontal(GUILayout.Width(Screen.width / 4));
		// 行分けしないとスクロールビューが短すぎて先端のが選択できない
		m_server_scroll_pos = GUILayout.BeginScrollView(m_server_scroll_pos);
		GUILayout.Label("trunk ver.1.0.8.3", toggle_label_style);
		GUIStyle toggle_style = "Toggle";
		toggle_style.font = m_font;
		toggle_style.fontSize = 32;
		// A new server resets the account selection through UpdateAccountIndex, which keeps the
		// selected id if that server holds it.
		int new_server_index = GUILayout.SelectionGrid(m_server_index, m_server_name_define, 1, toggle_style);
		if (new_server_index != m_server_index)
		{
			m_server_index = new_server_index;
			server_name = m_server_name_define[new_server_index];
			account_save.UpdateAccountIndex(server_name, selecting_account_id);
		}
		// The free address is edited on every pass, and rootURL follows the selected slot right
		// after, so an edit takes effect at once while the free slot is selected.
		m_server_address_define[FREE_ADRESS_IDX] = GUILayout.TextField(m_server_address_define[FREE_ADRESS_IDX]);
		NetworkContext.rootURL = m_server_address_define[m_server_index];
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();

		// アカウントが選択されているかどうか
		DebugAccountReturnWork ret = account_save.DrawGUI(server_name, selecting_account_id);
		// The picker may replace the selected id, so the returned value is kept for the next pass
		// and for StartGame.
		selecting_account_id = ret.account_id;

		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		string start_str = "Start";
		if (SingletonBase<DebugTutorial>.Instance != null)
		{
			start_str += SingletonBase<DebugTutorial>.Instance.SelectingTutorial();
		}
		if (GUILayout.Button(start_str, GUILayout.MinWidth(Screen.width / 3), GUILayout.MinHeight(Screen.height / 2)))
		{
			// account_save calls the StartGame below only for an account it already holds; its
			// new-account paths change scene on their own.
			account_save.StartGame(server_name, ret.account_id, ret.memo, StartGame);

			// 遷移しようと思った時にスイッチするとボタンイベントが誤爆するので
			// ここで自殺
			enabled = false;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}
	#endregion

	/// <summary>
	/// Saves the tutorial settings when present, the server slot and the free address, then boots;
	/// Start later reads server_index and free_adress back.
	/// </summary>
	private void StartGame()
	{
		if (SingletonBase<DebugTutorial>.Instance != null)
		{
			SingletonBase<DebugTutorial>.Instance.SavePlayerPrefs();
		}
		PlayerPrefs.SetInt("server_index", m_server_index);
		SystemFunction.SaveString("free_adress", m_server_address_define[FREE_ADRESS_IDX]);
		SceneManager.ChangeScene("boot", SceneManager.Type.Object, false, false, false, true, true, true);
	}
}
