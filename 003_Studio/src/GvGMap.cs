/*
 * Builds and swaps the GvG map view. StartLoadAssetBundles gathers every bundle a guild's map
 * needs and loads it while is_loading is true. InstantiateContents then releases the previous
 * map's bundles and objects, instantiates the map prefab and creates a symbol and ship icons for
 * each point marker that has matching location data. Symbol clicks are broadcast to the registered
 * observers, and logs passed to SetUpdates are replayed over the built locations by ApplyUpdates.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityWeb;
using LinqWrapper;

public class GvGMap : SingletonBase<GvGMap> {
	private const string MAP_ASSET_PATH = ("Assets/Download/Prefabs/Models/GvG/");

	public bool is_loading = false;

	public GvGMapCamera map_camera;

	//ユーザがタップすることで移動を発動させる"後で"Symbol
	List<GvGSymbol> symbols					= new List<GvGSymbol>();

	//ゲーム内オブジェクト
	GameObject go_map;
	/// <summary>
	/// loaded_assets are the bundles backing the map on screen; new_assets are being loaded for the
	/// next map, and UnloadAssetBundles promotes them.
	/// </summary>
	List<string> loaded_assets				= new List<string>();
	List<string> new_assets					= new List<string>();
	

	//イベント投げる用
	List<IGvGMapObserver> observers;

	/// <summary>
	/// Set by the last StartLoadAssetBundles call and passed to every ship icon built afterwards.
	/// </summary>
	bool is_my_guild_side					= true;

	List<GvGLocationWork> location_work_list= new List<GvGLocationWork>();

	GvgMapUpdatePlayer update_player;
	UnityEngine.Object ship_icon_prefab;

	public bool	IsUpdatePlaying {
		get { return this.update_player.IsPlaying; }
	}

	protected override void OnSingletonAwake(){
		base.OnSingletonAwake();

		this.update_player			  = this.gameObject.AddComponent<GvgMapUpdatePlayer>();
		this.observers				  = new List<IGvGMapObserver>();
		this.ship_icon_prefab		  = (UnityEngine.Object)ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/GvG/gvg_ship_icon.prefab");
	}

	void Start () {
		NGUITools.SetLayer( this.gameObject, 18 );
	}

	protected override void OnSingletonDestroy(){
		base.OnSingletonDestroy();
		UnloadAssetBundles();
	}

	public void AddObserver( IGvGMapObserver observer ){
		// Registering the same observer twice has no effect, so each click notifies it once.
		if( !this.observers.Contains( observer ) ){
			this.observers.Add( observer );
		}
	}

	public void StartLoadAssetBundles( GvGGuildDataWork work, GvgAttackLogWork[] map_logs ){
		// A request made while a load is running is dropped, not queued.
		if( is_loading ){
			return;
		}
		is_my_guild_side = work.IsPlayersGuild;
		this.StartCoroutine( LoadAssetBundles( work.map_name, work.locations, work.defenders, map_logs ) );
	}
	
	void UnloadAssetBundles() {
		// On the first call nothing is loaded yet, so no map, symbols or camera widgets are
		// destroyed and only the swap below happens.
		if( this.loaded_assets.Count > 0 ){
			AssetBundleManager.UnloadFile( this.loaded_assets.ToArray() );
			AssetBundleManager.UnloadExec();
			this.loaded_assets.Clear();
			
			Destroy( this.go_map );
			foreach( var symbol in this.symbols ){
				Destroy( symbol.gameObject );
			}
			this.symbols.Clear();
			this.map_camera.ClearWidgets();

			this.go_map = null;
		}

		// The bundles just loaded become the ones unloaded next time, so this must run after
		// LoadAssetBundles has finished.
		loaded_assets = new_assets;
		new_assets = null;
	}
	
	IEnumerator LoadAssetBundles( string map_name, SvGvGLocation[] locations, SvGvGDefender[] defenders, GvgAttackLogWork[] map_logs ) {
		
		is_loading				   = true;
		
		this.new_assets = new List<string>();
		// The paths cover the map prefab, the shared sink and broken-landmark textures, one ship
		// texture per defender, one texture per location and one small portrait per attack log's
		// hero.
		this.new_assets.Add( MAP_ASSET_PATH + map_name );
		this.new_assets.Add( "Assets/Download/Textures/GvG/Map/" + "map_gvg_shipsink_01.png" );
		
		if( defenders != null ){
			foreach( var defender in defenders ){
				this.new_assets.Add( "Assets/Download/Textures/GvG/Map/" + defender.ship_tex + ".png" );
			}
		}
		if (locations != null) {
			foreach( var location in locations){
				this.new_assets.Add( "Assets/Download/Textures/GvG/Map/" + location.texture  + ".png" );
			}
		}
		this.new_assets.Add("Assets/Download/Textures/GvG/Map/" + "_map_gvg_landmark_broken_.png");

		if( map_logs != null ){
			foreach( var log in map_logs ){
				this.new_assets.Add( HeroUtil.GetTexturePath( log.attacker_hero_id, CharacterData.CHARA_TEX_SIZE.S_SIZE ));
			}
		}

		// If LoadFile returns false, nothing is awaited and loading ends at once.
		if(AssetBundleManager.LoadFile( new_assets.ToArray(), false )) {
			while( !AssetBundleManager.IsDone) {
				yield return null;
			}
		}
		
		is_loading				   = false;
	}

	public void UpdateLocation( int location_id, SvGvGDefender[] defenders ){
		var location_work
			= location_work_list.Where( i => location_id == i.LocationId ).FirstOrDefault();

		location_work.ClearShip();

		//共通項目の設定
		location_work.LocationData.ship_max = defenders.Length;
		location_work.Symbol.SetShipNum( location_work.ShipLeftNum );//症状で壊れているかどうかの表示
		location_work.Symbol.SetLocationTexture( location_work.LocationData.is_crush == 1 );//シンボル下の表示
		
		// The side comes from comparing the location's guild with the player's own guild, not from
		// which map is shown.
		bool is_my_side					= location_work.LocationData.guild_id == Guild.GuildData.guild_id;
		
		CreateDefenders( location_work, defenders, is_my_side );

	}

	public void InstantiateContents( GvGGuildDataWork guild_data ){
		UnloadAssetBundles();

		this.location_work_list.Clear();

		UnityEngine.Object map					= ResourceLoader.Load( MAP_ASSET_PATH + guild_data.map_name );
		this.go_map								= (GameObject)GameObject.Instantiate( map );

		go_map.transform.parent					= this.transform;
		go_map.transform.localPosition			= Vector3.zero;
		go_map.transform.localScale				= Vector3.one;


		UnityEngine.Object symbol_object		= ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/GvG/gvg_symbol.prefab");
		//全ての親を見て回り
		UIWidget	rect						= null;
		foreach( Transform child in this.go_map.transform ){
			
			//名前で判定
			if( child.name.StartsWith( "point" ) ){
				
				//場所から対象配置情報をリストから抜き出し数字部分でまとめる
				int location_id						= 0;
				// Marker names are split on '_' and the second part must be an integer: 'point_10'
				// gives 10, and a marker whose second part is not a number is skipped.
				if( !int.TryParse( child.name.Split('_')[1], out location_id ) ){
					continue;
				}
				
				//データ
				if( guild_data.locations != null ){
					foreach( var data in guild_data.locations ){
						//ロケーションに対応する配置情報を引っ張る
						if( data.location_id == location_id ){
							
							SvGvGDefender[] defenders	= null;
							if( guild_data.defenders != null ){
								// Only the defenders placed at this location are passed on; with
								// no defender array, the location gets none.
								defenders				= guild_data.defenders.Where( i => i.location_id == location_id ).ToArray();
							}else{
								defenders				= new SvGvGDefender[0];
							}
							
							//生成
							GvGLocationWork	location_work	= CreateLocation( symbol_object, child, data, defenders );
							location_work_list.Add( location_work );

							CreateDefenders( location_work, defenders, guild_data.IsPlayersGuild );
						}
					}
				}
			}else if(child.name == "camera_init_position") {
				// The marker's x, y and z scale carry the camera's maximum, minimum and initial
				// orthographic size.
				map_camera.transform.position 				= child.transform.position;
				map_camera.SetSize( child.localScale.x, child.localScale.y, child.localScale.z );
				
			}else if( child.name == "rect" ){
				rect										= child.GetComponent<UIWidget>();
				map_camera.AddWidgets( rect );
				map_camera.SetManualHeight( rect );
			}
		}
		
		//カメラの境界計算
		map_camera.CalculateWidgets();
		
	}

	public void SetUpdates( GvgAttackLogWork[] updates ){
		this.update_player.SetUpdateDatas( updates );
	}

	public void ApplyUpdates(){
		// Requires InstantiateContents to have filled location_work_list, because the replay works
		// on those locations.
		this.update_player.Initialize( this.location_work_list );
		this.update_player.StartPlay();
	}

	void CreateDefenders( GvGLocationWork location_work, SvGvGDefender[] defenders, bool is_players_side ){
		int		shipNum				= 0;
		// Icons are placed in ascending order, and those at or beyond the number of ships left are
		// marked defeated. For example, ship_max 3 and ship_defeat 1 leave 2, so the third icon is
		// defeated.
		int		left_ship_num		= location_work.LocationData.ship_max - location_work.LocationData.ship_defeat;
		defenders					= defenders.OrderBy( i => i.order ).ToArray();
		
		foreach( var defender in defenders ){
			GvGShipIcon	ship_icon	= CreateShipIcon( defender, location_work.GetNextShipNode(), is_players_side );
			location_work.AddShipIcon( ship_icon );
			
			if( left_ship_num <= shipNum ){
				ship_icon.SetDefeated();
			}
			
			shipNum++;
		}
	}

	GvGShipIcon CreateShipIcon( SvGvGDefender piece, Transform parent, bool is_players_side ){
		GameObject go				= (GameObject)SceneManager.Instantiate( ship_icon_prefab );
		GvGShipIcon ship_icon		= go.GetComponent<GvGShipIcon>();

		// The icon gets both the side of the map being shown and the side this particular location
		// belongs to.
		ship_icon.BuildShipIcon( piece, is_my_guild_side, is_players_side );
		ship_icon.transform.parent		= parent;
		ship_icon.transform.localScale = Vector3.one;
		ship_icon.transform.localRotation = Quaternion.Euler( 90.0f, 0, 0);
		ship_icon.transform.localPosition	= Vector3.zero;

		return ship_icon;
	}

	GvGLocationWork CreateLocation( UnityEngine.Object prefab, Transform parent, SvGvGLocation location_data, SvGvGDefender[] defenders ){
		
		GameObject go				= (GameObject)GameObject.Instantiate( prefab, Vector3.zero, Quaternion.identity );
		// The symbol is parented to the map object, not the marker, and only copies the marker's
		// world position; the marker itself becomes the first ship node.
		go.transform.parent			= this.transform;
		go.transform.localScale		= Vector3.one;
		go.transform.position 		= parent.position;
		go.transform.localRotation	= Quaternion.Euler( 90.0f, 0, 0);
		go.name						= ( "symbol_" + parent.name );
		
		var symbol					= go.GetComponent<GvGSymbol>();
		
		symbol.GetClickEventHandler().onClick 
									= OnClicked_Symbol;
		symbol.Set( location_data );
		this.symbols.Add( symbol );
		
		var location_work			= new GvGLocationWork( parent, location_data, symbol );
		
		location_work.AddShipNode( parent );

		return location_work;
	}
	
	void OnClicked_Symbol( GameObject go ){
		var listner = go.GetComponent<UIEventListener>();
		// Relies on the click listener's parameter holding the GvGSymbol; otherwise the cast
		// throws.
		var symbol	= (GvGSymbol)listner.parameter;
		
		if( observers != null ){
			foreach( var i in observers ){
				i.NotifyClick_Location( symbol );
			}
		}
	}

	//インスタンス
	public static GvGMap Create(){
		var       prefab = (UnityEngine.Object)ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/GvG/gvg_map.prefab");
		
		GameObject go	= (GameObject)SceneManager.Instantiate( prefab );
		// Layer 0 here is replaced by layer 18 for the whole hierarchy when Start runs.
		go.layer        = 0;
		GvGMap    i		= go.GetComponent<GvGMap>();

		return i;
	}
}
