/*
 * Dialog that shows a quest's recommended deck image and description before the quest starts.
 * CreateAndOpen builds it, and Setup fills the labels and starts loading the image. The start
 * button closes the window and then runs the caller's on_start. Closing destroys the window, and
 * OnDestroy unloads the loaded texture file and runs the bundle unload.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 推薦編成紹介ウィンドウ
/// </summary>
public class RecommendDeckWindow : WindowContentBase
{
	#region member

	private const string AssetPath = "Assets/Download/Textures/RecommendDeck/";
	[SerializeField] private UILabel	m_title;
	[SerializeField] private UITexture	m_texture;
	[SerializeField] private GameObject m_text_root;
	[SerializeField] private UILabel	m_text;
	[SerializeField] private GameObject	m_start_button;
	[SerializeField] private UILabel	m_button_text;
	private string m_tex_path;

	#endregion member


	#region function

	/// <summary>
	/// 開く
	/// </summary>
	/// <param name="quest_data">クエストのデータ</param>
	public static RecommendDeckWindow CreateAndOpen(SvQuestData quest_data, System.Action on_start)
	{
		RecommendDeckWindow window = WindowBase.Create<RecommendDeckWindow>("Assets/Resources/Prefabs/Interfaces/Map/recommend_deck_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		window.Setup(quest_data, on_start);
		window.Open();
		return window;
	}

	/// <summary>
	/// 閉じて破棄
	/// </summary>
	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}

	/// <summary>
	/// 破棄
	/// </summary>
	void OnDestroy()
	{
		// アセットを解放
		if ( !string.IsNullOrEmpty(m_tex_path) ){
			AssetBundleManager.UnloadFile(m_tex_path);
		}
		AssetBundleManager.UnloadExec();
	}

	/// <summary>
	/// 初期設定
	/// </summary>
	/// <param name="quest_data">クエストのデータ</param>
	/// <param name="on_start">冒険開始</param>
	public void Setup(SvQuestData quest_data, System.Action on_start)
	{
		m_title.text		= Localization.Get("RECOMMEND_WINDOW_TITLE");
		m_button_text.text	= Localization.Get("RECOMMEND_WINDOW_START_BUTTON");

		SetTexture(quest_data.suggest_deck_img);
		SetText(quest_data.suggest_description);

		// Close runs before on_start, so the action runs while the window is already closing.
		UIEventListener.Get(m_start_button).onClick = (_go) => {
			Close();
			if ( on_start != null ){
				on_start();
			}
		};
	}

	/// <summary>
	/// 画像の設定
	/// </summary>
	/// <param name="file_name">ファイル名</param>
	private void SetTexture(string file_name)
	{
		StartCoroutine(LoadAndSetTexture(file_name));
	}

	// 画像の読み込みと設定
	private IEnumerator LoadAndSetTexture(string file_name)
	{
		// For example, "deck01" loads Assets/Download/Textures/RecommendDeck/deck01.png.
		string path = AssetPath + file_name + ".png";
		var itr = AssetBundleManager.LoadAsset<Texture2D>(path, true);
		// The loader is stepped once per frame until it finishes, then one more frame passes;
		// Current then holds the texture or null.
		while( itr.MoveNext() ){
			yield return null;
		}
		yield return null;

		if ( itr.Current != null ){
			m_texture.mainTexture = itr.Current as Texture;
		}

		// The path is stored even if loading failed, so OnDestroy still unloads it. If the window
		// is destroyed before loading ends, the path stays empty and only UnloadExec runs.
		m_tex_path = path;
	}

	/// <summary>
	/// 説明文の表示
	/// </summary>
	private void SetText(string text)
	{
		if ( string.IsNullOrEmpty(text) ){
			// 空なら非表示に
			m_text_root.SetActive(false);
			return ;
		}
		// 表示してテキストを設置
		m_text_root.SetActive(true);
		m_text.text = text;
	}

	#endregion function
}
