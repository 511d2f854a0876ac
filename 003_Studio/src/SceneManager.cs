/*
 * Runs scene transitions as a per-frame state machine. ChangeScene or BackScene records the target
 * in static fields, starts a fade or loading effect and picks the first step, and Update runs the
 * current step each frame. The steps go from fade-out, through removing the current scene object
 * and loading the target, to stacking the scene left, waiting for connection, tables, AssetBundles
 * and the scene's own load, and fading in. A non-null m_NextScene marks a transition in progress,
 * and new requests return early while it is set. Scenes are Resources prefabs or Unity levels,
 * parented under this object or an additive holder, and a stack of Scene records supports going
 * back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


public class SceneManager : SingletonBase<SceneManager>
{
	// シーンチェンジの遷移時間
	public const float CHANGE_SCENE_FADE_DEFAULT_TIME		= 0.5f;					// デフォルト

	// シーンリソースが格納されているフォルダ名
	// Resources フォルダに格納されている必要がある
	private const string PATH = "Prefabs/Scenes/";

	// スタックしておけるシーンの数
	private const int SCENE_STACK_NUM = 1024;

	// シーン遷移の所用時間計測用
	private static double	m_ChangeSceneStartTime;
	/// <summary>
	/// Set when a fade-in completes, in seconds rounded to milliseconds, measured from the moment
	/// ChangeScene or BackScene accepted the request.
	/// </summary>
	public static string	m_ChangeSceneTimeText;

	// ブート直後のシーン
	// 製品では draritix_login シーン
	[SerializeField]
	private Scene m_BootScene;

	// Additive なシーンを付加するための小道具
	[SerializeField]
	private GameObject m_AdditiveSceneObject;

	// ■　ステートマシン関連　■

	/* static */
	#region static

	// ステートマシン
	static private Procedure m_Proc = new Procedure();
	/// <summary>
	/// Root object of the current non-additive scene: Remove destroys it, the name lookups compare
	/// against it, and most step notifications are sent to it with SendMessage.
	/// </summary>
	static GameObject m_SceneObject;
	/// <summary>
	/// Pending Unity level load; Update sets it back to null after parenting the loaded objects,
	/// and WaitChangeScene waits for that.
	/// </summary>
	static AsyncOperation m_AsyncOperationScene;
	static AsyncOperation m_AsyncOperationResource;
	/// <summary>
	/// Tells Update whether the pending level load was additive, which decides where the loaded
	/// scene object is parented.
	/// </summary>
	static bool m_Additive = false;
	/// <summary>
	/// Index 0 is the top: StackScene inserts there and PopScene and PeekScene read there, so the
	/// oldest entry sits at the end.
	/// </summary>
	static List<Scene> m_SceneStack = new List<Scene>();		// シーンスタック
	static Scene m_NextScene = null;							// 遷移先シーン
	static Scene m_CurrentScene = null;							// 現在のシーン
	/// <summary>
	/// Scene shown before the transition; WaitChangeScene may push it onto the stack, then replaces
	/// it with the new scene and copies the old value into m_PrevScene first.
	/// </summary>
	static Scene m_LastScene = null;							// スタックに積むシーン
	static Scene m_PrevScene = null;							// 直前のシーン

	// フェードインするかどうか
	static bool m_Fadein = false;

	// リソースの解放をするかどうか
	static bool m_Release = false;

	// シーンの初期化をやるかどうか
	static bool m_Initialize = false;

	// フェードアウトでローディングを使うかどうか
	static bool m_UseLoading = false;

	// フェードインの通知
	static bool m_NotifyFadein = false;

	// コネクトの通知
	static bool m_NotifyConnect = false;

	// テーブルロードの通知
	static bool m_NotifyTblLoad = false;

	// AssetBundleの通知
	static bool m_NotifyAssetBundle = false;

	// 通信表示
	static bool m_ConnectWaitIndicator = false;

	// フェードアウトのタイミング
	static float m_FadeTime = 0.5f;

	// 削除シーン通知デリゲート
	static Action m_RemovedSceneDelegate;

	// シーン追加完了復旧デリゲート
	static Action m_LoadedSceneDelegate;

	// シーンロード終了判定用
	static SceneObject m_SceneObjScript;

	// コネクト
	// メンバ直接アクセス禁止！ 通信タイプ指定用です。
	static ConnectBase m_Connector = new ConnectBase();

	/// <summary>
	/// Only the ChangeSceneParam overload clears this, so transitions started by the other
	/// overloads or by BackScene leave IsDone depending on the other managers alone.
	/// </summary>
	static bool is_done = true;
	#endregion

	static GameObject AdditiveSceneObject
	{
		get
		{
			// Returns null when no SceneManager instance exists.
			if( SceneManager.Instance != null)
			{
				return (SceneManager.Instance.m_AdditiveSceneObject);
			}

			return (null);
		}
	}

	// ■　ステートマシン関連　■

	// ■　プロパティ　■
	/* static */
	#region static

	/// <summary>
	/// 破棄してよいかどうか
	/// </summary>
	/// <value><c>true</c> if this instance is destroyable; otherwise, <c>false</c>.</value>
	public static bool	IsDone
	{
		// True only when the loading screen, the fade, AssetBundle loading and the table wait flag
		// all report done, so callers can poll it until a transition settles.
		get{ return( Loading.IsDone && Fade.IsDone && AssetBundleManager.IsDone
					&& is_done		// DataTableのロード終わったら
		);}
	}

	public static bool	IsConnecting
	{
		get{ return( m_Connector.IsConnecting );}
	}
	
	public static Scene NextScene
	{
		get { return m_NextScene;}
	}

	public static Scene PrevScene
	{
		get { return m_PrevScene;}
	}
	
	public static Scene CurrentScene
	{
		get { return m_CurrentScene; }
	}
	
	/// <summary>
	/// バックシーン可能
	/// </summary>
	/// <value><c>true</c> if this instance is back scene; otherwise, <c>false</c>.</value>
	public static bool IsBackScene
	{
		get{ return m_SceneStack.Count > 0;}
	}

	/// <summary>
	/// スタックシーン
	/// </summary>
	/// <value>The pop scene.</value>
	static Scene PopScene
	{
		get
		{
			if (m_SceneStack.Count <= 0) {
				return null;
			}
			// Takes the top entry at index 0 and removes it; an empty stack yields null.
			Scene scene = m_SceneStack[0];
			m_SceneStack.RemoveAt(0);
			return scene;
		}
	}
	
	static Scene PeekScene
	{
		get
		{
			if (m_SceneStack.Count <= 0) {
				return null;
			}
			return m_SceneStack[0];
		}
	}
	#endregion
	// ■　プロパティ　■

	// ■　Singleton　■
	
	/* Monobehaviour 関連 */
	#region MonoBehavier method
	void Start ()
	{
		// Device info and the server URL are prepared before the boot transition, and an empty
		// stored account replaces the serialized boot scene with the login scene.
		gossoGameLoginMain.SetDeviceInfo ();
		gossoGameLoginMain.GetgossoUrl ();
		
		// ローカルファイル内にアカウント情報あり
		if (!string.IsNullOrEmpty (net.caldeZa.sellaLin.gossoLoginTool.gossoGameAccount)) {
			gossoGameLoginMain.localAccount = true;
		} else {
			// アカウント情報が無ければログインシーンから始める
			m_BootScene = new Scene("gosso_Login", SceneManager.Type.Object, false);
		}

		// Current and last scene are set first because ChangeScene reads m_CurrentScene.name to
		// unload its tables and would throw on null.
		m_LastScene = m_BootScene;
		m_CurrentScene = m_LastScene;
	
		// ブートシーン遷移
		ChangeScene(m_BootScene.name, SceneManager.Type.Object, false, false, false, true, true, true);
	}

	/// <summary>
	/// Each frame first finishes a completed level load by parenting its root object tagged scene,
	/// then runs the current state step; clearing m_AsyncOperationScene is what lets
	/// WaitChangeScene continue.
	/// </summary>
	void Update ()
	{
		// Additiveロード
		if (m_AsyncOperationScene != null && m_AsyncOperationScene.isDone) {
			// An additive load goes under the additive holder; m_Additive stays true until a
			// tagged object is found, but the operation is cleared either way.
			if (m_Additive) {
				
				GameObject go = GameObject.FindGameObjectWithTag ("scene");
				if (go != null) {
					go.transform.parent = m_AdditiveSceneObject.transform;
					m_Additive = false;
				}

			} else {

				// 新規ロードしたシーンが複数あった時は
				//「parent == null」のシーンだけをコンポーネントに加える。
				GameObject[] goArray = GameObject.FindGameObjectsWithTag ("scene");
				// Tagged objects that already have a parent are skipped; with several root
				// objects, m_SceneObject ends as the last one found.
				foreach(GameObject go in goArray){

					if( go.transform.parent != null ){
						continue;
					}

					m_SceneObject = go;

					m_SceneObject.transform.parent = this.transform;
				}
			}
			m_AsyncOperationScene = null;
		}

		// ステートマシン
		m_Proc.Execute();	
	}
	#endregion
	
	/* static 関連 */
	#region static method
	static void Initialize () {
	}

	/// <summary>
	/// シーンオブジェクトの読み込み
	/// </summary>
	/// <returns>The load.</returns>
	/// <param name="scene">Scene.</param>
	public static GameObject Load(string scene)
	{
		// Remove nulls m_SceneObject, so the static Instantiate below leaves the new copy at the
		// root until it is parented to this object.
		Remove();
		m_SceneObject = Instantiate(Resources.Load(PATH + scene)) as GameObject;
		// The exact name is what RemoveScene, IsExistScene and GetSceneObject compare against.
		m_SceneObject.name = scene; // Clone を取る為
		m_SceneObject.transform.parent = SceneManager.Instance.transform;
		return m_SceneObject;
	}

	/// <summary>
	/// Additiveオブジェクトの読み込み
	/// </summary>
	/// <returns>The load.</returns>
	/// <param name="scene">Scene.</param>
	public static GameObject LoadAdditive(string scene)
	{
		// The static Instantiate first parents the copy under the current scene object, then it is
		// moved under the additive holder; m_SceneObject is not changed.
		GameObject go = Instantiate(Resources.Load(PATH + scene)) as GameObject;
		go.name = scene; // Clone を取る為
		go.transform.parent = AdditiveSceneObject.transform;
		return go;
	}

	// Level形式のシーン追加
	public static void		LoadLevel( string level)
	{
		// Each level overload destroys the current scene object and starts an asynchronous load
		// whose completion Update handles.
		Remove();
		m_Additive = false;
		m_AsyncOperationScene = Application.LoadLevelAsync( level);
	}
	public static void		LoadLevelAdditive( string level)
	{
		Remove();
		m_Additive = true;
		m_AsyncOperationScene = Application.LoadLevelAdditiveAsync( level);
	}
	public static void		LoadLevel( int level)
	{
		Remove();
		m_Additive = false;
		m_AsyncOperationScene = Application.LoadLevelAsync( level);
	}
	public static void		LoadLevelAdditive( int level)
	{
		Remove();
		m_Additive = true;
		m_AsyncOperationScene = Application.LoadLevelAdditiveAsync( level);
	}
	
	/// <summary>
	/// オブジェクトの削除
	/// </summary>
	public static void Remove()
	{
		// Destroy takes effect at the end of the frame, but the field is cleared at once so later
		// code treats the scene as gone.
		if (m_SceneObject != null) {
			UnityEngine.Object.Destroy (m_SceneObject);
			m_SceneObject = null;
		}
	}
	
	public static void RemoveScene (string scene)
	{
		// Names are compared case-sensitively with String.Compare; the main scene object and a
		// match under the additive holder can both be destroyed in one call.
		if ((m_SceneObject != null) && (String.Compare(m_SceneObject.name, scene) == 0)) {
			UnityEngine.Object.Destroy (m_SceneObject);
			m_SceneObject = null;
		}

		GameObject TempSceneObj = Utility.FindGameObject( AdditiveSceneObject, scene);
		if( TempSceneObj != null ){
			UnityEngine.Object.Destroy( TempSceneObj );
			TempSceneObj = null;
		}
	}

	public static void  RemoveAllAdditiveScene()
	{
		// Destroy is deferred until the end of the frame, so destroying children while enumerating
		// the transform does not disturb the loop.
		foreach( Transform child in AdditiveSceneObject.transform)
		{
			UnityEngine.Object.Destroy( child.gameObject);
		}
	}

	public static bool IsExistScene( string scene)
	{
		// Checks the main scene object first, then the additive holder, with the same name rule as
		// RemoveScene.
		if( (m_SceneObject != null) && (String.Compare(m_SceneObject.name, scene) == 0) ){
			return( true);
		}

		GameObject TempSceneObj = Utility.FindGameObject( AdditiveSceneObject, scene);
		if( TempSceneObj != null ){
			return( true);
		}

		return( false);
	}
	
	public static GameObject GetSceneObject(string scene)
	{
		if ((m_SceneObject != null) && (String.Compare(m_SceneObject.name, scene) == 0)) {
			return m_SceneObject;
		}

		GameObject TempSceneObj = Utility.FindGameObject( AdditiveSceneObject, scene);
		return TempSceneObj;
	}

	/// <summary>
	/// シーンチェンジ
	/// </summary>
	/// <param name="param">プロパティ群</param>
	public static void ChangeScene(ChangeSceneParam param)
	{
		// While the sim scene is current, the request is handed to SimMain.ChangeSceneFromSim with
		// every field of the parameter object.
		if( m_CurrentScene.name == "sim" ){
			// 表示に使用する値をチェンジシーンで設定しているため
			SimMain.ChangeSceneFromSim( param.scene, param.type, param.user_data, param.stack, param.use_loading, param.fadein, param.fadeout, param.assetbundle, param.args);
		}else{
			ChangeScene(	param.scene, param.type,
							param.user_data, param.stack, param.use_loading,
							param.fadein, param.fadeout, param.assetbundle, param.args
			);
		}
		// Set false only when a transition is under way after the request (a refused one may leave
		// none to end) and back to true only when Wait ends, so IsDone reports false up to then.
		if( m_NextScene != null ){
			is_done = false;
		}
	}
	
	/// <summary>
	/// シーンチェンジ
	/// </summary>
	/// <param name="scene">Scene</param>
	/// <param name="type">Type</param>
	/// <param name="user_data">ユーザーデータを要求するかどうか</param>
	/// <param name="stack">スタックするかどうか</param>
	/// <param name="use_loading">Use loading.</param>
	/// <param name="fadein">フェードインするかどうか</param>
	/// <param name="fadeout">フェードアウトするかどうか</param>
	/// <param name="assetbundle">AssetBundle.</param>
	/// <param name="args">Arguments.</param>
	public static void ChangeScene(	string scene, SceneManager.Type type = SceneManager.Type.Object,
									bool user_data = false, bool stack = true, bool use_loading = false,
									bool fadein = true, bool fadeout = true, bool assetbundle = true,
									params KeyValuePair<string, object>[] args)
	{
		// 遷移する準備ができているかどうか
		if( m_NextScene != null ){
			// A request made while another transition is pending is dropped; m_NextScene becomes
			// null again in WaitChangeScene, before the fade-in finishes.
			return;
		}
		
		m_ChangeSceneStartTime = Time.realtimeSinceStartup;

		if (type == Type.Object || type == Type.AdditiveObject) {
			// Prefab names keep only ASCII letters, digits and underscores, e.g. "home-01" becomes
			// "home01", and a missing prefab under the Resources prefix drops the request before
			// any state changes; Level types skip both steps.
			scene = Regex.Replace(scene, "[^0-9A-Za-z_]", string.Empty);
			if (Resources.Load(PATH + scene) == null) {
				return;
			}
		}
		
		// リソーステーブルのアンロード
		DataTableManager.Unload( m_CurrentScene.name );
		
		// 遷移先シーンを指定する
		m_NextScene = new Scene(scene, type, stack, args);

		// フェードイン＋フェードアウトの時間は一律0.5秒
		m_FadeTime = CHANGE_SCENE_FADE_DEFAULT_TIME;
		m_Fadein = fadein;		
		m_NotifyFadein = fadein;
		
		// A true result means a table load must be waited for; Wait clears the flag once loading
		// stops and notifies the scene.
		m_NotifyTblLoad = DataTableManager.Load( m_NextScene.name );
		
		// With assetbundle false, AssetBundleManager.Load is not called at all because the &&
		// stops evaluation.
		m_NotifyAssetBundle = assetbundle && AssetBundleManager.Load(m_NextScene.name, m_NextScene.args);
		
		// リソースは遷移時に開放
		m_Release = true;
		
		// メモリワーニングリセット
		StaticManager.LowMemoryWarning = false;
		
		// シーンを初期化する
		m_Initialize = false;
		
		// サーバー/クライアント間のユーザーデータの同期をとるかどうか
		if (user_data == true && TutorialManager.IsTutorial == false) {
			// The request runs alongside the fade; Wait does not advance until m_Connector stops
			// connecting, and CallbackUserData stores data only on success.
			m_Connector.Request(GameGetUserDataRequest.Create(), CallbackUserData, true, true, null, null);
		}
		
		// フェードアウトする場合
		if (fadeout == true) {

			// フェードアウトでローディングを使うかどうか
			m_UseLoading = use_loading;
			
			// ローディングを使う場合
			if (use_loading == true) {
				Loading.Start(Color.white, m_FadeTime, 0.0f);
			// フェードを使う場合
			} else {
				Fade.Start(Color.black, m_FadeTime, 0.0f);
			}
			
			// フェードアウト終了までWaitする
			m_Proc.Func = WaitFadeout;
			
		// フェードアウトしない場合
		} else {
			// Without a fade-out the machine starts at RemoveScene, and m_UseLoading keeps its
			// value from the previous transition.
			m_Proc.Func = RemoveScene;
		}
	}

	/// <summary>
	/// ユーザーデータ取得のコールバック
	/// </summary>
	static void CallbackUserData(bool success, ServerWebResponse response)
	{
		// On failure nothing is stored; on success the response is cast and its user, guild,
		// function and server-time data are handed to their managers.
		if (success == true) {
			GameGetUserDataResponse getUserDataResponse = response as GameGetUserDataResponse;
			UserDataManager.SetUserData(getUserDataResponse.user_data, true);
			UserDataManager.SetUserGuildData(getUserDataResponse.user_guild_data);
			GameFunction.SetGameFunctionData(getUserDataResponse.functions);
			TimeManager.ServerTime = getUserDataResponse.server_time;
		}
	}

	/// <summary>
	/// シーンのバック
	/// </summary>
	public static void BackScene()
	{
		// Defaults to fading in with the plain fade rather than the loading screen.
		BackScene(true, false);
	}
	
	/// <summary>
	/// シーンのバック
	/// </summary>
	public static void BackScene(bool fadein, bool use_loading)
	{

		// スタックされていない場合はバックできない
		if (IsBackScene == false) {
			return;
		}
		
		// 遷移中の場合、バックしない
		if (m_NextScene != null) {
			return;
		}

		m_ChangeSceneStartTime = Time.realtimeSinceStartup;
		
		// 同じシーンが積まれてしまった場合はやり直す
		Scene scene = PeekScene;
		// Top entries equal to the current scene in name, type and args are discarded and the
		// method retries, e.g. stack [A, A, B] while showing A goes back to B.
		if (CheckScene(scene, m_CurrentScene) == true) {
			m_SceneStack.RemoveAt(0);
			BackScene(fadein, use_loading);
			return;
		}
		
		// スタックまわり
		m_LastScene.stack = false;
		
		// 戻るシーンを指定する
		m_NextScene = PopScene;
		
		// フェードイン＋フェードアウトの時間は 0.5秒
		m_FadeTime = CHANGE_SCENE_FADE_DEFAULT_TIME;
		m_Fadein = fadein;
		m_Release = true;

		// ローディングを使う場合
		m_UseLoading = use_loading;
		if (m_UseLoading == true) {
			Loading.Start(Color.white, m_FadeTime, 0.0f);
		// フェードを使う場合
		} else {
			Fade.Start(Color.black, m_FadeTime, 0.0f);
		}
		m_NotifyFadein = fadein;
		
		// リソースまわり
		DataTableManager.Unload( m_CurrentScene.name );
		m_NotifyTblLoad = DataTableManager.Load( m_NextScene.name );
		
		// Unlike ChangeScene, going back always asks AssetBundleManager to load for the target
		// scene.
		m_NotifyAssetBundle = AssetBundleManager.Load(m_NextScene.name, m_NextScene.args);
		
		// フェードアウト終了までWaitする
		m_Proc.Func = WaitFadeout;
	}
	
	/// <summary>
	/// 再ダウンロードさせる
	/// </summary>
	public static void ReDownload()
	{
		// シーン破棄をしらせます
		if( m_SceneObject != null){
			// The current scene is told about the reboot before state is cleared;
			// DontRequireReceiver avoids an error when it has no handler.
			m_SceneObject.SendMessage( "OnRebootTransition", SendMessageOptions.DontRequireReceiver);
		}
		// ステートマシンを初期化します
		m_Proc.Func = null;
		
		// Clearing m_NextScene lets the ChangeScene below pass its in-progress guard, and a null
		// m_LastScene makes RemoveScene skip the AssetBundle unload and WaitChangeScene skip
		// stacking.
		m_NextScene = null;
		m_LastScene = null;
		
		// 再生中のＢＧＭがあれば破棄する
		BgmManager.Unload();
		
		// 再生中のＳＥがあれば破棄する
		SeManager.Unload();
		
		// AssetBundle のリクエストがあればアボートする
		AssetBundleManager.Abort();
		
		// ブート時の初期化→リブート
		BootMain.NormalBoot();
		
		// ゲームシステムの初期化
		GameWork.Instance.Clear();
		
		TutorialManager.OnReboot();
		
		// キューのクリア
		SystemFunction.ClearIndicator();
		
		// ログインシーン
		gossoGameLoginMain.OnReboot();
		// ChangeScene resets m_Initialize to false, so the flags are set after it: RemoveScene
		// then destroys all additive scenes and WaitChangeScene clears the stack.
		ChangeScene("gosso_Login", SceneManager.Type.Object, false, true, false);
		
		// シーンの初期化をする
		m_Initialize = true;

		// リソースの解放をする
		m_Release = true;
	}

	/* 削除シーン通知デリゲート */
	#region 削除シーン通知デリゲート
	public static void SetRemovedSceneDelegate( Action dlgt)
	{
		// Delegates combine, so adding the same handler twice calls it twice; RemovedScene invokes
		// the list after the old scene object is destroyed.
		m_RemovedSceneDelegate += dlgt;
	}
	public static void RemoveRemovedSceneDelegate( Action dlgt)
	{
		m_RemovedSceneDelegate -= dlgt;
	}
	#endregion	// delegate

	/* ロード完了時デリゲート */
	#region
	public static void SetLoadedSceneDelegate( Action dlgt)
	{
		// Invoked in WaitChangeScene after the new scene object has been pushed to StaticManager.
		m_LoadedSceneDelegate += dlgt;
	}
	public static void RemoveLoadedSceneDelegate( Action dlgt)
	{
		m_LoadedSceneDelegate -= dlgt;
	}
	#endregion	// delegate

	/// <summary>
	/// スタックをクリアする
	/// </summary>
	public static void ClearStackScene()
	{
		m_SceneStack.Clear();
	}
	
	/// <summary>
	/// 現在のシーンかどうか
	/// </summary>
	/// <returns>The current scene.</returns>
	/// <param name="scene">Scene.</param>
	public static bool IsCurrentScene(string scene)
	{
		// A null current scene yields false; otherwise the names are compared case-sensitively.
		if (m_CurrentScene == null) {
			return false;
		}
		
		if (String.Compare(m_CurrentScene.name, scene) != 0) {
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// 遷移先のシーンかどうか
	/// </summary>
	/// <returns>The next scene.</returns>
	/// <param name="scene">Scene.</param>
	public static bool IsNextScene(string scene)
	{
		if (m_NextScene == null) {
			return false;
		}
		
		if (String.Compare(m_NextScene.name, scene) != 0) {
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// 戻り先のシーンかどうか
	/// </summary>
	/// <returns><c>true</c>, if previous scene was ised, <c>false</c> otherwise.</returns>
	/// <param name="scene">Scene.</param>
	public static bool IsPrevScene(string scene)
	{
		if (m_PrevScene == null) {
			return false;
		}
		
		if (String.Compare(m_PrevScene.name, scene) != 0) {
			return false;
		}
		
		return true;
	}

	#endregion

	#region SingletonBase
	protected override void		OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
		// Aborts an in-flight connection when the singleton is destroyed.
		if( m_Connector != null && m_Connector.IsConnecting ){
			m_Connector.Abort();
		}
	}
	#endregion	// SingletonBase

	// ■　Singleton　■

	// ■　ステートマシン　■
	#region state machine

	/// <summary>
	/// タイプ別のシーン読み込み
	/// </summary>
	static void ChangeSceneType(string name, SceneManager.Type type)
	{
		// Object and AdditiveObject instantiate at once from Resources; Level types start an
		// asynchronous load that Update finishes.
		switch (type) {
		case Type.Object:
			Load(name);
			break;
		case Type.AdditiveObject:
			LoadAdditive(name);
			break;
		case Type.Level:
			LoadLevel(name);
			break;
		case Type.AdditiveLevel:
			LoadLevelAdditive(name);
			break;
		}
	}

	/// <summary>
	/// シーンをスタックに積む
	/// </summary>
	static void StackScene(Scene scene)
	{
		// 同じシーンは続けて積まない
		if (PeekScene != null && CheckScene(PeekScene, scene) == true) {
			// Only the top is compared, so A, B, A can be stacked in turn but A, A cannot.
			return;
		}

		// 上限を超えたら一番古いものを捨てる
		if (m_SceneStack.Count >= SCENE_STACK_NUM) {
			// The last entry is the oldest because new ones go to index 0; dropping it before
			// inserting keeps the stack at no more than 1024 entries.
			m_SceneStack.RemoveAt(m_SceneStack.Count - 1);
		}
		m_SceneStack.Insert(0, scene);
	}

	/// <summary>
	/// 同じシーンかどうか
	/// </summary>
	static bool CheckScene(Scene a, Scene b)
	{
		// Scenes match only if name, type and args all match, with args compared by
		// ObjectUtils.IsEqualDictionary.
		if (String.Compare(a.name, b.name) != 0) {
			return false;
		}
		if (a.type != b.type) {
			return false;
		}
		if (ObjectUtils.IsEqualDictionary<string, object>(a.args, b.args) == false) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// フェードアウト終了待ち
	/// </summary>
	static void WaitFadeout()
	{
		bool done = false;
		// Waits on whichever effect the request started, chosen by m_UseLoading.
		if (m_UseLoading == true) {
			done = Loading.IsDone;
		} else {
			done = Fade.IsDone;
		}

		if (done == true) {
			m_Proc.Func = RemoveScene;
			if (m_SceneObject != null) {
				m_SceneObject.SendMessage("SendCompleteFadeout", SendMessageOptions.DontRequireReceiver);
			}
			TutorialManager.SceneChangeFadeOutDone();
		}
	}

	/// <summary>
	/// 現在のシーンの削除
	/// </summary>
	static void RemoveScene()
	{
		// StaticManager.Pop receives the scene object before Remove clears the field; the bundle
		// unloaded belongs to the scene being left.
		StaticManager.Pop(m_SceneObject);
		Remove();

		if (m_LastScene != null) {
			AssetBundleManager.Unload(m_LastScene.name, m_LastScene.args);
		}

		// m_Initialize is set only by ReDownload, so additive scenes survive ordinary transitions.
		if (m_Initialize == true) {
			RemoveAllAdditiveScene();
		}

		m_Proc.Func = RemovedScene;
	}

	/// <summary>
	/// シーン削除後
	/// </summary>
	static void RemovedScene()
	{
		UIManager.Instance.Clear();

		if (m_RemovedSceneDelegate != null) {
			m_RemovedSceneDelegate();
		}

		// Goes straight to loading when AssetBundles are ready, otherwise waits in
		// WaitAssetBundle.
		if (AssetBundleManager.IsDone == true) {
			m_Proc.Func = ChangeScene;
		} else {
			m_Proc.Func = WaitAssetBundle;
		}
	}

	/// <summary>
	/// 未使用リソースの解放
	/// </summary>
	static void UnloadResource()
	{
		m_AsyncOperationResource = Resources.UnloadUnusedAssets();
		m_Release = false;
		m_Proc.Func = WaitUnloadResource;
	}

	/// <summary>
	/// リソース解放待ち
	/// </summary>
	static void WaitUnloadResource()
	{
		if (m_AsyncOperationResource.isDone == false) {
			return;
		}

		GC.Collect();

		if (AssetBundleManager.IsDone == true) {
			m_Proc.Func = ChangeScene;
		} else {
			m_Proc.Func = WaitAssetBundle;
		}
	}

	/// <summary>
	/// AssetBundle 読み込み待ち
	/// </summary>
	static void WaitAssetBundle()
	{
		if (AssetBundleManager.IsDone == false) {
			return;
		}

		m_Proc.Func = ChangeScene;
	}

	/// <summary>
	/// 遷移先シーンの読み込み
	/// </summary>
	static void ChangeScene()
	{
		// PrevScene and CurrentScene switch before the load begins, so code run during the load
		// already sees the target as current.
		UIManager.ForceUnlockTouch();
		UIManager.Instance.Clear();

		m_PrevScene = m_LastScene;
		m_CurrentScene = m_NextScene;

		ChangeSceneType(m_NextScene.name, m_NextScene.type);

		UIPlayerParameter.SetActivePlayerParameter(m_NextScene.name);
		TutorialManager.SceneChanged(m_NextScene.name);

		m_Proc.FuncExec = WaitChangeScene;
	}

	/// <summary>
	/// シーン読み込み完了待ち
	/// </summary>
	static void WaitChangeScene()
	{
		// For Object types nothing is pending and this passes at once; for levels it waits until
		// Update has parented the loaded scene.
		if (m_AsyncOperationScene != null) {
			return;
		}

		// 直前のシーンをスタックに積む
		if (m_LastScene != null && m_LastScene.stack == true && CheckScene(m_NextScene, m_LastScene) == false) {
			// Reached only when the scene left is stackable and differs from the target; BackScene
			// marks the scene it leaves as non-stackable, so a back move pushes nothing.
			StackScene(m_LastScene);
		}

		StaticManager.Push(m_SceneObject);

		if (m_LoadedSceneDelegate != null) {
			m_LoadedSceneDelegate();
		}

		m_LastScene = m_NextScene;
		// From here new ChangeScene requests are accepted, although the fade-in has not run yet.
		m_NextScene = null;

		m_Proc.Func = Wait;

		// The loading indicator is shown here and hidden on Wait's first step.
		if (m_ConnectWaitIndicator == false) {
			SystemFunction.ShowIndicator(true, Spinner.Msg.Loading);
			m_ConnectWaitIndicator = true;
		}

		// Clearing after the stacking step wipes the whole history after a reboot.
		if (m_Initialize == true) {
			ClearStackScene();
			m_Initialize = false;
		}
	}

	/// <summary>
	/// 通信・テーブル・AssetBundle の完了待ち
	/// </summary>
	static void Wait()
	{
		// Sent on every frame this step runs, not once.
		if (m_SceneObject != null) {
			m_SceneObject.SendMessage("SendCompleteConnect", SendMessageOptions.DontRequireReceiver);
		}

		if (m_ConnectWaitIndicator == true) {
			SystemFunction.ShowIndicator(false, Spinner.Msg.Loading);
			m_ConnectWaitIndicator = false;
		}

		// Each notify flag is cleared once its load ends, so the scene gets one message per flag.
		if (DataTableManager.IsLoading() == false && m_NotifyTblLoad == true) {
			m_NotifyTblLoad = false;
			if (m_SceneObject != null) {
				m_SceneObject.SendMessage("SendCompleteTblLoad", SendMessageOptions.DontRequireReceiver);
			}
		}

		if (AssetBundleManager.IsDone == true && m_NotifyAssetBundle == true) {
			m_NotifyAssetBundle = false;
			if (m_SceneObject != null) {
				m_SceneObject.SendMessage("SendCompleteAssetBundle", SendMessageOptions.DontRequireReceiver);
			}
		}

		// Advances once the connector is idle and both flags are clear; setting is_done here makes
		// IsDone true before the fade-in.
		if (m_Connector.IsConnecting == false && m_NotifyTblLoad == false && m_NotifyAssetBundle == false) {
			m_Proc.Func = WaitSceneLoad;
			if (m_SceneObject != null) {
				m_SceneObjScript = m_SceneObject.GetComponent<SceneObject>();
				m_SceneObject.SendMessage("SendCompleteWait", SendMessageOptions.DontRequireReceiver);
			}
			is_done = true;
		}
	}

	/// <summary>
	/// シーン側のロード完了待ち
	/// </summary>
	static void WaitSceneLoad()
	{
		bool completed = false;
		// Without a SceneObject component the scene counts as loaded at once; otherwise
		// IsSceneLoadCompleted is polled each frame.
		if (m_SceneObjScript != null) {
			if (m_SceneObjScript.IsSceneLoadCompleted() == true) {
				completed = true;
			}
		} else {
			completed = true;
		}

		if (completed == true) {
			// The fade-in to Color.clear uses the same effect that did the fade-out.
			if (m_Fadein == true) {
				if (m_UseLoading == true) {
					Loading.Start(Color.clear, m_FadeTime, 0.0f);
				} else {
					Fade.Start(Color.clear, m_FadeTime, 0.0f);
				}
			}
			m_Proc.Func = WaitFadeIn;
		}
	}

	/// <summary>
	/// フェードイン終了待ち
	/// </summary>
	static void WaitFadeIn()
	{
		bool done = false;
		if (m_UseLoading == true) {
			done = Loading.IsDone;
		} else {
			done = Fade.IsDone;
		}

		// Reaching this stops the state machine by setting Func to null.
		if (done == true && m_NotifyFadein == true) {
			m_NotifyFadein = false;
			if (m_SceneObject != null) {
				m_SceneObject.SendMessage("SendCompleteFadein", SendMessageOptions.DontRequireReceiver);
			}
			m_Proc.Func = null;
			TutorialManager.SceneChangeFadeInDone();

			// 遷移時間の計測
			float time = (float)(Time.realtimeSinceStartup - m_ChangeSceneStartTime) * 1000f;
			// Example: 1.23456 s elapsed gives 1234.56 ms, rounded to 1235, then 1.235, so the
			// text reads ChangeScene Time = 1.235s.
			time = Mathf.Round(time) / 1000f;
			m_ChangeSceneTimeText = "ChangeScene Time = " + time.ToString() + "s";
		}
	}
	#endregion	// state machine

	// ■　ステートマシン　■

	/// <summary>
	/// 現在のシーンの下にインスタンスを生成する
	/// </summary>
	public static new UnityEngine.Object Instantiate(UnityEngine.Object o)
	{
		// Hides Object.Instantiate for code in this class: null input gives null, and the copy is
		// parented under the current scene object when one exists.
		if (o == null) {
			return null;
		}

		GameObject go = UnityEngine.Object.Instantiate(o) as GameObject;
		if (m_SceneObject != null) {
			go.transform.parent = m_SceneObject.transform;
		}
		return go;
	}

	/// <summary>
	/// 現在のシーンの子にする
	/// </summary>
	public static void AddChild(GameObject go)
	{
		if (m_SceneObject != null) {
			Transform t = go.transform;
			t.parent = m_SceneObject.transform;
			// Resets the local transform so the child sits at the scene origin with no rotation
			// and unit scale.
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
	}

	// ■　公開データ群　■

	/// <summary>
	/// タイプ
	/// </summary>
	public enum Type
	{
		/// <summary>
		/// Object types are prefabs loaded from Resources, Level types are Unity scenes loaded
		/// asynchronously, and the Additive variants go under the additive holder.
		/// </summary>
		Object,
		AdditiveObject,
		Level,
		AdditiveLevel,
	}
	
	/// <summary>
	/// シーン
	/// </summary>
	[Serializable]
	public class Scene
	{
		/// <summary>
		/// 名前
		/// </summary>
		public string name;
		
		/// <summary>
		/// タイプ
		/// </summary>
		public Type type;
		/// <summary>
		/// 戻り先に積むかどうか
		/// </summary>
		public bool stack;
		
		/// <summary>
		/// 引数
		/// </summary>
		public Dictionary<string, object> args;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="scene">Scene.</param>
		/// <param name="type">Type.</param>
		/// <param name="stack">If set to <c>true</c> stack.</param>
		/// <param name="args">Arguments.</param>
		public Scene(string scene, SceneManager.Type type, bool stack,
		             params KeyValuePair<string, object>[] args)
		{
			name = scene;
			this.type = type;
			this.stack = stack;
			
			// Dictionary の初期化
			if (args != null && args.Length > 0) {
				// args stays null when no pairs are given, and for duplicate keys the first value
				// wins, e.g. (id,1),(id,2) stores id=1.
				this.args = new Dictionary<string, object>();
				
				// Dictionaryに設定
				foreach (KeyValuePair<string, object> param in args) {
					if (this.args.ContainsKey(param.Key) == false) {
						this.args.Add(param.Key, param.Value);
					}
				}
			}
		}

	}
}
