/*
 * Shows the boot loading screen: a loading animation, a fade tween, tips, a progress bar with size
 * and remaining-time text, a cancel button and an optional event background. Each frame, Update
 * shows an ad banner once the Noah handler is connected. It also refreshes the progress display
 * from AssetBundleData, AssetBundleDownload and AssetBundleLoad and sets the frame rate to match.
 * BootMain calls EnableFadeTween to start the animation and registers FadeOut for the sim scene
 * load. FadeOut waits for that scene, plays the animation and fade backwards, fades the background
 * and destroys the object.
 */
using UnityEngine;
using System.Collections;
using GlobalDataTable;
using NoahUnity;


public class BootUI : MonoBehaviour
{
	public bool m_ingame_download = false;
    public Animation m_loading_anime;
    public TweenAlpha m_fade_tween;
    public UIProgressBar m_progress;
    public UILabel m_progress_text;
    public UILabel m_loading_caption;
    public UIEventListener m_cancel;
	public Tips m_tips;
    public GameObject m_bg;
    public UITexture m_bg_tex;

	private float m_total_time;
	private float m_sample_time;
	/// <summary>
	/// Downloaded size at Awake, so the remaining-time estimate counts only bytes fetched since
	/// then.
	/// </summary>
	private float m_start_loaded_size = 0f;
	private float m_remain_time = 0f;

	public static BootUI Instance;
	
	/// <summary>
	/// Seconds of download before any remaining time is estimated, and the interval between
	/// estimates.
	/// </summary>
	private const float START_TIME = 5.0f;
	private const float SAMPLE_TIME = 1.0f;
	
	/// <summary>
	/// Set by FadeOut so LoadProgress stops lowering the frame rate during the fade.
	/// </summary>
	private bool m_fading = false;
	public AssetBundle m_bg_bundle;

	private bool m_noah_display = false;

	private string SPECIAL_BG_PATH = "Assets/Download/Textures/TitleEvent/";
	private string SPECIAL_BG_FILE = "title_event_image";
	private string SPECIAL_BG_EXT = ".png";

	public void EnableFadeTween()
	{
		// Acts only while the fade tween is at 0, so repeated calls from BootMain do not restart
		// the animation.
		if ( m_fade_tween.value == 0f )
		{
			m_fade_tween.enabled = true;
			m_tips.enabled = true;

			//アニメ再生
			m_loading_anime[ m_loading_anime.clip.name ].time = 0f;
			m_loading_anime[ m_loading_anime.clip.name ].speed = 1f;
			m_loading_anime.Play();
		}
	}
	
	void Awake ()
    {
		m_ingame_download = false;
		if ( m_loading_anime )
		{
			//アニメ再生
			m_loading_anime[ m_loading_anime.clip.name ].time = 0f;
			m_loading_anime[ m_loading_anime.clip.name ].speed = 0f;
			m_loading_anime.Play();
		}
		
		 m_start_loaded_size = AssetBundleDownload.Instance.GetProgressFileSize();

		//リスナーセット
		m_cancel.gameObject.SetActive( false );
		// Hidden until LoadProgress finds a cancellable download; a click aborts the asset bundle
		// download.
		m_cancel.onClick = CancelDownload;

		if ( m_tips )
		{
			m_tips.enabled = false;
			StartCoroutine( LoadSpecialBG() );
		}

		Instance = this;
    }

