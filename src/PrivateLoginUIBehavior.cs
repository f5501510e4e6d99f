/*
 * Drives the login screen. On enable it resets the panels and the code-request button. On start it
 * refreshes the token of the most recently stored account, if there is one. The guest,
 * verification-code and set-password buttons each call the login interface with an error callback
 * and a success callback; on success the openId and openKey are stored on LoginLogic and in the
 * account history, and then either the set-password panel opens or Login runs. Login loads the
 * role list and hands off to SystemSettingUIBehavior, in create-role mode when the list is empty,
 * while error codes become messages through GetError and are shown by Notice.
 */
using System.Text;
using hcore;
using UnityEngine;
using UnityEngine.Video;

public class PrivateLoginUIBehavior : UIBehavior
{
    /// <summary>
    /// Fade played on NoticeLabel; Notice rewinds it before each play so a second message fades in
    /// again from the beginning.
    /// </summary>
    public UITweener TweenAlpha;
    public UILabel NoticeLabel;

    public UIInput PhoneInput;
    /// <summary>
    /// Cooldown button for requesting a code: disabled while it counts down, restored by its
    /// OnCountDownComplete handler.
    /// </summary>
    public CountDownButton RegistryTimeButton;

    public GameObject PhoneLoginPanel;

    public GameObject LoginMenuPanel;
    public GameObject LoginByPwdPanel;
    public GameObject SetPwdPanel;
    public UIInput SetPwdPhoneInput;

    private void OnEnable()
    {
        NoticeLabel.gameObject.SetActive(false);

        // Handler that stops the countdown, restores the idle label and re-enables the button; it
        // is assigned here so it also runs when a countdown started by OnBtnReqVerifyCode
        // finishes.
        RegistryTimeButton.OnCountDownComplete = () =>
        {
            RegistryTimeButton.Stop();
            RegistryTimeButton.ButtonLable.text = StrDictionary.GetStr(501);
            RegistryTimeButton.GetComponent<UIButton>().isEnabled = true;
        };
        // Invoking the handler at once puts the button in its idle, enabled state every time the
        // screen is enabled, even if it was disabled mid-countdown when the screen was last
        // hidden.
        RegistryTimeButton.OnCountDownComplete();

        var account = Singleton<PlayerLoginData>.instance.GetRecentAccount();

        // The menu appears only when no account is remembered; with a remembered account, Start
        // refreshes it and decides which panel comes next.
        LoginMenuPanel.SetActive(account == null);

        PhoneLoginPanel.SetActive(false);
        LoginByPwdPanel.SetActive(false);
        SetPwdPanel.SetActive(false);

        // Prefills the phone box with the number saved by the last successful code request.
        var phone = PlayerPrefs.GetString("LastLoginPhone", "");
        if (!string.IsNullOrEmpty(phone))
        {
            PhoneInput.value = phone;
        }

        // Registered here and removed in OnDisable, so OnPostLogin runs only while this screen is
        // enabled.
        EventManager.RegisterEventHandler<E_PostLogin>(OnPostLogin);
    }

    private void OnDisable()
    {
        EventManager.RemoveEventHandler<E_PostLogin>(OnPostLogin);
    }

    private void OnPostLogin(E_PostLogin evt)
    {
        EventManager.DispatchEvent(new E_HideRotateWaitingBox());
    }

    private void Start()
    {
        // A role already exists, so the automatic login below is skipped.
        if(Role.Instance!=null)
        {
            return;
        }
        var account = Singleton<PlayerLoginData>.instance.GetRecentAccount();
        if (account != null)
        {
            EventManager.DispatchEvent(new E_ShowRotateWaitingBox());
            // The first callback hides the waiting box and, for a nonzero code, shows a notice
            // whose confirmation quits the application; the second receives the refreshed openid
            // and openkey.
            DranetixLoginInterface.UpdateAccessToken(account.openid, account.openkey, "", (error) =>
            {
                EventManager.DispatchEvent(new E_HideRotateWaitingBox());
                if (error != 0)
                {
                    EventManager.DispatchEvent(new E_PopUpNotice($"帐号登录失败，原因：{GetError(error)}！", () =>
                    {
                        Application.Quit();
                    }));
                }
            }, (openid, openkey, verifiycard) =>
            {
                Singleton<LoginLogic>.instance.openId = openid;
                Singleton<LoginLogic>.instance.openKey = openkey;

                Singleton<PlayerLoginData>.instance.UpdateHistoryAccount(openid, openkey);

                // A guest account is sent to set a password instead of being logged in directly.
                if (account.guest)
                {
                    SetPwdPanel.SetActive(true);
                }
                else
                {
                    Login();
                }
            });
        }
    }

