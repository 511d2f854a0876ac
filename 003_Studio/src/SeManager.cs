/*
 * Plays short sounds through a fixed ring of eight AudioSources that Initialize creates; play and
 * stop calls do nothing until it has run. A clip is found by matching the start of the name to a
 * folder, loaded as path + name + .mp3, and played on the next channel in turn, overwriting
 * whatever that channel held. Play calls return the channel index or -1, and that index is what
 * IsSePlaying(int) and the jingle tracking use.
 */
using UnityEngine;
using System;

/// <summary>
/// ＳＥ管理クラス
/// </summary>

public class SeManager {

	// prefix で振り分けを サウンドデータのパス名付加
	private class PrefixPath {
		public string prefix = string.Empty;
		public string path = string.Empty;
	}

	private const string DEFAULT_PATH = "Assets/Download/Sounds_Mp3/";
	private const string CLIP_EXT = ".mp3";

	public const int	MAX_SE_CHANNEL = 8;		// 同時発音数は 8 個までに制限する

	/// <summary>
	/// Filled by SetPrefix during Initialize; while empty, no name matches and nothing plays.
	/// </summary>
	private static PrefixPath[]		m_prefixPath 		= new PrefixPath[]{};

	private static bool m_enable;
	private static bool m_initialized 					= false;
	private static AudioSource[] m_SourceList 			= null;
	/// <summary>
	/// Next channel to use; it wraps to 0 after the last, so the ninth sound reuses channel 0 even
	/// if that channel is still playing.
	/// </summary>
	private static int			m_curSource				= 0;
	/// <summary>
	/// Channel of the last jingle, or -1 when none is tracked or playback failed.
	/// </summary>
	private static int			m_jingle				= -1;

	public static void SetEnable(bool b)
	{
		m_enable = b;
	}


	/// <summary>
	/// ＳＥの再生
	/// </summary>
	public static int PlaySE( string se_name)
	{
		return( _PlaySE( se_name));
	}
	public static int PlaySE( string se_name, float volume)
	{
		return( _PlaySE( se_name, volume));
	}

	/// <summary>
	/// ジングルの再生
	/// </summary>
	public static int PlayJingle( string se_name, bool continuous = false)
	{
		// BGM is attenuated even when the jingle failed to play and -1 is returned.
		m_jingle = _PlaySE( se_name);
		
		// Play 完了まで Attenuate する。
		BgmManager.Attenuate( true, continuous);
		
		return m_jingle;
	}
	
	public static bool	IsJinglePlaying()
	{
		if( m_jingle == -1 ){
			return( false);
		}
		
		// Resets m_jingle once the channel stops, so later calls return false without touching the
		// sources.
		bool retval = m_SourceList[m_jingle].isPlaying;
		if( retval == false ){
			m_jingle = -1;
		}
		
		return( retval );
	}
	
	/// <summary>
	/// 指定の SE が鳴っているかどうかの判定
	/// </summary>
	public static bool	IsSePlaying( string se_name)
	{
		// Channels are renamed to the last clip they played, and only the first channel with that
		// name is checked.
		foreach( AudioSource source in m_SourceList){
			if( source.name == se_name ){
				bool retval = source.isPlaying;
				return( retval );
			}
		}

		return( false);
	}
	public static bool	IsSePlaying( int index)
	{		
		bool retval = m_SourceList[index].isPlaying;
		return( retval );
	}

	public static void PlaySelect()
	{
		PlaySE( "SIM_09");
	}

	public static void PlaySpecialSelect()
	{
		PlaySE( "SIM_15");
	}

	public static void PlayCancel()
	{
		PlaySE( "SIM_10");
	}

	public static void PlayOpenWindow()
	{
		PlaySE( "SIM_18");
	}
	
	public static void PlayUseGem()
	{
		PlaySE( "SIM_13");
	}
	
	/// <summary>
	/// ＳＥの停止
	/// </summary>
	public static void StopSE( string se_name)
	{
		_StopSE( se_name);
	}
	public static void StopSE()
	{
		_StopSE();
	}