	private IEnumerator LoadSpecialBG()
	{
		// The event background is fetched only when data must be downloaded; if the first load
		// fails, the coroutine waits until the file is registered and reaches EXISTS, then tries
		// once more, keeping the default texture if that also fails.
		if( ResourceLoader.NeedDownloadData )
		{
			//画像は起動時に存在している必要あるのでAssetBundleManager経由でロードしない
			string path = ABD.GetWWWDataPath() + SPECIAL_BG_PATH + SPECIAL_BG_FILE + SPECIAL_BG_EXT + ".unity3d";
			WWW www = new WWW(path);
			while( !www.isDone )
			{
				yield return null;
			}
			
			if( www.error == null )
			{
				m_bg_bundle = www.assetBundle;
				m_bg_tex.mainTexture = m_bg_bundle.LoadAsset<Texture>( SPECIAL_BG_FILE );
			}
			else
			{
				string ab_path = SPECIAL_BG_PATH + SPECIAL_BG_FILE + SPECIAL_BG_EXT;

				while( !ABD.IsDataExist( ab_path ) )
				{
					yield return null;
				}

				DownloadData dd = ABD.GetDataFullPath( ab_path );
				if( dd != null )
				{
					while( dd.state != DownloadData.STATE.EXISTS )
					{
						yield return null;
					}

					//リトライ
					www = new WWW(path);
					while( !www.isDone )
					{
						yield return null;
					}

					if( www.error == null )
					{
						m_bg_bundle = www.assetBundle;
						m_bg_tex.mainTexture = m_bg_bundle.LoadAsset<Texture>( SPECIAL_BG_FILE );
					}
				}
			}
		}
	}

	void OnDestroy()
	{
		if ( m_bg_bundle != null )
		{
			// Unload(true) also frees the texture loaded from the bundle.
			m_bg_bundle.Unload( true );
		}

		if( m_noah_display == true && NoahHandler.Instance && NoahHandler.Instance.enabled == true )
		{
			Noah.Instance.CloseBanner();	
		}

		Instance = null;
	}
	
	void Update()
	{
		// m_noah_display makes the banner show once; OnDestroy and WaitChangeScene close it only
		// if it was shown.
		if( m_noah_display == false && NoahHandler.Instance && NoahHandler.Instance.enabled == true && NoahHandler.connected == true )
		{
			Noah.Instance.ShowBannerView( Noah.BannerSize.SIZE_320x50, 0, 0 );
			Noah.Instance.SetBannerEffect( Noah.BannerEffect.SLIDE_UP );
			m_noah_display = true;
		}

		LoadProgress();
	}

	private void CancelDownload( GameObject go )
	{
		AssetBundleDownload.Instance.Abort();
	}

