/*
 * Fetches the player's defense ships from the server and builds two lists from them: the ships
 * that can be chosen and the ships already placed. It then opens the sortie selection window over
 * those lists. Start sends the request, and the response callback starts a coroutine that first
 * waits for any open selection window to go away. When the window closes, OnClose reloads user
 * data from the server and destroys this helper object. If the reply was OK, it also runs the
 * delegate set by SetDelegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DefenceSelect : MonoBehaviour {

	/// <summary>
	/// Ships offered in the window: every cached ship with a nonzero level, except ships of the
	/// gold or food resource types.
	/// </summary>
	List<SvShipAllData> m_ship_pool = new List<SvShipAllData>();
	/// <summary>
	/// Subset of the pool whose sortie_index is not -1; it becomes the window's initial selection.
	/// </summary>
	List<SvShipAllData> m_selected = new List<SvShipAllData>();

	System.Action m_delegate;
	int m_max;
	ConnectBase m_connector=new ConnectBase();
	public static SortieSelectWindow m_window;

	// Use this for initialization
	void Start () {
		CreateSortieList();
	}

	void OnDestroy(){
		// 通信中の時は、通信をアボートさせます
		if(m_connector!=null && m_connector.IsConnecting == true ){
			m_connector.Abort();
		}
	}

	void CreateSortieList(){
		m_connector.Request(
		GameGetDefenseUserShipRequest.Create()
		, ( bool success,ServerWebResponse res )=>{
			
			
			// Unity's overloaded null check: the response can arrive after this component is
			// destroyed, and in that case nothing else runs.
			if (this == null) return; 
			
			if (success) {
				GameGetDefenseUserShipResponse d = res as GameGetDefenseUserShipResponse;
					// The cached ships and soldiers are replaced before the pool is built from
					// UserDataManager.Ships.
					UserDataManager.SetUserShips(d.ships,true);
					UserDataManager.SetUserSoldiers(d.soldiers,true);

					int Count=0;
					foreach(SvShipAllData work in UserDataManager.Ships.Values){	
						if(work.level==0)continue;
						ClShipData data = DataTableManager.GetData<ClShipData>(work.ship_id);
						if(data.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD ||data.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD )continue;
						m_ship_pool.Add(work);
						
						if(work.sortie_index!=-1){
							m_selected.Add(work);
							Count++;
						}
					}
					StartCoroutine( OpenWindow(  ) );
			}
		},
		false, true );
	
	
	}
	
	/// <summary>
	/// An existing selection window is closed first, and the loop yields one frame at a time until
	/// its Instance is cleared. This way Open never runs while the old window still exists.
	/// </summary>
	IEnumerator OpenWindow() {
		
		if ( SortieSelectWindow.Instance ) {
			SortieSelectWindow.CloseWindow();
			while ( SortieSelectWindow.Instance != null )
				yield return null;
		}
		
		SortieSelect.m_window = SortieSelectWindow.Open( m_ship_pool, m_selected, m_max, OnClose, true );
	}


	void OnClose( WindowResponse.Reply rep ){

		
		

		// User data is reloaded whatever the reply was. If the request fails, nothing below runs
		// and this GameObject is not destroyed.
		m_connector.Request
		(GameGetUserDataRequest.Create(),(bool success,ServerWebResponse res)=>{
			if(this==null)return;
			if(success){
				GameGetUserDataResponse d  = res as GameGetUserDataResponse;
				UserDataManager.SetUserData(d.user_data,true);
				UserDataManager.SetUserGuildData(d.user_guild_data);
				GameFunction.SetGameFunctionData(d.functions);
				TimeManager.ServerTime = d.server_time;			
				// Destroy takes effect at the end of the frame, so the rest of this callback still
				// runs.
				Destroy(this.gameObject);

				// Only an OK reply runs the delegate and clears the static window reference.
				if(rep == WindowResponse.Reply.OK){
					if(m_delegate !=null)
						m_delegate();
					m_window=null;
				}
				
				// When the simulation scene is active, its heroes are reloaded to pick up the new
				// data.
				if(SimMain.GetSimMain() !=null ){
					SimMain.GetSimMain().GetCharaManager.AllReloadHero();
				}
			}
		},
		true,true);
	
	}
	

	

	
	public void SetDelegate(System.Action d){
		m_delegate=d;
	}
	public void SetMax(int m){
		m_max=m;
	}
	
}
