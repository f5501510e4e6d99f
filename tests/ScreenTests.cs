/*
 * Exercises the login and settings screens by calling their button handlers directly, then polling
 * with World.Until until the asynchronous replies show in labels, panels and singletons. Most
 * tests first clear any logged-in role so the screens behave as on a fresh start.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using hcore;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>As at a fresh start: no role logged in yet.</summary>
    static void NoRole()
    {
        if (Settings() != null) Settings().Hide();
        // Clears Role's private static instance field so Role.Instance reads null; later waits on
        // Role.Instance != null depend on this.
        typeof(Role).GetField("s_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    static SystemSettingUIBehavior Settings()
    {
        return UnityEngine.Object.FindAll<SystemSettingUIBehavior>().FirstOrDefault(s => s.gameObject.activeSelf);
    }

    static UIInput Input(string value)
    {
        UIInput input = new GameObject("input").AddComponent<UIInput>();
        input.value = value;
        return input;
    }

    [Fact]
    public void GuestCreatesARoleWithARandomNameAndEntersTheGame()
    {
        World.Start();
        NoRole();
        Host.LoginScreen.OnBtnGuestLogin();
        Assert.True(World.Until(() => Settings() != null && Settings().SetInfoPanel.activeSelf));
        Assert.True(Singleton<PlayerLoginData>.instance.GetRecentAccount().guest);
        SystemSettingUIBehavior set = Settings();
        set.MaleToggle.value = true;
        set.OnBtnRandomName();
        // The random name is one surname from a set of three and one given name from a set of two
        // that depends on the sex toggle; changing sex picks a new name.
        Assert.Matches("^[张王李][强伟]$", set.NameInput.value);
        set.MaleToggle.value = false;
        set.OnSexChanged();
        Assert.Matches("^[张王李][丽娜]$", set.NameInput.value);
        // Four hex digits from a new GUID make the name differ between runs.
        set.NameInput.value = "访客" + Guid.NewGuid().ToString("N").Substring(0, 4);
        set.OnBtnSetInfo(set.NameInput, set.MaleToggle);
        Assert.True(World.Until(() => Role.Instance != null && set.AutoLoginPanel.activeSelf));
        Assert.Equal((set.NameInput.value, (byte)2), (Role.Instance.Name, Role.Instance.Gender));
        Assert.False(set.SetInfoPanel.activeSelf);
        set.OnBtnEnterGame();
        Assert.True(RoleMagicTower.Instance.IsInMagicTowerScene);
        SystemSettingUIBehavior.Show(false);
        // Reopening the settings once in the game relabels the enter button, and pressing it again
        // just hides the screen.
        Assert.Equal("返回游戏", set.EnterGameLabel.text);
        set.OnBtnEnterGame();
        Assert.False(set.gameObject.activeSelf);
    }

    [Fact]
    public void PhoneCodeLoginWithCountdownErrorsAndPassword()
    {
        World.Start();
        NoRole();
        PrivateLoginUIBehavior login = Host.LoginScreen;
        login.OnBtnLoginByPhoneMenu();
        login.PhoneInput.value = "123";
        login.OnBtnReqVerifyCode(login.PhoneInput);
        Assert.True(World.Until(() => login.NoticeLabel.text == "手机号格式错误"));

        string phone = "138" + new System.Random().Next(10000000, 99999999);
        login.PhoneInput.value = phone;
        // The sent code is printed to the console, so it is captured here and pulled out with the
        // regex.
        string sms = World.Output(() => login.OnBtnReqVerifyCode(login.PhoneInput), o => login.NoticeLabel.text == "短信登录码发送成功");
        string code = Regex.Match(sms, "login code for " + phone + ": (\\d+)").Groups[1].Value;
        Assert.False(login.RegistryTimeButton.GetComponent<UIButton>().isEnabled);
        Loop.RunFrame();
        // One frame after sending, the button is disabled and shows a 60 s countdown, and the
        // phone is remembered in PlayerPrefs.
        Assert.Equal("60s", login.RegistryTimeButton.ButtonLable.text);
        Assert.Equal(phone, PlayerPrefs.GetString("LastLoginPhone", ""));
        login.OnBtnReqVerifyCode(login.PhoneInput);
        Assert.True(World.Until(() => login.NoticeLabel.text == "短信登录码已发送"));
        // 61 × 30 frames is 61 s at 30 frames per second, one second past the countdown, after
        // which the button is enabled and relabelled.
        for (int i = 0; i < 61 * 30; i++) Loop.RunFrame();
        Assert.True(login.RegistryTimeButton.GetComponent<UIButton>().isEnabled);
        Assert.Equal("获取登录码", login.RegistryTimeButton.ButtonLable.text);

        login.OnBtnLoginByPhone(login.PhoneInput, Input("000000"));
        Assert.True(World.Until(() => login.NoticeLabel.text == "登录码错误"));
        login.OnBtnLoginByPhone(login.PhoneInput, Input(code));
        Assert.True(World.Until(() => login.SetPwdPanel.activeSelf));
        // After a correct code the set-password panel shows the phone locked in its field and
        // hides the phone login panel.
        Assert.Equal((phone, false, false), (login.SetPwdPhoneInput.value, login.SetPwdPhoneInput.enabled, login.PhoneLoginPanel.activeSelf));
        Assert.False(Singleton<PlayerLoginData>.instance.GetRecentAccount().guest);

        // A three-character password fails and secret1 succeeds; the new open key is then saved in
        // the recent account.
        login.OnBtnSetPwd(login.SetPwdPhoneInput, Input("123"));
        Assert.True(World.Until(() => login.NoticeLabel.text == "操作失败"));
        login.OnBtnSetPwd(login.SetPwdPhoneInput, Input("secret1"));
        Assert.True(World.Until(() => login.NoticeLabel.text == "设置成功！" && Settings() != null && Settings().SetInfoPanel.activeSelf));
        Assert.Equal(Singleton<LoginLogic>.instance.openKey, Singleton<PlayerLoginData>.instance.GetRecentAccount().openkey);
    }

    [Fact]
    public void TheRecentAccountLogsInOnStartAndABadOneQuits()
    {
        World.Start();
        NoRole();
        string openId = null, openKey = null;
        // Gets a fresh guest id and key, stores them as the recent account, then a new login
        // screen logs in on its own without showing its menu.
        DranetixLoginInterface.GuestLogin(e => { }, (id, key) => { openId = id; openKey = key; });
        Assert.True(World.Until(() => openId != null));
        Singleton<PlayerLoginData>.instance.AddHistoryAccount(openId, openKey, false);
        var screen = new GameObject("login").AddComponent<PrivateLoginUIBehavior>();
        Assert.False(screen.LoginMenuPanel.activeSelf);
        Assert.True(World.Until(() => Settings() != null && Settings().SetInfoPanel.activeSelf && Singleton<LoginLogic>.instance.openId == openId));
        // The stored key no longer equals the one first issued, so logging in replaced it.
        Assert.NotEqual(openKey, Singleton<PlayerLoginData>.instance.GetRecentAccount().openkey);

        Singleton<PlayerLoginData>.instance.AddHistoryAccount("nobody", "x", true);
        // An unknown recent account fails, prints the reason and asks the application to quit; the
        // flag is reset so later tests run normally.
        string log = World.Output(() => new GameObject("login2").AddComponent<PrivateLoginUIBehavior>(), o => Application.isQuitting);
        Application.isQuitting = false;
        Assert.Contains("帐号登录失败，原因：帐号不存在！", log);
    }

    [Fact]
    public void SettingsRenameVolumeExchangeCodeAndQuit()
    {
        Role role = World.Login("test61");
        SystemSettingUIBehavior.Show(false);
        SystemSettingUIBehavior set = Settings();
        Assert.True(set.AutoLoginPanel.activeSelf);
        set.OnBtnSetting();
        Assert.Equal(("test61", true, false), (set.NameLabel.text, set.SettingPanel.activeSelf, set.AutoLoginPanel.activeSelf));

        TextReader stdin = System.Console.In;
        // OnBtnSetName reads stdin: the empty first line gives the empty-name error and the second
        // call renames to the next line; the real stdin is restored in any case.
        System.Console.SetIn(new StringReader("\n新名61\n"));
        try
        {
            Assert.Contains("昵称不能为空", World.Output(set.OnBtnSetName, o => true));
            set.OnBtnSetName();
        }
        finally
        {
            System.Console.SetIn(stdin);
        }
        Assert.Equal(("新名61", "新名61", "新名61"), (role.Name, set.NameLabel.text, set.NameLabel1.text));

        set.SystemVolumnSlider.value = 0.3f;
        set.OnSystemVolumnSliderChanged();
        Assert.Equal(0.3f, SoundManager.Instance.SystemVolumn);
        set.SystemVolumnSlider.gameObject.SetActive(false);
        set.SystemVolumnSlider1.value = 0.6f;
        set.OnSystemVolumnSliderChanged();
        Assert.Equal(0.6f, SoundManager.Instance.SystemVolumn);

        string code = null;
        role.handleCmd("makecode 401000001", c => code = c);
        // Redeeming this code adds a pet item to the package.
        set.OnBtnUseExchangeCode(Input(code));
        Assert.Contains(RolePackage.Instance.getAllItems(), i => i is ItemPet);

        set.OnBtnHideSetting();
        Assert.True(set.AutoLoginPanel.activeSelf);
        set.OnBtnQuitGame();
        Assert.True(Application.isQuitting);
        Application.isQuitting = false;
    }
}