    public void OnBtnLoginByPwd()
    {
        LoginMenuPanel.SetActive(false);
        LoginByPwdPanel.SetActive(true);
    }

    public void OnBtnLoginByPhoneMenu()
    {
        LoginMenuPanel.SetActive(false);
        PhoneLoginPanel.SetActive(true);
    }

    /// <summary>
    /// Guest accounts go into the history with true as the third argument, while phone logins pass
    /// false.
    /// </summary>
    public void OnBtnGuestLogin()
    {
        DranetixLoginInterface.GuestLogin((error) =>
        {
            NoticeError(error);
        },(openid, openkey) =>
        {
            Singleton<LoginLogic>.instance.openId = openid;
            Singleton<LoginLogic>.instance.openKey = openkey;

            Singleton<PlayerLoginData>.instance.AddHistoryAccount(openid, openkey, true);

            Login();
        });
    }

    /// <summary>
    /// Uses the openId and openKey already held by LoginLogic, so a guest or phone login must have
    /// succeeded first; the phone and password come from the inputs passed in.
    /// </summary>
    public void OnBtnSetPwd(UIInput phone, UIInput pwd)
    {
        DranetixLoginInterface.SetPwd(Singleton<LoginLogic>.instance.openId, Singleton<LoginLogic>.instance.openKey, phone.value, pwd.value, (error) =>
        {
            NoticeError(error);
        }, (openid, openkey) =>
        {
            Notice("设置成功！");

            Singleton<LoginLogic>.instance.openId = openid;
            Singleton<LoginLogic>.instance.openKey = openkey;

            Singleton<PlayerLoginData>.instance.UpdateHistoryAccount(openid, openkey);
            // The second call is given false, the same flag that a phone login passes to
            // AddHistoryAccount.
            Singleton<PlayerLoginData>.instance.UpdateHistoryAccount(openid, false);

            Login();
        });
    }

    /// <summary>
    /// On error code 0 the number is saved for the next prefill, and the countdown starts with the
    /// button disabled.
    /// </summary>
    public void OnBtnReqVerifyCode(UIInput phone)
    {
        DranetixLoginInterface.ReqVerifyCode(phone.value, "", (error) =>
        {
            if (error == 0)
            {
                Notice("短信登录码发送成功");
                PlayerPrefs.SetString("LastLoginPhone", phone.value);
                RegistryTimeButton.Reset();
                RegistryTimeButton.Play();
                RegistryTimeButton.GetComponent<UIButton>().isEnabled = false;
            }
            // Runs for every result; NoticeError ignores 0, so on success only the message above
            // is shown.
            NoticeError(error);
        });
    }

    public void OnBtnLoginByPhone(UIInput phone, UIInput verifycode)
    {
        DranetixLoginInterface.LoginByVerifyCode(phone.value, verifycode.value, "", error =>
        {
            NoticeError(error);
        }, (openid, openkey, verifiycard) =>
        {
            Singleton<LoginLogic>.instance.openId = openid;
            Singleton<LoginLogic>.instance.openKey = openkey;

            Singleton<PlayerLoginData>.instance.AddHistoryAccount(openid, openkey, false);

            // When the code login came from the phone panel, the player goes on to set a password
            // with the phone box filled in and locked; otherwise Login runs directly.
            if(PhoneLoginPanel.activeSelf)
            {
                PhoneLoginPanel.SetActive(false);
                SetPwdPhoneInput.value = phone.value;
                SetPwdPhoneInput.enabled = false;
                SetPwdPanel.SetActive(true);
            }
            else
            {
                Login();
            }
        });
    }

