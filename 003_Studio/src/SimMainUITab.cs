/*
 * Controls the slide-out side tab of the simulation screen. LoadTab wires the button handlers and
 * labels, and the tab then opens or closes by a click, by a horizontal drag of more than 10 units,
 * or when one of its window buttons is pressed. Opening pushes this object on StaticManager and
 * takes UICamera.fallThrough; closing pops it and hands fallThrough back to the simulation camera.
 * m_is_open records the state, and PlayTween is the separate delayed slide that SimMainUI uses
 * when the whole bar moves.
 */
using UnityEngine;

public class SimMainUITab : MonoBehaviour
{
	// --------------------------------------------------------------------------------
	// data member:
	// -----------------------------------------------------------------
	// タブ
	[SerializeField]
	private UIEventListener m_tab_button;

	[SerializeField]
	private GameObject m_tab_obj;

	// ●ボタンとラベル
	// フレンド:
	[SerializeField]
	private UIEventListener m_friend_button;

	[SerializeField]
	private UILabel m_friend_label;

	// オプション:
	[SerializeField]
	private UIEventListener m_option_button;

	[SerializeField]
	private UILabel m_option_label;

	// メール:
	[SerializeField]
	private UIEventListener m_mail_button;

	[SerializeField]
	private UILabel m_mail_label;

	// アイテムボックス:
	[SerializeField]
	private UIEventListener m_item_box_button;

	[SerializeField]
	private UILabel m_item_box_label;

	[SerializeField]
	private UIEventListener m_picture_book_button;

	[SerializeField]
	private UILabel m_picture_bool_label;

	// ヘルプ:
	[SerializeField]
	private UIEventListener m_help_button;

	[SerializeField]
	private UILabel m_help_label;

	// ランキング
	[SerializeField]
	private UIEventListener m_ranking_button;

	// ドラマコレクション
	[SerializeField]
	private UIEventListener m_drama_collection_button;

	// ●アニメーション
	[SerializeField]
	private AnimationClip m_open_anim;

	[SerializeField]
	private AnimationClip m_close_anim;

	// ●TweenPos
	[SerializeField]
	private TweenPosition m_tween;

	// ●ステート
	public bool m_is_open = false;

	// --------------------------------------------------------------------------------
	// property:
	// -----------------------------------------------------------------
	public GameObject TabButton { get { return m_tab_button.gameObject; } }

	// ================================================================================
	// public method:
	// -----------------------------------------------------------------
	public void LoadTab()
	{
		LoadFriendButton();
		LoadOptionButton();
		LoadMailButton();
		LoadItemBoxButton();
		LoadPictureBookButton();
		LoadHelpButton();

		m_ranking_button.onClick = OnClickRanking;
		m_drama_collection_button.onClick = OnClickDramaCollection;

		m_tab_button.onClick = OnClickTabButton;
		m_tab_button.onDrag = OnDragTabButton;
	}

	// フレンド
	private void LoadFriendButton()
	{
		m_friend_button.onClick = OnClickFriendButton;

		m_friend_label.text = Localization.Get( "SIM_UI_FRIEND" );
	}

	// オプション
	private void LoadOptionButton()
	{
		m_option_button.onClick = OnClickOptionButton;

		m_option_label.text = Localization.Get( "SIM_UI_OPTION" );
	}

	// メール
	private void LoadMailButton()
	{
		m_mail_button.onClick = OnClickMailButton;

		m_mail_label.text = Localization.Get( "SIM_UI_MAIL_BOX" );
	}

	// アイテム
	private void LoadItemBoxButton()
	{
		m_item_box_button.onClick = OnClickItemBoxButton;

		m_item_box_label.text = Localization.Get( "SIM_UI_ITEM_BOX" );
	}

	// PictureBook
	private void LoadPictureBookButton()
	{
		m_picture_book_button.onClick = OnClickPicturebookButton;

		m_picture_bool_label.text = Localization.Get( "SIM_UI_PICTURE_BOOK" );
	}

	// ヘルプ
	private void LoadHelpButton()
	{
		m_help_button.onClick = OnClickHelpButton;
		m_help_label.text = Localization.Get( "SIM_UI_HELP" );
	}

	// --------------------------------------------------------------------------------
	// action:
	// -----------------------------------------------------------------
	// 開く(パブリック)
	public void PlayAnim(bool open)
	{
		// 前と違う場合に:
		if( m_is_open != open )
		{
			// A request that matches the current state does nothing, so repeated drag events in
			// one direction do not push or pop StaticManager twice.
			if( open )
			{
				OpenTab();
			}
			else
			{
				CloseTab();
			}
		}
	}

	// 開く
	private void OpenTab()
	{
		// If the tab animation is still playing, the open clip is not started and m_is_open stays
		// unchanged, though the push and the touch capture still happen.
		StaticManager.Push( gameObject );

		// アニメを開始:
		if( ! m_tab_obj.GetComponent<Animation>().isPlaying )
		{
			m_tab_obj.GetComponent<Animation>().Play( m_open_anim.name );
			m_is_open = true;
		}

		// タッチを奪う:
		UICamera.fallThrough = gameObject;
	}