    private void LoadProgress()
    {
		//プログレスバー
        float total_size = AssetBundleDownload.Instance.TotalSize + AssetBundleLoad.Instance.TotalSize;
        float progress_size = AssetBundleDownload.Instance.GetProgressFileSize() + AssetBundleLoad.Instance.GetProgressFileSize();
		// Fraction of download and load sizes together; while the AssetBundleData check is
		// incomplete, its own Progress replaces it.
		float progress = (float)progress_size / (float)total_size;

		if(!AssetBundleData.Instance.IsComplete)
		{
			m_progress_text.gameObject.SetActive(false);
			m_progress.gameObject.SetActive(true);

			progress = AssetBundleData.Instance.Progress;

			m_loading_caption.text = Localization.Get("DOWNLOAD_CHECK_PROGRESS");
		}
		else if ( AssetBundleDownload.Instance.IsDownload )
		{
			m_sample_time += Time.deltaTime;
			m_total_time += Time.deltaTime;

			if ( m_total_time > START_TIME && m_sample_time > SAMPLE_TIME && progress_size > 0f )
			{
				// Example: 10 s elapsed with 20 units fetched since Awake and 80 left gives 10 /
				// 20 * 80 = 40 s, plus 0.02 s per GetCurrentCount, with 1 s as the minimum.
				m_remain_time = (m_total_time / (progress_size - m_start_loaded_size)) * (total_size - progress_size);
				m_remain_time += (0.02f * AssetBundleDownload.Instance.GetCurrentCount());/// リトライによる遅延(実測値を基に暫定設定)
				if(m_remain_time < 1.0)//毎秒更新する処理なので最低1秒
				{
					m_remain_time = 1.0f;
				}
				m_sample_time = 0f;
			}

			string total_size_string = DownloadMain.ConvertFileSize( total_size );
			string progress_size_string = DownloadMain.ConvertFileSize( progress_size );

			m_progress_text.text = progress_size_string + " / " + total_size_string;
			m_progress_text.gameObject.SetActive(true);
			m_progress.gameObject.SetActive(true);
			m_loading_caption.text = Localization.Get("DOWNLOAD_PROGRESS")+" "+(m_remain_time > 0f?SimFunc.GetTimeString((int)m_remain_time):"");

			// Cancel is offered only for an unfinished DownloadMain that is not a tutorial
			// download.
			if ( SingletonBase<DownloadMain>.Instance != null && SingletonBase<DownloadMain>.Instance.isDone == false && SingletonBase<DownloadMain>.Instance.isTutorialDownload == false ) 
            {
                m_cancel.gameObject.SetActive( true );
            }
            else
            {
                m_cancel.gameObject.SetActive( false );
            }

			if(!m_fading)
			{
				// 10 fps during a boot download and 30 when m_ingame_download is set; the load and
				// idle branches return to 60.
				Application.targetFrameRate = (m_ingame_download == false) ? 10 : 30;
			}
        }
        else if ( AssetBundleLoad.Instance.IsLoad )
        {
			m_progress_text.text = string.Empty;;
			m_progress_text.gameObject.SetActive(true);
			m_progress.gameObject.SetActive(true);
			m_loading_caption.text = Localization.Get("LOAD_PROGRESS");
			m_cancel.gameObject.SetActive(false);
			Application.targetFrameRate = 60;
        }
        else
        {
            m_sample_time = 0;
            m_progress_text.gameObject.SetActive(false);
            m_progress.gameObject.SetActive(false);
            m_cancel.gameObject.SetActive(false);
			m_loading_caption.text = string.Empty;
			Application.targetFrameRate = 60;
        }

		m_progress.value = progress;
    }

	public void FadeOut()
	{
		// Unregisters itself so a later scene load does not run the fade again.
		SceneManager.RemoveLoadedSceneDelegate( FadeOut );
		m_fading = true;
		Application.targetFrameRate = 60;

		StartCoroutine( WaitChangeScene() );
	}

	private IEnumerator WaitChangeScene()
	{
		//必要があるまで待つ
		GameObject scene = null;
		// Polls each frame until the sim scene object exists and reports load completion, then
		// waits two more frames before reversing.
		while( scene == null )
		{
			scene = SceneManager.GetSceneObject( "sim" );
			yield return null;
		}

		SceneObject scene_object = scene.GetComponent<SceneObject>();

		while ( scene_object.IsSceneLoadCompleted() == false )
		{
			yield return null;
		}

		yield return null;
		yield return null;

		if( m_noah_display == true && NoahHandler.Instance && NoahHandler.Instance.enabled == true )
		{
			Noah.Instance.CloseBanner();	
		}

		//アニメ再生
		m_loading_anime[ m_loading_anime.clip.name ].time = m_loading_anime.clip.length;
		m_loading_anime[ m_loading_anime.clip.name ].speed = -1f;
		m_loading_anime.Play();
		m_fade_tween.PlayReverse();
		//アニメーションが済んだら削除
		while ( m_loading_anime.IsPlaying( m_loading_anime.clip.name ) == true || m_fade_tween.enabled == true )
		{
			yield return null;
		}

		Application.targetFrameRate = 60;
		m_fade_tween.gameObject.SetActive( false );
		m_tips.gameObject.SetActive( false );

		//背景フェードアウト
		TweenAlpha ta = TweenAlpha.Begin( m_bg, 0.5f, 0f );
		ta.value = 1f;
		ta.SetStartToCurrentValue();
		ta.ignoreTimeScale = true;
		ta.onFinished.Add( new EventDelegate( delegate()
		{
			GameObject.Destroy( this.gameObject );
		} ) );
	}
}
