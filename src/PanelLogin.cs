/*
 * Handles account login in two ways: a manual path with an account field and server dropdown when
 * isSelectServer is on, and an SDK login otherwise. Both paths end in StartLogin, which posts the
 * account to the chosen address's /login endpoint and stores the returned token and server list in
 * _reply. Refresh then either lists the servers or connects to the first one. ModelLogin's onLogin
 * result moves the panel to the Game state, where the begin button enters Battle, Adventure or
 * Main. All these steps share _state and _reply, and only Refresh toggles the three sections.
 */
using Framework;
using Framework.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PanelLogin : UIPanel
{
    public Button _btnLogin;
    public InputField _inputLogin;
    public Dropdown _ipDropdown;

    public GameObject login;
    public GameObject game;
    public UIList serverList;

    public Button btnBegin;
    public Button btnUserAgreement;
    public Toggle toggleUserAgreement;
    public GameObject loginShow;

    public GameObject bgShenhe;

    /// <summary>
    /// Login shows the account controls, ShowServers the server list, and Game the begin and
    /// agreement section; Refresh activates exactly one of them.
    /// </summary>
    private enum ELoginState
    {
        Login,
        ShowServers,
        Game,
    }
    private ELoginState _state;
    /// <summary>
    /// Holds the token and server list; it stays null until StartLogin parses a response, and
    /// ShowLogin resets it.
    /// </summary>
    private Reply _reply = null;
    private string _account;

    [Serializable]
    public class LoginServer
    {
        public string ServerAddr;
    }

    private LoginServer _loginServer;
    private const string IP_VALUE_KEY = "ip value";
    private const bool IS_SHENHE = false;

    // 热更新修改该值
    private bool isSelectServer;

    protected override void Awake()
    {
        base.Awake();
        // GM mode decides whether the manual account field and server picker are used, or whether
        // the SDK login runs automatically.
        isSelectServer = SingletonBehaviour<GameManager>.inst.enableGM;
        bgShenhe.SetActive(false);
        _btnLogin.onClick.AddListener(OnBtnLoginClick);
        btnBegin.onClick.AddListener(OnBtnBeginClick);
        btnUserAgreement.onClick.AddListener(OnBtnUserAgreementClick);

        // The default login address is read from the ServerAddr field of the JSON text asset
        // "server" in Resources.
        var f = Resources.Load<TextAsset>("server");
        _loginServer = JsonUtility.FromJson<LoginServer>(f.text);

        _ipDropdown.ClearOptions();
        _ipDropdown.AddOptions(new List<string>() { "线上服", "外网测试1服", "本地测试服" }); // index相关，不要改变顺序
        _ipDropdown.onValueChanged.AddListener(OnSelectAddr);
        // A stored index that differs from the current value fires OnSelectAddr and replaces
        // ServerAddr; if it equals the current value, no change event fires and the resource
        // address stays.
        var idx = PlayerPrefs.GetInt(IP_VALUE_KEY, 0);
        _ipDropdown.value = idx;
    }

    private void OnSelectAddr(int index)
    {
        // The dropdown position is used directly as an index into GameConst.ServerList, so that
        // list must match the option order.
        _loginServer.ServerAddr = GameConst.ServerList[_ipDropdown.value];
    }

    private string _channel = string.Empty;

    private void OnSDKLogin(quicksdk.UserInfo info)
    {
        if (info != null)
        {
            // The SDK uid becomes the account, with the channel type as its prefix later, and the
            // SDK token is forwarded to the login request.
            _account = info.uid;
            _channel = quicksdk.QuickSDK.getInstance().channelType().ToString();
            StartCoroutine(StartLogin(true, _loginServer.ServerAddr, info.token));
        }
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        ModelLogin.inst.onLogin += OnLogin;
        if (QuickPay.inst != null)
        {
            QuickPay.inst.onLogin += OnSDKLogin;
        }
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        ModelLogin.inst.onLogin -= OnLogin;
        if (QuickPay.inst != null)
        {
            QuickPay.inst.onLogin -= OnSDKLogin;
        }
    }

    private void OnGameCenterLogin(ILocalUser userInfo)
    {
        if (userInfo.authenticated == true)
        {
            // Colons become underscores: an id "G:123" becomes "G_123", and with channel "ios"
            // ConnectServer sends "iosG_123".
            _account = userInfo.id.Replace(":", "_");
            _channel = "ios";
            StartCoroutine(StartLogin(false, _loginServer.ServerAddr, null));
        }
        else
        {
            ModelMessage.inst.ShowTopMessage("认证失败,请检查登录账号");
        }
    }

    private void OnLogin(int code)
    {
        // Code 0 registers the role with the payment SDK and shows the begin section. Any other
        // code disconnects and returns to Login, which outside GM mode restarts the SDK login.
        if (code == 0)
        {
            QuickPay.inst.SetGameRole();
            _state = ELoginState.Game;
            Refresh();
        }
        else
        {
            Debug.LogErrorFormat("verify login error {0}", code);
            SingletonBehaviour<NetworkManager>.inst.Disconnect();
            _state = ELoginState.Login;
            Refresh();
        }
    }

    public override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        _inputLogin.text = LocalData.Account;
        ShowLogin();
        // The agreement toggle starts checked only if an earlier begin stored 1 under this key.
        toggleUserAgreement.isOn = PlayerPrefs.GetInt("toggleUserAgreement", 0) == 1;
    }

    private void Refresh()
    {
        login.SetActive(_state == ELoginState.Login);
        game.SetActive(_state == ELoginState.Game);
        serverList.gameObject.SetActive(_state == ELoginState.ShowServers);
        if (_state == ELoginState.ShowServers)
        {
            if (isSelectServer)
            {
                // Rows are reused, so RemoveAllListeners keeps a click from also connecting to a
                // server bound earlier.
                serverList.Refresh(_reply.Servers.Length, (index, go) =>
                {
                    var server = _reply.Servers[index];

                    Text text = go.GetComponentInChildren<Text>();
                    Button btn = go.GetComponentInChildren<Button>();

                    text.text = server.ServerName;
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        ConnectServer(server);
                    });
                });
            }
            else
            {
                // 热更新直连第一个服务器
                if (_reply.Servers.Length > 0)
                {
                    // With an empty server list this call is skipped, and the panel stays in
                    // ShowServers with nothing connected.
                    ConnectServer(_reply.Servers[0]);
                }
            }
        }

        // Outside GM mode, entering Login starts the SDK login at once and hides the manual
        // controls, so opening the panel goes straight to the SDK.
        if (_state == ELoginState.Login && isSelectServer == false)
        {
            OnBtnLoginClick();
            _btnLogin.gameObject.SetActive(false);
            _inputLogin.gameObject.SetActive(false);
            _ipDropdown.gameObject.SetActive(false);
        }
    }

    private void ConnectServer(GameServer server)
    {
        // A false return resets to Login and clears _reply.
        var ok = ModelLogin.inst.EnterGameServer(_reply.Token, _channel + _account, server);
        if (ok == false)
        {
            ShowLogin();
        }
    }

    private void ShowLogin()
    {
        _reply = null;
        _state = ELoginState.Login;
        Refresh();
    }

    private void OnBtnUserAgreementClick()
    {
        PanelManager.inst.OpenPanel<PanelUserAgreement>();
    }

    private void OnBtnBeginClick()
    {
        if (toggleUserAgreement.isOn == false)
        {
            ModelMessage.inst.ShowTopMessage("请阅读用户协议");
            return;
        }
        ShowLoading();
    }

    private void ShowLoading()
    {
        ShowEnterState();
    }

    private void ShowEnterState()
    {
        // Storing 1 here makes OnOpen show the agreement as accepted next time.
        PlayerPrefs.SetInt("toggleUserAgreement", 1);
        // An unfinished battle resumes first, then an adventure that is not paused; otherwise the
        // main state is entered.
        if (ModelBattle.inst.battleInfo != null)
        {
            GameStateManager.inst.EnterState("Battle");
        }
        else if (ModelAdventure.inst.adventureInfo != null && ModelAdventure.inst.adventureInfo.IsPause == false)
        {
            GameStateManager.inst.EnterState("Adventure");
        }
        else
        {
            GameStateManager.inst.EnterState("Main");
        }
    }

    private void OnBtnLoginClick()
    {
        if (isSelectServer)
        {
            // The typed account and the dropdown index are saved for the next open before the post
            // goes to the selected address.
            LocalData.Account = _inputLogin.text;
            PlayerPrefs.SetInt(IP_VALUE_KEY, _ipDropdown.value);

            _account = _inputLogin.text;
            StartCoroutine(StartLogin(false, _loginServer.ServerAddr, null));
        }
        else
        {
            QuickPay.inst.Login();
        }
    }

    [Serializable]
    class Reply
    {
        public GameServer[] Servers;
        public string Token;
    }

    private IEnumerator StartLogin(bool isSDK, string addr, string token)
    {
        Debug.LogFormat("account: {0}", _account);
        Debug.LogFormat("isSDK: {0}", isSDK ? 1 : 0);
        // When a token is present it is logged only as "***".
        Debug.LogFormat("token: {0}", (string.IsNullOrEmpty(token) ? "" : "***"));
        Debug.LogFormat("channel: {0}", (_channel == null ? "" : _channel));
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("account", _account);
        wwwForm.AddField("isSDK", (isSDK ? 1 : 0));
        // A null token or channel is sent as an empty field.
        wwwForm.AddField("token", (token == null ? "" : token));
        wwwForm.AddField("channel", (_channel == null ? "" : _channel));

        string url = string.Format("http://{0}/login", addr);
        Debug.LogFormat("request login {0}", url);
        using (UnityWebRequest webRequest = UnityWebRequest.Post(url, wwwForm))
        {
            yield return webRequest.SendWebRequest();
            // On HTTP or network failure only the error is logged; _state and the visible sections
            // stay unchanged.
            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                Debug.LogError(webRequest.error);
            }
            else
            {
                try
                {
                    if (webRequest.downloadHandler == null)
                    {
                        Debug.LogErrorFormat("login response error");
                        yield break;
                    }

                    _reply = JsonUtility.FromJson<Reply>(webRequest.downloadHandler.text);
                    // A reply without a Servers array counts as a parse failure, and the coroutine
                    // ends without changing state.
                    if (_reply == null || _reply.Servers == null)
                    {
                        Debug.LogErrorFormat("unmarshal json error {0}", webRequest.downloadHandler.text);
                        yield break;
                    }

                    // 显示服务器列表
                    _state = ELoginState.ShowServers;
                    Refresh();
                }
                catch (System.Exception e)
                {
                    Debug.LogErrorFormat("login response err {0};\n {1}", e, webRequest.downloadHandler.text);
                }
            }
        }
    }
}
