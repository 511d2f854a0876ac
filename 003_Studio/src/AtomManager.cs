/*
 * Sends URL schemes stored in SharedPrefs as reward requests, one at a time, through a step
 * machine that runs every frame. Start and every resume set m_Proc.Func to Init. Init, WaitAnalyze
 * and SendURLScheme each move the machine on by replacing Func, which Update runs through
 * m_Proc.Execute. A completed transaction erases the sent scheme and returns to SendURLScheme to
 * send the next one.
 */
using UnityEngine;
using System;

public abstract class AtomManager : SingletonBase<AtomManager>
{
    public virtual string CustomScheme { get{ return "sen-no-kaizoku.atom"; } }
    public virtual string PrefsKeyCustomScheme { get{ return "AtomScheme"; } }
    public virtual string CustomSchemeDelimiter { get{ return ";"; } }    

    protected virtual void Start()
    {
        m_Proc.Func = Init;
    }

    protected virtual void Update()
    {
        m_Proc.Execute();
    }

    protected virtual void OnApplicationPause( bool pauseStatus )
    {
        // Only a resume restarts from Init, and not while a request is still in progress.
        if( pauseStatus ) {
            return;
        }
        
        if( !IsRequestBusy() ) {
            m_Proc.Func = Init;
        }
    }
    
    public string GetURLScheme()
    {
        string scheme = null;
        
        if( SharedPrefs.HasKey( PrefsKeyCustomScheme ) ) {
            // Empty pieces are dropped, so "a;;b;" gives "a" and "b" and "a" is returned. A
            // missing key, or a string of only delimiters, gives null.
            string[] schemes = SharedPrefs.GetString( PrefsKeyCustomScheme, string.Empty ).Split( new string[]{ CustomSchemeDelimiter }, StringSplitOptions.RemoveEmptyEntries );
            if( schemes.Length > 0 ) {
                scheme = schemes[0];
            }
        }

        return scheme;
    }

    public void EraseURLScheme( string url_scheme )
    {
        if( SharedPrefs.HasKey( PrefsKeyCustomScheme ) ) {
            string[] schemes = SharedPrefs.GetString( PrefsKeyCustomScheme, string.Empty ).Split( new string[]{ CustomSchemeDelimiter }, StringSplitOptions.RemoveEmptyEntries );

            // Removes every copy, so "a;b;a" minus "a" leaves "b". If nothing remains, the key is
            // deleted rather than stored as an empty string.
            string[] found = Array.FindAll<string>( schemes, s=> s != url_scheme );
            if( found.Length == 0 ) {
                SharedPrefs.DeleteKey( PrefsKeyCustomScheme );
            } else {
                SharedPrefs.SetString( PrefsKeyCustomScheme, string.Join( CustomSchemeDelimiter, found ) );
            }
        }
    }
    
    public abstract bool AtomReward( string urlScheme, Action<bool> resultCallback );
    public abstract bool IsRequestBusy();
    public abstract bool IsRewardProcessReady();    

    void Init()
    {
        AppPreference.SetAtomDef( CustomScheme, PrefsKeyCustomScheme, CustomSchemeDelimiter );
        // If analysis does not start, Func stays Init.
        if( AtomHandler.AnalyzeCustomScheme() ) {
            m_Proc.Func = WaitAnalyze;
        }
    }

    void WaitAnalyze()
    {
        if( AtomHandler.IsReady() ) {
            m_Proc.Func = SendURLScheme;
        }
    }

    void SendURLScheme()
    {
        // Func is left unchanged, so this step repeats until the subclass reports it is ready.
        if( !IsRewardProcessReady() ) {
            return;
        }
        
        string url = GetURLScheme();
        if( url != null ) {
            // A true return from AtomReward stops the steps while the request runs. The callback
            // resumes them only for a complete transaction, and erases this scheme first. A false
            // result leaves the scheme stored until the next resume.
            if( AtomReward( url, (transactionComplete) =>
            {
                if( transactionComplete ) {
                    EraseURLScheme( url );
                    m_Proc.Func = SendURLScheme;
                }
            }) ) {
                m_Proc.Func = null;
            }
        } else {
            m_Proc.Func = null;
        }
    }

    protected override void  OnSingletonAwake(){}
    protected override void  OnSingletonDestroy(){}        

    protected AtomManager(){}
    Procedure m_Proc = new Procedure();
}
