using System.Collections.Generic;
using System;
using LitJson;

/// <summary>
/// OPENID_TYPE 에 따라 각기 다른 상위 OPENID_ system 과 platform 을 사용하여 LogIn 한다.
/// Google : User의 GUID 사용 (register 에 사용)
/// FaceBook : User의 Token 사용
/// </summary>
public class GoOpenID : SingletonBase<GoOpenID>
{
    System.Action OnInitCallback;
    LoginCallbackAction OnLoginCallback;
    System.Action OnLogoutCallback;
    private Dictionary<OPENID_TYPE, IPlatform> _platformDic = new Dictionary<OPENID_TYPE, IPlatform>();

    public delegate void LoginCallbackAction(object result = null);

    /// <summary>
    /// Builds one platform per OPENID_TYPE value. The factory throws for a value it has no case
    /// for, so each enum member needs one.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        Array types = System.Enum.GetValues(typeof(OPENID_TYPE));
        IPlatform bridge = null;
        foreach (OPENID_TYPE type in types)
        {
            // Only missing or null entries are filled; existing platforms are kept.
            if (_platformDic.TryGetValue(type, out bridge) == false || bridge == null)
            {
                _platformDic[type] = GoOpenIDFactory.CreatePlatform(type);
            }
        }
    }

    protected override void OnSingletonDestroy()
    {
        OnInitCallback = null;
        OnLoginCallback = null;
        OnLogoutCallback = null;
    }

    private void Init_Proc(OPENID_TYPE type)
    {
        IPlatform platform = null;
        if (_platformDic.TryGetValue(type, out platform) && platform != null)
        {
            platform.Init();
        }
    }

    /// <summary>
    /// OPENID_TYPE 에 따른  OpenID system 를 초기화한다.
    /// </summary>
    public void Init(OPENID_TYPE types)
    {
        Array _types = System.Enum.GetValues(typeof(OPENID_TYPE));
        foreach (OPENID_TYPE type in _types)
        {
            // A value is included when all its bits are set in types; a member equal to zero would
            // always match.
            if ((type & types) == type)
            {
                this.Init_Proc(type);
            }
        }
    }

    public void InitAll()
    {
        Array _types = System.Enum.GetValues(typeof(OPENID_TYPE));
        foreach (OPENID_TYPE type in _types)
        {
            this.Init_Proc(type);
        }
    }
    /// <summary>
    /// OPENID_TYPE 에 따른 해당 id의 login 시작.
    /// Google : 별도 키값 없음
    /// FaceBook : 인터넷 경로로 id 정보 획득하는 key 값들이 서로 다른 Key레벨로 의존성 부여되어있음.
    /// 홈페이지를 참조.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="values">Values.</param>
    public void Login(OPENID_TYPE type, params object[] values)
    {
        IPlatform platform = null;
        if (_platformDic.TryGetValue(type, out platform) == false || platform == null)
        {
            return;
        }
        platform.Login(values);
    }

    public void Logout(OPENID_TYPE type)
    {
        IPlatform platform = null;
        if (_platformDic.TryGetValue(type, out platform) == false || platform == null)
        {
            return;
        }
        platform.Logout();
    }

    /// <summary>
    /// Empty string when no platform exists; otherwise the platform's token, which stays null until
    /// that platform assigns it.
    /// </summary>
    public string Token(OPENID_TYPE type)
    {
        IPlatform platform = null;
        if (_platformDic.TryGetValue(type, out platform) == false || platform == null)
        {
            return string.Empty;
        }
        return platform.token;
    }

    public IPlatform GetPlatform(OPENID_TYPE type)
    {
        IPlatform platform;
        return _platformDic.TryGetValue(type, out platform) ? platform : null;
    }

    //login,logout callback function

    private void OnInit()
    {
        if (OnInitCallback != null)
        {
            OnInitCallback();
        }
    }

    private void OnLogin(object result = null)
    {
        if (OnLoginCallback != null)
        {
            OnLoginCallback(result);
        }
    }

    private void OnLogout()
    {
        if (OnLogoutCallback != null)
        {
            OnLogoutCallback();
        }
    }

    /// <summary>
    /// One callback set serves every platform. Omitted arguments become null, so each call clears
    /// callbacks set earlier.
    /// </summary>
    public void SetCallback(System.Action initCallback = null, LoginCallbackAction loginCallback = null, System.Action logoutCallback = null)
    {
        this.OnInitCallback = initCallback;
        this.OnLoginCallback = loginCallback;
        this.OnLogoutCallback = logoutCallback;
    }
}
