/*
 * Runs the opening scene. Start asks for the opening asset category; when loading ends,
 * CallbackLoad spawns the player, text and hidden skip button and starts the music. Each frame,
 * Update shows the skip button once the download is done. After the intro tutorial flag is set,
 * Update leaves the scene when playback stops or skip is pressed.
 */
using UnityEngine;

public class OpeningMain : SceneObject
{
	private bool m_force_quit;
	private OpeningPlayer m_player;
	private OpeningText m_text;
	private GameObject m_skip_button;
	private bool m_can_skip;

	/// <summary>
	/// Stays true while the player has not been created, so the scene cannot be left before loading
	/// ends; pressing skip forces false.
	/// </summary>
	public bool IsPlaying {get {
		if (m_force_quit) {return false;}
		if (m_player == null) {return true;}
		return  m_player.IsPlaying;
	}}

	protected override void OnSingletonDestroy()
	{
		GameObject scene = SceneManager.GetSceneObject("download");
		if( scene != null ){
			scene.GetComponent<DownloadMain>().m_start_delegate = null;
		}
		base.OnSingletonDestroy();
	}
	
	// Use this for initialization
	void Start () {
		m_force_quit = false;
		m_can_skip = false;
		WaitDownloadStart();
	}

	void SetSkipButton()
	{
		// m_can_skip makes this run once. It waits until CallbackLoad has created the button and
		// text, and it treats a missing DownloadMain as finished.
		if (!m_can_skip && m_skip_button != null && m_text != null)
		{
			if (SingletonBase<DownloadMain>.Instance == null || SingletonBase<DownloadMain>.Instance.isDone)
			{
				m_skip_button.SetActive(true);
				m_text.m_downloading.SetActive(false);
				m_can_skip = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		SetSkipButton();

		if (!TutorialManager.IsIntroDone) {
			return;
		}

		if (!IsPlaying) {
			SceneManager.BackScene();
		}
	}

	private void WaitDownloadStart()
	{
		AssetBundleManager.LoadStorageOrDownloadCategory("opening", false);
		// On a false return CallbackLoad is run directly, so the opening is still built.
		if (!AssetBundleManager.LoadStorageOrDownloadStart(null, CallbackLoad, false))
		{
			CallbackLoad(true);
		}
	}

	private void CallbackLoad(bool b)
	{
		AssetBundleManager.Complete();
		GameObject data = SceneManager.Instantiate(ResourceLoader.Load("Assets/Download/Prefabs/Models/Opening/_op_data_.prefab")) as GameObject;
		m_player = data.GetComponent<OpeningPlayer>();

		UIManager.BeginGroup("opening");

		//UI表示
		const PANEL_TYPE UI_LAYER = PANEL_TYPE.UI_MAIN;
		
		m_text = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Tutorial/op_text.prefab", UI_LAYER, UIAnchor.Side.Bottom, null).GetComponent<OpeningText>();
		m_skip_button = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Tutorial/op_skip.prefab", UI_LAYER, UIAnchor.Side.TopRight, null);

		UIManager.EndGroup();

		m_skip_button.GetComponentInChildren<UIEventListener>().onClick = delegate(GameObject g) {
			m_force_quit = true;
		};

		m_skip_button.SetActive(false);
		m_text.m_downloading.SetActive(true);

		SetSkipButton();
		BgmManager.StartBGM("DRM_03");
	}

    //バックキーイベントハンドラ
    private void SendMessageBack() {
		// The back key is ignored until skipping is allowed; after that it asks whether to quit
		// the application.
		if (!m_can_skip)
        {
            return;
        }

        //アプリケーション終了確認ダイアログ表示
        ApplicationQuitConfirmDialog.Open();
	}
}
