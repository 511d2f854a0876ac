/*
 * Keeps a per-server list of debug accounts loaded from a JSON file under the persistent data
 * path. It draws the account picker with IMGUI and creates, updates or removes entries before the
 * game boots. Awake groups the saved entries by server name and puts a shared empty-id placeholder
 * at slot 0 of each server read from the file, which makes slot 0 the new-account row in the
 * picker. DrawGUI runs on every GUI pass and tracks the selected slot in m_account_index.
 * StartGame then refreshes an existing entry or creates one, either directly or through
 * AddAccount's waits. Each add, update or removal ends in Save, which rewrites the whole file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// デバッグ用のアカウント選択シーン。
/// アカウントの追加、削除もできる。
/// </summary>
public class DebugAccountDataSave : DebugAccount
{
	/// <summary>
	/// Supplies the label, text field and button styles that DrawGUI uses; DrawGUI reads it without
	/// a null check, so it must be assigned.
	/// </summary>
	public GUISkin skin;

	/// <summary>
	/// StartGame adds an account only while the server's list holds fewer than this many entries.
	/// For servers read from the file, the list includes the placeholder, which leaves room for ten
	/// saved accounts.
	/// </summary>
	private const int SAVE_DATA_NUM = 11;
	
	/// <summary>
	/// 新規枠のインデックス
	/// </summary>
	private const int NEW_ACCOUNT_INDEX = 0;
	
	/// <summary>
	/// 新規登録のアカウントのプレフィックスの保存キー
	/// </summary>
	private const string NEW_ACCOUNT_PREFIX_KEY = "new_account_prefix";
	
	/// <summary>
	/// 新規アカウントのメモのデフォルトのテキスト
	/// </summary>
	private const string NEW_ACCOUNT_DEF_MEMO = "新規アカウント";

	/// <summary>
	/// セーブファイルパス
	/// </summary>
	private string savePath;

	/// <summary>
	/// サーバー名をキーにしたPlayerPrefをセーブしたもの
	/// サーバー選択時にここから取り出してセットする
	/// </summary>
	private Dictionary<string, List<DebugAccountData>> account_data = new Dictionary<string, List<DebugAccountData>>();

	/// <summary>
	/// アカウント選択可能リスト
	/// </summary>
	private Dictionary<string, string[]> account_ids;//account_data.valueに含まれているが毎回Selectするのが怠いので用意

	/// <summary>
	/// 選択中のアカウントのメモ欄の内容
	/// </summary>
	private string m_memo;

	/// <summary>
	/// 新規アカウントを登録する時のプレフィックス
	/// </summary>
	private string m_new_ac_prefix;

	/// <summary>
	/// 選択中のアカウントのインデックス
	/// </summary>
	private int m_account_index;

	/// <summary>
	/// ScrollViewのポジションの保存
	/// </summary>
	private Vector2 m_account_scroll_pos = new Vector2();

	/// <summary>
	/// ダイアログが開いているかどうかのフラグ
	/// </summary>
	private bool is_dialog_opening = false;

	/// <summary>
	/// Height of one account row, taken once in Awake as a twentieth of the screen height; for
	/// example, a 1080-pixel screen gives 54.
	/// </summary>
	int default_height;

	void Awake()
	{
		savePath = Application.persistentDataPath + "/account.txt";
		default_height = Screen.height / 20;
		// The stored prefix is read here so the new-account row shows the last one typed; Save and
		// DrawGUI write it back.
		m_new_ac_prefix = PlayerPrefs.GetString(NEW_ACCOUNT_PREFIX_KEY);
		account_ids = new Dictionary<string, string[]>();
		// A single placeholder instance is shared by every list built below. Its empty id keeps
		// GetAccountData from matching it and Save from writing it.
		DebugAccountData new_account_data = new DebugAccountData(string.Empty, 0, string.Empty);
		new_account_data.memo = NEW_ACCOUNT_DEF_MEMO;
		try
		{
			using (StreamReader sr = new StreamReader(savePath))
			{
				string text = sr.ReadToEnd();
				DebugAccountDataCollection collection = JsonUtility.FromJson<DebugAccountDataCollection>(text);
				if (collection != null)
				{
					foreach(DebugAccountData save in collection.datas)
					{
						var key = save.server_name;
						// 登録されていなければ登録する
						if (account_data.ContainsKey(key))
						{
							account_data[key].Add(save);
						}
						else
						{
							// This is the first entry seen for this server, so the placeholder
							// goes in ahead of it. Saved accounts therefore start at position 1,
							// in file order.
							var memory = new List<DebugAccountData>();
							account_data.Add(key, memory);
							memory.Add(new_account_data);
							memory.Add(save);
						}
					}
				}
			}
		}
		catch (FileNotFoundException e)
		{
			// A missing or unparseable file is only logged, and the scene then starts with no
			// saved accounts.
			Debug.Log(e);
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
		}

		//アカウント一覧の作成
		foreach(var pair in account_data)
		{
			// account_ids mirrors each list position by position, with the placeholder's empty id
			// at 0. RemoveAcount keeps the two aligned, but _AddAccount does not extend this
			// cache, so a new id shows up after the next Awake.
			account_ids.Add(pair.Key, pair.Value.Select(i=>i.account_id).ToArray());
		}
	}

	#region Util
	/// <summary>
	/// アカウントのホームに移動した時に残しておいたインデックスを返す関数。
	/// </summary>
	public int GetAccountIndex(string server, string account_id)
	{
		// Returns the entry's stored index field, not its list position. GetMemo and the selection
		// grid treat the value as a position, so the two must agree. An unknown server or id falls
		// back to the new-account slot 0.
		if (!account_data.ContainsKey(server))
		{
			return NEW_ACCOUNT_INDEX;
		}
		DebugAccountData ret = account_data[server].Where(i => i.account_id == account_id).FirstOrDefault();
		if (ret == null)
		{
			return NEW_ACCOUNT_INDEX;
		}
		return ret.index;
	}
	public bool HasAccount(string server, string account_id)
	{
		return GetAccountData(server, account_id) != null;
	}
	public DebugAccountData GetAccountData(string server, string account_id)
	{
		// An empty id belongs to the placeholder, so it never counts as an existing account; this
		// sends StartGame down the create path.
		if (account_id == string.Empty)
		{
			return null;
		}
		if (!account_data.ContainsKey(server))
		{
			return null;
		}
		return account_data[server].Where(i => i.account_id == account_id).FirstOrDefault();
	}
	public string[] GetAccountIds(string server)
	{
		// An unknown server still gets one blank row, so the grid shows a new-account entry. A
		// known server returns a copy of the cached array.
		if (!account_ids.ContainsKey(server)) { return new string[] { string.Empty }; }
		return account_ids[server].ToArray();
	}
	public string GetMemo(string server, int index)
	{
		if (!account_data.ContainsKey(server)) { return NEW_ACCOUNT_DEF_MEMO; }
		// Here index is a list position and must be in range, because the known-server branch has
		// no bounds check.
		return account_data[server][index].memo;
	}
	public string GetAccountId(string server, int index)
	{
		if (!account_ids.ContainsKey(server)) { return string.Empty; }
		return account_ids[server][index];
	}

	#endregion


	#region API
	/// <summary>
	/// アカウントマネージャから入室する時に、アカウント名が選択中になっているアカウントと一致していれば
	/// アカウントのインデックスを変更する。
	/// </summary>
	/// <param name="server">Server name.</param>
	/// <param name="account_id">Account identifier.</param>
	public void UpdateAccountIndex(string server, string account_id)
	{
		// Called when the server or the selected id changes; it resets both the selected slot and
		// the memo that DrawGUI shows.
		m_account_index = GetAccountIndex(server, account_id);
		m_memo = GetMemo(server, m_account_index);
	}
	public void StartGame(
		string server,
		string account_id,
		string memo,
		System.Action savePlayerPrefs)
	{
		// A server with no saved entries gets an empty list without the placeholder. Its first
		// account therefore lands at position 0, and Save later moves that account's index off 0.
		if (!account_data.ContainsKey(server))
		{
			account_data.Add(server, new List<DebugAccountData>());
		}

		var data = account_data[server];
		DebugAccountData account = GetAccountData(server, account_id);
		if (account != null)
		{
			// Stamps the time as a 14-digit yyyyMMddHHmmss number, so later times compare larger.
			// The savePlayerPrefs callback runs only on this existing-account path.
			account.update_time = long.Parse(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
			// メモを変更してあったらメモを書き換える
			account.memo = memo;
			savePlayerPrefs();
			Save();
		}
		else
		{
			// アカウント作成
			if (string.Empty == account_id)
			{
				// ユーザーが登録したプレフィックスを参照して新しいアカウントIDを作る
				account_id = m_new_ac_prefix + System.DateTime.Now.ToString("yyMMddHHmm");
			}

			// Ids over 16 characters (a six-character prefix and the ten-digit time at most) return
			// here without starting the game or saving anything.
			if (16 < account_id.Length)
			{
				return;
			}

			if (data.Count < SAVE_DATA_NUM)
			{
				// If the id equals the one stored in PlayerPrefs under account_id, it is added
				// locally and the scene boots at once; any other id goes through AddAccount first.
				var useridFromAccountManager = PlayerPrefs.GetString("account_id");

				if (useridFromAccountManager == account_id)
				{
					_AddAccount(server, account_id, memo);
					SceneManager.ChangeScene("boot", SceneManager.Type.Object, false, false, false, true, true, true);
				}
				else
				{
					// Accounts registered through AddAccount do not keep the default memo text;
					// they are saved with an empty memo.
					if (memo == NEW_ACCOUNT_DEF_MEMO)
					{
						memo = string.Empty;
					}
					StartCoroutine(AddAccount(server, account_id, memo));
				}
			}
			else
			{
				// The list is full, so nothing is added, but the scene still changes to boot.
				Debug.LogWarning("これ以上アカウント追加できません");
				SceneManager.ChangeScene("boot", SceneManager.Type.Object, false, false, false, true, true, true);
			}
		}
	}

	/// <summary>
	/// 新しいアカウントを生成する処理。
	/// </summary>
	private IEnumerator AddAccount(string server, string account_id, string memo)
	{
		// First waits for the additively loaded get_url scene, then for the inherited isDone flag
		// after RegisterID. The coroutine yields every frame in between, and the entry is added
		// only after both waits.
		SceneManager.LoadAdditive("get_url");
		while(!GetUrlMain.Instance.isDone)
		{
			yield return null;
		}

		RegisterID(account_id);

		// HTTPリクエストが終わるまで待つ
		while (!isDone)
		{
			yield return null;
		}

		_AddAccount(server, account_id, memo);
		SceneManager.ChangeScene("boot", SceneManager.Type.Object, false, false, false, true, true, true);
	}

	private void _AddAccount(string server, string account_id, string memo)
	{
		var data = account_data[server];
		//アカウントがサーバー上で作成された
		var account = new DebugAccountData(server, data.Count, account_id);
		account.memo = memo;
		account.create_time = long.Parse(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
		account.update_time = account.create_time;
		data.Add(account);
		Save();
	}

	/// <summary>
	/// 選択しているアカウントデータを削除するときに呼ばれる
	/// </summary>
	private void RemoveAcount(string server, string account_id)
	{
		// The id must exist on this server, and account_ids must line up with the list, because
		// the same position is removed from both. For example, ids {"", a, b, c} minus b (position
		// 2) gives {"", a, c}, and the list indices are renumbered to 0, 1, 2.
		var list = account_data[server];
		var ids = account_ids[server];
		var index = list.FindIndex(a => a.account_id == account_id);
		list.RemoveAt(index);
		var new_ids = new string[ids.Length - 1];
		for (int i = 0, j = 0; i < ids.Length; ++i)
		{
			if (i != index)
			{
				new_ids[j] = ids[i];
				// The entry is already gone from list, so list[j] is the element now at position
				// j; renumbering keeps each index equal to its position.
				list[j].index = j;
				++j;
			}
		}
		account_ids[server] = new_ids;
		Save();
	}

	/// <summary>
	/// <para>
	/// セーブファイルを上書き保存する処理。
	/// </para>
	/// <remarks>
	/// memo, create_time, update_time は上書きしない。
	/// つまりそれらは外からいじらせる。
	/// </remarks>
	/// </summary>
	private void Save()
	{
		// The prefix is stored only while the new-account row is selected; leaving that row in
		// DrawGUI also stores it.
		if (m_account_index == NEW_ACCOUNT_INDEX)
		{
			PlayerPrefs.SetString(NEW_ACCOUNT_PREFIX_KEY, m_new_ac_prefix);
		}

		List<DebugAccountData> saver_list = new List<DebugAccountData>();
		foreach (var list in account_data.Values)
		{
			foreach (var data in list)
			{
				// アカウントが未登録の新規アカウントは登録しない
				if (data.account_id == string.Empty)
				{
					continue;
				}
				// Index 0 is reserved for the placeholder slot. A real entry still at 0, such as
				// the first account on a server created in StartGame, is moved to the list length,
				// for example 1 for a list of one.
				if (data.index == 0)
				{
					data.index = list.Count;
				}
				saver_list.Add(data);
			}
		}

		try
		{
			// Every server's entries are written as one JSON document over the old file, and a
			// write failure is only logged by its message.
			using (StreamWriter sw = new StreamWriter(savePath))
			{
				DebugAccountDataCollection saver = new DebugAccountDataCollection(saver_list.ToArray());
				string text = JsonUtility.ToJson(saver, true);
				sw.Write(text);
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}
	}
	#endregion

	public DebugAccountReturnWork DrawGUI(
		string server_name,
		string selecting_account_id)
	{
		// Starts from the caller's id and the current memo. While the delete dialog is open,
		// nothing is drawn and both come back unchanged.
		DebugAccountReturnWork ret = new DebugAccountReturnWork();
		ret.account_id = selecting_account_id;
		ret.memo = m_memo;

		GUILayoutOption guiHeight = GUILayout.Height(default_height);

		GUILayout.BeginHorizontal(GUILayout.Width(Screen.width / 4));
		if (!is_dialog_opening)
		{
			GUILayout.BeginVertical();
			GUILayout.BeginHorizontal();
			GUILayout.Label("Account", skin.label, guiHeight);
			if (NEW_ACCOUNT_INDEX == m_account_index)
			{
				// A filled-in id locks the prefix field, because the prefix only shapes the id
				// that StartGame generates when the id is left empty.
				if (ret.account_id != string.Empty)
				{
					// 新規アカウントが登録済みならPrefixをいじらせない
					GUI.enabled = false;
				}
				m_new_ac_prefix = GUILayout.TextField(m_new_ac_prefix, skin.textField, guiHeight);
				// Six prefix characters plus the ten-digit yyMMddHHmm stamp give exactly the
				// 16-character limit that StartGame accepts.
				if (6 < m_new_ac_prefix.Length)
				{
					// プレフィックスの長さは最大6文字
					m_new_ac_prefix = m_new_ac_prefix.Substring(0, 6);
				}
				GUI.enabled = true;
				ret.account_id = GUILayout.TextField(ret.account_id, skin.textField, guiHeight);
			}
			else
			{
				if (GUILayout.Button(ret.account_id, skin.button, guiHeight))
				{
					Clipboard.SetTextToClipboard(ret.account_id);
					if (SingletonBase<UIInstantMessage>.Instance != null)
					{
						SingletonBase<UIInstantMessage>.Instance.Add("クリップボードにアカウント名をコピーしました", ColorType.InstMessage_Accept);
					}
				}
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label("Memo", skin.label, guiHeight);
			ret.memo = m_memo = GUILayout.TextArea(m_memo, skin.textField, GUILayout.Height(Screen.height / 10));
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			m_account_scroll_pos = GUILayout.BeginScrollView(m_account_scroll_pos);
			var account_ids = GetAccountIds(server_name);
			// The grid gets one default_height per id, so its height grows with the list and the
			// scroll view around it can scroll a long list.
			var new_account_index = GUILayout.SelectionGrid(m_account_index, account_ids, 1, GUILayout.Height(default_height*account_ids.Length));
			if (new_account_index != m_account_index)
			{
				// Leaving the new-account row stores the typed prefix. The chosen row's id and
				// memo are then loaded from the account lists.
				if (m_account_index == NEW_ACCOUNT_INDEX)
				{
					PlayerPrefs.SetString(NEW_ACCOUNT_PREFIX_KEY, m_new_ac_prefix);
				}
				ret.account_id = GetAccountId(server_name, new_account_index);
				ret.memo = m_memo = GetMemo(server_name, new_account_index);
				m_account_index = new_account_index;
			}
			GUILayout.EndScrollView();
			GUILayout.EndHorizontal();

			if (m_account_index != NEW_ACCOUNT_INDEX)
			{
				if (GUILayout.Button("選択アカウントを削除"))
				{
					is_dialog_opening = true;
					DialogMessage.Open(DialogBase.Type.YesNo,
						"リストからアカウント削除しますか？" + "\n"
						+ ret.account_id, string.Empty, "はい", "いいえ", (System.Action)null,
						(WindowResponse.Reply rep) =>
						{
							if (rep == WindowResponse.Reply.POSITIVE)
							{
								// The id is looked up when the reply arrives, using the slot
								// selected at that moment. If the last row was removed, the
								// selection steps back one so it stays in range.
								RemoveAcount(server_name, GetAccountIds(server_name)[m_account_index]);
								if (m_account_index >= GetAccountIds(server_name).Length) m_account_index--;
							}
							is_dialog_opening = false;
						}
						, NGUIText.Alignment.Left, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);
				}
			}

			GUILayout.EndVertical();
		}
		GUILayout.EndHorizontal();

		return ret;
	}
}