    /// <summary>
    /// Each request shows the waiting box and each of its callbacks hides it again.
    /// </summary>
    public void Login()
    {
        EventManager.DispatchEvent(new E_ShowRotateWaitingBox());
        Singleton<LoginLogic>.instance.LoadRoleList(roleList =>
        {
            EventManager.DispatchEvent(new E_HideRotateWaitingBox());
            // No role yet, so the settings screen opens in create-role mode.
            if (roleList.Count==0)
            {
                PhoneLoginPanel.SetActive(false);
                SystemSettingUIBehavior.Show(true);
            }
            else
            {
                EventManager.DispatchEvent(new E_ShowRotateWaitingBox());
                // Logs in with the first role in the list, using its uuid and zone id; on success
                // the settings screen opens in its normal mode.
                Singleton<LoginLogic>.instance.Login(roleList[0].uuid, (int)roleList[0].zoneId, loginData =>
                {
                    EventManager.DispatchEvent(new E_HideRotateWaitingBox());
                    SystemSettingUIBehavior.Show(false);
                }, e =>
                {
                    EventManager.DispatchEvent(new E_HideRotateWaitingBox());
                    // Only InternerErrorException gets a popup, followed by
                    // E_StopContinueHandleError; any other exception just hides the waiting box.
                    if (e is InternerErrorException)
                    {
                        Utils.PopUpNotice("#539");
                        EventManager.DispatchEvent(new E_StopContinueHandleError());
                    }
                });
            }
        }, e =>
        {
            EventManager.DispatchEvent(new E_HideRotateWaitingBox());
            if (e is InternerErrorException)
            {
                Utils.PopUpNotice("#540");
                EventManager.DispatchEvent(new E_StopContinueHandleError());
            }
        });
    }

    #region 错误处理
    /// <summary>
    /// Maps a server error code to a message shown to the player; 404 is handled alongside the
    /// others, and any code not listed yields the unknown-error text.
    /// </summary>
    private string GetError(int error)
    {
        if (error == 10002)
        {
            return "手机号格式错误";
        }
        else if (error == 10004)
        {
            return "短信登录码发送失败";
        }
        else if (error == 10005)
        {
            return "短信登录码已发送";
        }
        else if (error == 10006)
        {
            return "帐号不存在";
        }
        else if (error == 10007)
        {
            return "登录码错误";
        }
        else if (error == 10008)
        {
            return "登录码过期";
        }
        else if (error == 10009)
        {
            return "操作失败";
        }
        else if (error == 10011)
        {
            return "错误的证件号码";
        }
        else if (error == 10012)
        {
            return "证件号码已被注册";
        }
        else if (error == 10013)
        {
            return "登录凭证过期";
        }
        else if (error == 10015)
        {
            return "今日请求登录码次数限制";
        }
        else if (error == 10016)
        {
            return "帐号请求登录码次数限制";
        }
        else if (error == 10017)
        {
            return "身份证名称号码不匹配";
        }
        else if (error == 10018)
        {
            return "该手机号已被注册，请直接登录";
        }
        else if (error == 10019)
        {
            return "密码错误";
        }
        else if (error == 404)
        {
            return "网络连接失败";
        }
        else
        {
            return "未知错误";
        }
    }

    /// <summary>
    /// Zero means success and shows nothing.
    /// </summary>
    private void NoticeError(int error)
    {
        if (error == 0)
        {
            return;
        }
        Notice(GetError(error));
    }
    #endregion

    private void Notice(string msg)
    {
        NoticeLabel.text = msg;
        NoticeLabel.gameObject.SetActive(true);
        // Updates the anchors of the child sprite so it follows the label after the text changes.
        NoticeLabel.GetComponentInChildren<UISprite>().ResetAndUpdateAnchors();
        TweenAlpha.ResetToBeginning();
        TweenAlpha.PlayForward();
    }
}
