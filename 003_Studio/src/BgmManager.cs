/*
 * Plays looping background music on two AudioSources and alternates between them, so a new track
 * can start while the old one fades out. All state is static, and this component's Update animates
 * m_fade_volume on m_fade_source. A stop fades that source to silence and then stops it. Attenuate
 * ducks it to 0.3 and later brings it back to 1. Initialize must run before anything plays,
 * StartScene maps scene names to tracks, and Unload destroys the sources.
 */
using UnityEngine;


public class BgmManager : MonoBehaviour
{

    private const string DATA_PATH = "Assets/Download/Sounds_Mp3/BGM/";
    private const string EXT_MP3 = ".mp3";
    /// <summary>
    /// Holds two sources indexed by m_current_source; the other index is the one fading out.
    /// </summary>
    static AudioSource[] m_bgm_source;
    static AudioClip[] clips = new AudioClip[] { };
    static int m_current_source;
    static string m_bgm_name = string.Empty;
    public static string CrntBgmName { get { return m_bgm_name; } }
    /// <summary>
    /// A value of -1 means no source is under fade or ducking control.
    /// </summary>
    static int m_fade_source = -1;
    static float m_current_volume;
    static float m_fade_volume;
    static bool m_fade_flag;
    static bool m_attenuate_flag;
    static bool m_attenuate_continuous;
    static bool m_enable;
    static bool m_initialized = false;

    void Update()
    {
        if(!m_initialized)
        {
            return;
        }
        if(m_fade_flag)
        {
	        // A fade-out lowers the factor by 2 per second, so a stop from 1 reaches silence in
	        // about half a second. The source is then stopped and released.
	        m_fade_volume -= Time.deltaTime * 2f;
	        if(m_fade_volume < 0.0f)
	        {
		        m_fade_volume = 0.0f;
		        m_bgm_source[m_fade_source].Stop();
		        m_fade_source = -1;
		        m_fade_flag = false;
	        }
	        else
	        {
		        m_bgm_source[m_fade_source].volume = m_fade_volume * m_current_volume;
	        }
        }
        else if(m_fade_source != -1)
        {
	        // Ducking falls at 8 per second to a floor of 0.3, which takes about 0.09 s from full
	        // volume. It holds there while a jingle plays or while continuous was requested. After
	        // that, the else branch raises it back to 1 at the same rate.
	        if(m_attenuate_flag)
	        {
		        if(m_fade_volume > 0.3f)
		        {
			        m_fade_volume -= Time.deltaTime * 8f;
			        if(m_fade_volume < 0.3f)
			        {
				        m_fade_volume = 0.3f;
			        }
			        m_bgm_source[m_fade_source].volume = m_fade_volume * m_current_volume;
		        }
		        if(!SeManager.IsJinglePlaying() && !m_attenuate_continuous)
		        {
			        m_attenuate_flag = false;
		        }
	        }
	        else if(m_fade_volume < 1.0f)
	        {
		        m_fade_volume += Time.deltaTime * 8f;
		        if(m_fade_volume > 1.0f)
		        {
			        m_fade_volume = 1.0f;
		        }
		        m_bgm_source[m_fade_source].volume = m_fade_volume * m_current_volume;
	        }
        }
    }

    public static void SetEnable(bool b)
    {
        m_enable = b;
    }

    public static void StartScene(string scene)
    {
        string bgm_name;
	    switch(scene)
	    {
		    case "title":
		    case "result":
			    bgm_name = "NONE";
			    break;
		    case "battle":
			    bgm_name = "RTS_01";
			    break;
		    case "sim":
            case "sim_friend":
			    bgm_name = "SIM_01";
			    break;
		    case "map":
			    bgm_name = "MAP_01";
			    break;
		    case "gacha":
            case "scout":
                bgm_name = "PUB_01";
			    break;
            case "guild":
                bgm_name = "SIM_02";
                break;

		    default:
			    bgm_name = "NONE";
			    break;
	    }

	    // The track is requested only when it differs, so moving between scenes that share a track
	    // keeps it playing without a restart.
	    if(bgm_name == "NONE")
	    {
		    StopBGM();
	    }
	    else if(bgm_name != m_bgm_name)
	    {
		    StartBGM(bgm_name);
	    }
    }

