/*
 * Fades a UISprite from its current color to a target color over time. All state is static, and
 * the singleton instance hosts the coroutine and Update. Start locks the back key; after the
 * delay, the coroutine either sets the color at once or seeds the timer and per-second color step
 * that Update applies. Finishing unlocks the back key and calls the done delegates. The sprite and
 * its collider are disabled whenever alpha is near zero.
 */
using UnityEngine;
using System.Collections;

public class Fade : SingletonBase<Fade> {
    static UISprite m_Sprite = null;
    	
    static Color m_StartColor = Color.clear;
    static Color m_DestColor = Color.clear;
    static Color m_DeltaColor = Color.clear;
    static bool m_End = true;
    static float m_Timer = 0.0f;
    static float m_FadeTime = 0.0f;
    static bool m_FadeStart = false;
    static bool m_Pause = false;
    private static System.Action m_DoneDelegate;
	static BoxCollider m_Collider = null;

	/* 終了しているかどうか */
	public static bool IsDone
	{
		get
		{
            // Also false between Start and the end of the delay, when m_End may still be true from
            // the previous fade.
            return m_End && !m_FadeStart;
		}
	}
	
    // Update is called once per frame
    void Update () {
        if( m_End ) return;
        if( m_Pause ) return;
        
        m_Timer += Time.deltaTime;
        // Reaching the duration snaps to the exact target color, so accumulated steps never leave
        // it slightly short.
        if( m_Timer >= m_FadeTime ) {
            SetColor( m_DestColor );
            m_End = true;
            StaticManager.UnlockBackKey();
            
            if( m_DoneDelegate != null ) {
                m_DoneDelegate();
            }
        } else {
            // The change is linear: fading from clear to black over 2 s adds half the difference
            // per second, so alpha is 0.5 at 1 s.
            SetColor( m_StartColor + m_DeltaColor * m_Timer );
        }
	}
    
    public static void SetColor( Color color )
    {
        m_Sprite.color = color;

        //この辺で非表示に設定してあげる。
        //これで見えないフェードの下のボタンと重なって反応しない現象がなくなる
        if( m_Sprite.color.a <= 0.01f ) {
            m_Sprite.enabled = false;
            m_Collider.enabled = false;
        }
        else {
            m_Sprite.enabled = true;
            m_Collider.enabled = true;
        }
    }
    
    public static void Start( Color destColor, float time = 1.0f, float delay = 0.0f )
    {
        // Without an instance nothing happens, not even the back-key lock.
        if( SingletonBase<Fade>.Instance == null ) {
            return;
        }

        m_Collider.enabled = true;
		SingletonBase<Fade>.Instance._Start( destColor, time, delay );
		StaticManager.LockBackKey();
    }
    
    public static Color GetColor()
    {
        return m_Sprite.color;
    }

    public static float GetAlpha()
    {
        return m_Sprite.color.a;
    }
    
    public static void Pause() 
    {
        m_Pause = true;
    }
    
    public static void Restart()
    {
        m_Pause = false;
    }
    
    public static void SetDoneDelegate( System.Action dlgt )
    {
        m_DoneDelegate = dlgt;
    }
    
    public static void AddDoneDelegate( System.Action dlgt )
    {
        m_DoneDelegate += dlgt;
    }
    
    public static void RemoveDoneDelegate( System.Action dlgt )
    {
        m_DoneDelegate -= dlgt;
    }
    
    protected override void OnSingletonAwake()
    {
        m_Sprite = GetComponent<UISprite>();
        m_Collider = GetComponent<BoxCollider>();
    }
    
    protected override void OnSingletonDestroy()
    {
    }
    
    void _Start( Color destColor, float time, float delay )
    {
        m_FadeStart = true;
        m_Pause = false;
        StartCoroutine(__Start( destColor, time, delay ));
    }
    
    static IEnumerator __Start( Color destColor, float time, float delay ) {
        yield return new WaitForSeconds( delay );
        m_DestColor = destColor;

        // A fade still running here is being replaced and will never reach its own unlock, so its
        // back-key lock is released now.
        if( !m_End ) {
            StaticManager.UnlockBackKey();
        }
        // A zero or negative time applies the color immediately and finishes inside the coroutine
        // instead of in Update.
        if( time <= 0f ) {
            SetColor( destColor );
            m_End = true;
            m_FadeStart = false;
            StaticManager.UnlockBackKey();
            if( m_DoneDelegate != null ) {
                m_DoneDelegate();
            }
            yield break;
        } else {
            m_StartColor = m_Sprite.color;
            m_DestColor = destColor;
            // This is a per-second change, so Update multiplies it by the elapsed time.
            m_DeltaColor = ( m_DestColor - m_StartColor ) / time;
            m_Timer = 0.0f;
            m_FadeTime = time;
            m_End = false;
        }
        m_FadeStart = false;
	}
}
