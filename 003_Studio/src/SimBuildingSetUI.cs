using UnityEngine;

/// <summary>
/// The buttons of the selected home port building: the action button (upgrade, or while the
/// building is being built: finish at once and cancel) and the info buttons that show its level
/// and the time its build has left.
/// </summary>
public class SimBuildingSetUI : MonoBehaviour
{
	public GameObject ActionButton;
	public GameObject InfoButton1;
	public GameObject InfoButton2;
	public GameObject m_immediate_button;
	public GameObject m_cancel_button;
	public UILabel m_info_label;

	SimBuilding m_building = null;
	int m_landmark_id = 0;
	long m_landmark_user_id = 0;
	ConnectBase m_connector = new ConnectBase();

	void Awake()
	{
		ActionButton = Button( ActionButton, "action_button", OnClickAction );
		InfoButton1 = Button( InfoButton1, "info_button1", OnClickInfo );
		InfoButton2 = Button( InfoButton2, "info_button2", OnClickInfo );
		m_immediate_button = Button( m_immediate_button, "immediate_button", OnClickImmediate );
		m_cancel_button = Button( m_cancel_button, "cancel_button", OnClickCancel );
		if ( m_info_label == null )
		{
			GameObject label = new GameObject( "info_label" );
			label.transform.parent = transform;
			m_info_label = label.AddComponent<UILabel>();
			// Hidden until an info button shows it.
			label.SetActive( false );
		}
		SetActiveButtonObj( null, 0, 0 );
	}

	GameObject Button( GameObject button, string name, UIEventListener.VoidDelegate on_click )
	{
		if ( button == null )
		{
			button = new GameObject( name );
			button.transform.parent = transform;
			// The button's art (the market's phase sizes its ring from it).
			button.AddComponent<UISprite>();
		}
		UIEventListener.Get( button ).onClick = on_click;
		return button;
	}

	/// <summary>
	/// Shows the buttons for that building, or hides them (building null). True when a building
	/// is now selected.
	/// </summary>
	public bool SetActiveButtonObj( SimBuilding building, int landmark_id, long landmark_user_id )
	{
		// Another building tapped: the one selected before lets go (its next tap selects it again).
		if ( building != null && m_building != null && m_building != building )
		{
			SimBuilding before = m_building;
			m_building = null;
			before.Cancel();
		}
		m_building = building;
		m_landmark_id = landmark_id;
		m_landmark_user_id = landmark_user_id;
		bool active = ( building != null );
		InfoButton1.SetActive( active );
		InfoButton2.SetActive( active );
		if ( !active )
		{
			m_info_label.gameObject.SetActive( false );
		}
		ExecButtonObj();
		return active;
	}

	/// <summary>
	/// Each frame: the action button while the building can be upgraded, the finish and cancel
	/// buttons while it is being built.
	/// </summary>
	public void ExecButtonObj()
	{
		bool building = ( m_building != null && m_building.m_build_time > 0 );
		ActionButton.SetActive( m_building != null && !building );
		m_immediate_button.SetActive( building );
		m_cancel_button.SetActive( building );
		if ( m_building != null )
		{
			m_info_label.text = GetInfoText();
		}
	}

	string GetInfoText()
	{
		SvLandmarkAllData landmark;
		if ( !UserDataManager.Landmarks.TryGetValue( m_landmark_user_id, out landmark ) )
		{
			return string.Empty;
		}
		string text = "Lv " + landmark.level;
		if ( m_building.m_build_time > 0 )
		{
			text += " " + SimFunc.GetTimeString( Mathf.CeilToInt( m_building.m_build_time ) );
		}
		return text;
	}

	void OnClickInfo( GameObject go )
	{
		m_info_label.gameObject.SetActive( !m_info_label.gameObject.activeSelf );
	}

	/// <summary>
	/// Upgrades the building: the next level's gold must be held; the server starts the build and
	/// the building runs its timer.
	/// </summary>
	void OnClickAction( GameObject go )
	{
		SimBuilding building = m_building;
		long user_id = m_landmark_user_id;
		SvLandmarkAllData landmark = UserDataManager.Landmarks[user_id];
		SvLandmarkData data = BaseDataManager.GetBaseData().landmarkList[m_landmark_id];
		if ( landmark.level >= data.level.Length )
		{
			SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "SHIP_OBJ_LEVEL_MAX" ) );
			return;
		}
		SvLandmarkLevelData level = data.level[landmark.level];
		if ( UserDataManager.Param.gold < level.gold )
		{
			SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "DIALOG_LESS_GOLD_CONTEXT" ) );
			return;
		}
		// The gold collected here and not yet sent pays too: the server has it first.
		SimMain.GetSimMain().m_sim_com.CollectResources();
		m_connector.Request( GameUpgradeUserLandmarkRequest.Create( user_id ), ( success, response ) =>
		{
			if ( !success )
			{
				return;
			}
			UserDataManager.SetUserData( response.user_data );
			building.StartUpgrade();
			ExecButtonObj();
		} );
	}

	void OnClickImmediate( GameObject go )
	{
		if ( m_building != null )
		{
			m_building.BuildImmediate();
		}
	}

	void OnClickCancel( GameObject go )
	{
		if ( m_building != null )
		{
			m_building.CancelUpgrade();
		}
	}
}