    public static void Unload()
    {
	    if(!m_initialized)
	    {
		    return;
	    }

	    StopBGM();

	    // StopBGM runs first, then each source and its GameObject are destroyed. Clearing
	    // m_initialized and m_bgm_source lets Initialize build new sources.
	    for(int i=0; i<m_bgm_source.Length; ++i)
	    {
		    AudioSource src = m_bgm_source[i];
		    src.Stop();
		    src.clip = null;
		    Destroy(src.gameObject);
	    }

	    m_initialized = false;
	    m_bgm_source = null;
	    m_bgm_name = "NONE";
    }

    public static void Initialize()
    {
	    if(m_initialized) 
	    { 
		    return;
	    }

	    if(m_bgm_source != null)
	    {
		    return;
	    }
	
	    // Both sources are parented under the "sound" child of StaticManager, or of SystemRoot
	    // when StaticManager has no instance.
	    m_bgm_source = new AudioSource[2];
	    for(int i=0; i<2; ++i)
	    {
		    GameObject go = new GameObject("BGM");
		    if( SingletonBase<StaticManager>.Instance == null)
		    {
			    go.transform.parent = SingletonBase<SystemRoot>.Instance.transform.FindChild("sound");
		    }else{
			    go.transform.parent = SingletonBase<StaticManager>.Instance.transform.FindChild("sound");
		    }
		
		    AudioSource src = go.AddComponent<AudioSource>();
		    m_bgm_source[i] = src;
	    }
	    
	    // Starting at 1 makes the first StartBGM flip to source 0.
	    m_current_source = 1;
	    m_fade_flag = false;
	    m_enable = GameFunction.IsEnabled_BGM();

        m_initialized = true;
    }

    public static void Attenuate(bool b, bool continuous=false)
    {
        if(!m_enable)
        {
            return;
        }
	    // A stop fade on a source other than the current one is cut short, so ducking can take
	    // over m_fade_source.
	    if(m_fade_flag && m_fade_source != m_current_source && m_bgm_source != null)
	    {
		    m_bgm_source[m_fade_source].Stop();
		    m_fade_flag = false;
		    m_fade_volume = 1.0f;
	    }
	    m_attenuate_flag = b;
	    m_attenuate_continuous = continuous;
	    // A factor left at 0 by an earlier fade-out would keep the ducked source silent, so it is
	    // reset to full first.
	    if(m_fade_volume == 0.0f)
	    {
		    m_fade_volume = 1.0f;
	    }
	    m_fade_source = m_current_source;
    }

    public static void SetVolume(float value)
    {
        m_bgm_source[m_current_source].volume = value;
        m_current_volume = value;
	}

    public static bool StartBGM(string name)
    {
        // Returns true without playing when music is disabled or not initialized. Callers
        // therefore see false only when there are no sources or the clip fails to load.
        if(!m_enable)
        {
            return true;
        }
	    
        if(!m_initialized)
        {
            return true;
        }

        if(m_bgm_name == name)
        {
            return true;
        }

	    StopBGM();
	    m_bgm_name = name;
	    // The old source keeps fading while the new clip plays on the other source at volume 1.
	    m_current_source ^= 1;
        if(m_bgm_source != null)
        {
            SetVolume(1.0f);
            AudioClip clip = ResourceLoader.Load(DATA_PATH + name + EXT_MP3) as AudioClip;
            if(null == clip)
            {
                return false;
            }
            m_bgm_source[m_current_source].clip = clip;
            m_bgm_source[m_current_source].loop = true;
            m_bgm_source[m_current_source].Play();

        }else{

            return false;
        }

        return true;
            
    }

    public static void StopBGM()
    {
	    if(!m_initialized)
	    {
		    return;
	    }
        if(m_bgm_source == null) {
            return;
        }
	
        m_bgm_name = string.Empty;
        // Only a playing source is faded, but m_bgm_name is cleared either way, so IsPlaying()
        // then returns false.
        if(m_bgm_source[m_current_source].isPlaying)
        {
	        m_fade_volume = 1.0f;
	        m_fade_flag = true;
	        m_attenuate_flag = false;
	        m_attenuate_continuous = false;
	        m_fade_source = m_current_source;
        }
    }

    public static bool IsPlaying()
    {
        return m_bgm_name != string.Empty;
    }

    public static bool IsPlaying(string bgm_name)
    {
        return m_bgm_name.Equals(bgm_name);
    }
}