	/// <summary>
	/// ＳＥの解放
	/// </summary>
	public static void Unload()
	{
		if( ! m_initialized ){
			return;
		}
		
		// Cleared before the channels are destroyed so Initialize can rebuild them; play and stop
		// calls are ignored until then.
		m_initialized = false;
		
		AudioSource source = null;
		for( int i = 0; i < m_SourceList.Length; ++i){
			source = m_SourceList[i];
			source.Stop();
			source.clip = null;
			UnityEngine.Object.Destroy( source.gameObject);
		}
	}

	/// <summary>
	/// ロード済みサウンドアセットのパスを足す
	/// </summary>
	static void SetPrefix() {
		m_prefixPath = new PrefixPath[] {
			new PrefixPath(){ prefix = "VO_",		path = "Assets/Download/Sounds_Mp3/SE/Voice/" },
			new PrefixPath(){ prefix = "SE_",		path = "Assets/Download/Sounds_Mp3/SE/Battle/" },
			new PrefixPath(){ prefix = "BTL_",		path = "Assets/Download/Sounds_Mp3/SE/Battle/" },
			new PrefixPath(){ prefix = "DRM_",		path = "Assets/Download/Sounds_Mp3/SE/Drama/"},
			new PrefixPath(){ prefix = "GACHA_",	path = "Assets/Download/Sounds_Mp3/SE/Sim/" },
			new PrefixPath(){ prefix = "SIM_",		path = "Assets/Download/Sounds_Mp3/SE/Sim/" },
			new PrefixPath(){ prefix = "ME_",		path = "Assets/Download/Sounds_Mp3/ME/" },
		};
	}
	
	/// <summary>
	/// ＳＥの初期化
	/// </summary>
	public static void Initialize()
	{
		// サウンドライブラリの重複読み込み防止
		if( m_initialized){
			return;
		}

		SetPrefix();

		// StaticManager の下に sound オブジェクトを生成して登録する
		m_SourceList = new AudioSource[ MAX_SE_CHANNEL];

		// Channel objects are named SE_00 to SE_07 and hang under the sound child of
		// StaticManager, or of SystemRoot when no StaticManager exists.
		for( int i = 0; i < MAX_SE_CHANNEL; ++i){
			// sound オブジェクトの生成
			GameObject go = new GameObject( string.Format( "SE_{0:D2}", i));

			if( StaticManager.Instance == null ){
				// スペシャル:StaticManager がレディーでない時には SystemRoot の下にぶら下げる
				go.transform.parent = SystemRoot.Instance.transform.FindChild("sound");
			}else{
				// Inspector で見える場所
				// StaticManager の下に生成する
				go.transform.parent = StaticManager.Instance.transform.FindChild("sound");
			}

			// インスタンスの生成
			AudioSource source = go.AddComponent<AudioSource>();
			m_SourceList[ i] = source;
		}
		
		m_initialized = true;

		// The enabled state is read after setup and replaces any earlier SetEnable value.
		m_enable = GameFunction.IsEnabled_SE();
	}
	
	static int _PlaySE(string se_name, float volume = 1.0f) {
		
		if (m_initialized == false){
			return (-1);
		}

		if (m_enable == false){
			return (-1);
		}
		
		PrefixPath path = null;
		// The first entry in array order whose prefix starts the name wins; no match or no loaded
		// clip returns -1 without using a channel.
		path = Array.Find(m_prefixPath, x => se_name.IndexOf(x.prefix) == 0 );
		if ( path == null ) {
			return -1;
		}
		
		AudioClip clip = ResourceLoader.Load(path.path+se_name+CLIP_EXT) as AudioClip;
		
		if (null == clip) {
			return -1;
		}
		
		int play_source = m_curSource;
		AudioSource source = m_SourceList[ play_source];
		source.volume = volume;
		
		source.name = se_name;
		source.clip = clip;
		
		source.Play();

		if( ++m_curSource >= m_SourceList.Length ){
			// 一回りしたので頭出しする
			m_curSource = 0;
		}

		return( play_source);
	}

	// 全ＳＥの停止
	static void _StopSE(){

		if( !m_initialized){
			return;
		}

		foreach( AudioSource source in m_SourceList ){
			source.Stop();
		}
	}

	// 個別 SE 名指しの停止
	static void _StopSE(string name){

		if( !m_initialized){
			return;
		}

		foreach( AudioSource source in m_SourceList ){
			// Stops every channel carrying that name.
			if( source.name == name ){
				source.Stop();
			}
		}
	}

}