	// 閉じる
	private void CloseTab()
	{
		// The window buttons call this directly, without PlayAnim's state check, and it always
		// hands fallThrough back to the camera.
		StaticManager.Pop( gameObject );

		// アニメを開始:
		if( ! m_tab_obj.GetComponent<Animation>().isPlaying )
		{
			m_tab_obj.GetComponent<Animation>().Play( m_close_anim.name );
			m_is_open = false;
		}

		//おかしかったのでこれでいきます。
		UICamera.fallThrough = SimMain.GetSimMain().GetCamera.gameObject;
	}

	//----------------------------------------
	// 指定の時間だけ遅れて動く
	//----------------------------------------
	public void PlayTween( bool forward, float delay )
	{
		// 前と違うなら先に閉じてからくる:
		if( m_is_open )
		{
			// An open tab is marked closed here without playing the close clip, and fallThrough
			// goes back to the camera only if this object still holds it.
			if( UICamera.fallThrough == gameObject )
			{
				// タッチを返しておく:
				UICamera.fallThrough = SimMain.GetSimMain().GetCamera.gameObject;
			}
			m_is_open = false;
		}

		// Delay and direction come from SimMainUI.PlayAllTween, so the tab slides together with
		// the rest of the bar.
		m_tween.delay = delay;
		m_tween.Play( forward );
	}


	// --------------------------------------------------------------------------------
	// action:
	// -----------------------------------------------------------------
	//------------------------
	// ボタン: タブ
	//------------------------
	void OnClickTabButton( GameObject go )
	{
		PlayAnim( ! m_is_open );
	}

	/// <summary>
	/// Each drag event's delta is compared with 10 units: more than 10 to the right opens, more
	/// than 10 to the left closes, and smaller moves are ignored. Example: a delta.x of 12 opens
	/// the tab, while 6 does nothing.
	/// </summary>
	void OnDragTabButton( GameObject go, Vector2 delta )
	{
		//右に出す
		if( delta.x > 10.0f )
		{
			PlayAnim( true );
		}
		//左に戻す
		else if( delta.x < -10.0f )
		{
			PlayAnim( false );
		}
	}

	// -----------------------------------------------------------------
	//------------------------
	// ボタン: フレンド
	//------------------------
	void OnClickFriendButton( GameObject go )
	{
		// The tab closes before each window opens, so it releases fallThrough first.
		CloseTab();

		FriendWindow.CreateAndOpen();
	}

	//---
	//------------------------
	// ボタン: オプション
	//------------------------
	void OnClickOptionButton( GameObject go )
	{
		CloseTab();

		OptionWindow.CreateAndOpen();
	}

	//---
	//------------------------
	// ボタン: メール
	//------------------------
	void OnClickMailButton( GameObject go )
	{
		CloseTab();

		PresentBoxWindow.CreateAndOpen();
	}

	//---
	//------------------------
	// ボタン: アイテムボックス
	//------------------------
	void OnClickItemBoxButton( GameObject go )
	{
		CloseTab();

		ItemBoxWindow.CreateAndOpen();
	}

	/// <summary>
	/// The dialog is created between BeginGroup and EndGroup so that the web view's close event can
	/// clear the whole "picture_book" group. Unlike the friend, option, mail and item box buttons,
	/// this one leaves the tab open.
	/// </summary>
	void OnClickPicturebookButton( GameObject go )
	{
		// 戻りボタンのグループ:
		UIManager.BeginGroup("picture_book");

		GameObject picture_book = UIManager.Create
			(
				"Assets/Resources/Prefabs/Interfaces/Common/picture_book.prefab",
				PANEL_TYPE.UI_DIALOG,
				UIAnchor.Side.Center
			);
		// 戻りボタンのグループを終了:
		UIManager.EndGroup();

		// 閉じるデリゲートを登録する:
		PictureBookWebView web_view = picture_book.GetComponent<PictureBookWebView>();
		web_view.eventClose = () =>
		{
			// CreateしたUIをクリアする:
			UIManager.ClearGroup("picture_book");
		};
	}

	//---
	//------------------------
	// ボタン: ヘルプ
	//------------------------
	void OnClickHelpButton( GameObject go )
	{
		// 戻りボタンのグループ:
		UIManager.BeginGroup("help");

		// Uses the same grouping as the picture book, under the "help" group, and it also leaves
		// the tab open.
		GameObject help = UIManager.Create
			(
				"Assets/Resources/Prefabs/Interfaces/Common/help.prefab",
				PANEL_TYPE.UI_DIALOG,
				UIAnchor.Side.Center
			);
		// 戻りボタンのグループを終了:
		UIManager.EndGroup();

		// 閉じるデリゲートを登録する:
		HelpWebView web_view = help.GetComponent<HelpWebView>();
		web_view.eventClose = () =>
		{
			// CreateしたUIをクリアする:
			UIManager.ClearGroup("help");
		};
	}

	//---
	//------------------------
	// ボタン: ランキング
	//------------------------
	void OnClickRanking( GameObject go )
	{
		// Ranking and drama collection open their windows without closing the tab.
		RankingWindow.OpenPlayerRanking( RankingCountTypeDef.NONE, 0 );
	}

	void OnClickDramaCollection( GameObject go )
	{
		DramaCollectionWindow.Create();
     }
	
	//------------------------
	// ボタンが押されたか
	//------------------------
	void OnClick()
	{
		// UICamera delivers clicks that hit nothing else to the fallThrough object, which is this
		// one while the tab is open, so a tap outside the tab closes it.
		CloseTab();
	}


	private void SendMessageBack()
	{
		CloseTab();
	}
}
