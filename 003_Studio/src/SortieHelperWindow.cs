/*
 * A dialog that lists helper friends for a sortie and reports the chosen index to its caller. Open
 * creates the window from its prefab and builds one SortieHelperCell per friend. It also stores
 * the callback and sets the static Instance. Picking a cell records its index and closes the
 * window, and Close passes m_selected to the callback; that value is -1 if the window closed
 * without a pick. Once closed, the window is destroyed, which clears both the callback and
 * Instance.
 */
using UnityEngine;

public class SortieHelperWindow : WindowContentBase
{
	
	
    [SerializeField] 
	protected Transform 	m_list_root;

    /// <summary>
    /// Index in the friends array of the picked cell, or -1 when nothing was picked.
    /// </summary>
    int m_selected;

    public static SortieHelperWindow Instance;

    protected override	void Awake(){
		base.Awake();
	}
	protected override	void OnOpend(){
		base.OnOpend();
	}
	protected override	void OnClosed(){
		base.OnClosed();
		// Closing always ends in destruction, so the window is never reused.
		DestroyWindow();
	}

	public override 	void DestroyWindow(){
		base.DestroyWindow();
		// The callback and static Instance are cleared so neither keeps pointing at a removed
		// window.
		eventWindowResponce = null;
		Instance = null;
	}

	
   public event System.Action<int> eventWindowResponce;
	public static SortieHelperWindow Open( SvFriendProfileData[] friends , int current , bool is_guild_chain , System.Action<int> closed  ) {
        SortieHelperWindow window = Create<SortieHelperWindow>("Assets/Resources/Prefabs/Interfaces/Common/sortie_helper_window.prefab",PANEL_TYPE.UI_DIALOG );
		
		window.SetupInfo( friends , current , is_guild_chain);
		// Plain assignment: a non-null callback replaces any earlier subscribers, and a null
		// callback leaves them in place.
		if( closed != null )
            window.eventWindowResponce = closed;

        // Reset before opening, so a close without a pick reports -1.
        window.m_selected = -1;
        window.Open();
        Instance = window;

        // If the resource-map tutorial is not finished, its reinforcement-selection step begins.
        if ( ! TutorialManager.IsIngameTutorialDone ( TutorialIngameDef.MAP_Resource ) ) {
            SingletonBase<TutorialManager>.Instance.BeginSelectReinforcement ();
        }

		return window;
	}

	
	public override void Close() {
		if(eventWindowResponce!=null){
			eventWindowResponce(m_selected);
		}
		m_window.Close();
	}
	
	public void SetupInfo( SvFriendProfileData[] friends , int current, bool is_guild_chain )
	{
		m_window.TitleText = Localization.Get( "SORTIE_SELECT_CAPTION_HELPER_SELECT" );

        GameObject cell_base = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Common/sortie_helper_button_cell.prefab") as GameObject;

        UIPanel panel = NGUITools.FindInParents<UIPanel>( m_window.gameObject );
        // Touch info frames are drawn one depth above the panel that holds the window.
        IconExtend_TouchInfoFrame.SetPanelDepth(panel.depth+1);

		int count = 0;
		foreach( SvFriendProfileData data in friends )
		{
			GameObject cell_go 			= SceneManager.Instantiate(cell_base) as GameObject;
			SortieHelperCell cell 		= cell_go.GetComponent<SortieHelperCell> ();
            // Cell indices follow the array order, 0, 1, 2 and so on. Friend points are shown only
            // when the sortie is not a guild chain.
            cell.SetData(data, count , false, !is_guild_chain, OnClickFriend);
			
			Transform t 				= cell_go.transform;
			t.parent 					= m_list_root;
			t.localPosition 			= Vector3.zero;
			t.localRotation 			= Quaternion.identity;
			t.localScale 				= Vector3.one;
			count ++;
		}
		
		{
			UIGrid grid				= m_list_root.GetComponent<UIGrid>();
			// Asks UIGrid to lay out the newly added cells.
			grid.repositionNow		= true;
		}
	}


    void OnClickFriend(  GameObject go )
    {
        SortieHelperCell cell = go.GetComponent<SortieHelperCell> ();
        // Recorded before Close, so the callback receives this index.
        m_selected = cell.m_index;

        SeManager.PlaySelect();

        Close();
    }

}
