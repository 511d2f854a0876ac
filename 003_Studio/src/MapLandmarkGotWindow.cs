/*
 * Shows a dialog with a landmark's name and preview image. Open creates the window from its
 * prefab, sets the title and contents, stores the caller's callback and opens it. Close, the OK
 * button included, reports Deny to that callback before closing. OnClosed destroys the window and
 * drops the callback.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class MapLandmarkGotWindow : WindowContentBase
{

	[SerializeField]
	protected UILabel m_name;

	[SerializeField]
	protected UIEventListener m_ok_button;

	[SerializeField]
	protected AsyncTexture m_texture;

	private Action<WindowResponse.Reply> m_window_response;

	/// <summary>
	/// Both accessors are synchronized on the instance, so listeners can be added and removed from
	/// more than one thread.
	/// </summary>
	public event Action<WindowResponse.Reply> eventWindowResponce
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			m_window_response += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			m_window_response -= value;
		}
	}

	protected override void Awake()
	{
		// The OK handler is set before base Awake runs.
		m_ok_button.onClick = OnClickOK;

		base.Awake();
	}

	protected override void OnOpend()
	{
		base.OnOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();

		DestroyWindow();
	}

	public override void DestroyWindow()
	{
		base.DestroyWindow();
		m_window_response = null;
	}

	public static MapLandmarkGotWindow Open( int landmark_id , Action<WindowResponse.Reply> closed )
	{
		// The dialog is built from the landmark's level-1 data; SetupInfo uses that data's preview
		// texture name to build the image path.
		var window = Create<MapLandmarkGotWindow>("Assets/Resources/Prefabs/Interfaces/Map/questclear_landmark_window.prefab" , PANEL_TYPE.UI_DIALOG);
		
		window.m_window.TitleText = Localization.Get( "QUEST_GOT_LANDMARK_DETAIL_TITLE" );
		window.SetupInfo( landmark_id );

		if ( closed != null )
		{
			// The callback replaces any listeners added before this point rather than joining
			// them.
			window.m_window_response = closed;
		}
		window.Open();

		return window;
	}

	public override void Close()
	{
		if ( m_window_response != null )
		{
			// Every close reports Deny, including one made with the OK button.
			m_window_response( WindowResponse.Reply.Deny );
		}
		m_window.Close();
	}

	public void SetupInfo( int landmark_id )
	{
		m_name.text = ItemUtil.GetItemName( (int)SmithUtil.SmithItemCategory.ITEM_MOUNT , landmark_id );
		ClLandmarkLevelData clm_data = DataTableManager.GetLevelData<ClLandmarkLevelData>( landmark_id , 1);
		m_texture.SetTexture( "Assets/Download/Textures/Sim/" + clm_data.preview_texture + ".png" );
	}

	private void OnClickOK (GameObject go)
	{
		SeManager.PlaySelect();
		Close();
	}
}
