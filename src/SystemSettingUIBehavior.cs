/*
 * Runs the screen shown after login. Show passes a create-role flag, and OnShowImp first hides all
 * three panels and then uses the flag to open either the character form or the auto-login panel.
 * The character form builds random names from name tables and creates a role, while the settings
 * panel renames the role, sets system volume through two mirrored sliders and redeems codes.
 * OnPostLogin switches from the form to the auto-login panel, and the enter button either hides
 * the screen or asks for the tower scene, depending on whether that scene is already active.
 */
using System.Collections.Generic;
using System.Linq;
using hcore;
using UnityEngine;

public class SystemSettingUIBehavior : UIBehavior
{
    public UIInput NameInput;
    public UIToggle MaleToggle;
    public GameObject AutoLoginPanel;
    public GameObject SetInfoPanel;
    public GameObject SettingPanel;
    public UILabel EnterGameLabel;
    public UISlider SystemVolumnSlider;
    public UISlider SystemVolumnSlider1;
    public UILabel NameLabel;
    public UILabel NameLabel1;
    public UISelectedObjects CheckVersion;

    /// <summary>
    /// Last random name generated, used by OnSexChanged to tell whether the player has edited the
    /// box since.
    /// </summary>
    string preRandomName;

    public static void Show(bool createRole)
    {
        ShowUIImp<SystemSettingUIBehavior>(createRole);
    }

    protected override void OnShowImp(params object[] args)
    {
        // args[0] must be the bool passed by Show; any other type throws an invalid cast.
        var createRole = (bool)args[0];

        AutoLoginPanel.SetActive(false);
        SetInfoPanel.SetActive(false);
        SettingPanel.SetActive(false);

        if (RoleMagicTower.Instance != null && RoleMagicTower.Instance.IsInMagicTowerScene)
        {
            EnterGameLabel.text = "返回游戏";
        }
        else
        {
            EnterGameLabel.text = "进入游戏";
        }

        // The version-check object is active only when the variable equals 1; the default of -1
        // leaves it inactive.
        CheckVersion.active = VariableSystem.Get(VariableKey.VK_check_version, -1) == 1;

        // Both sliders start from the current volume; OnSystemVolumnSliderChanged writes back from
        // whichever one is active.
        SystemVolumnSlider.value = SoundManager.Instance.SystemVolumn;
        SystemVolumnSlider1.value = SoundManager.Instance.SystemVolumn;

        if (createRole)
        {
            SetInfoPanel.SetActive(true);
        }
        else
        {
            AutoLoginPanel.SetActive(true);
        }
    }

    private void OnEnable()
    {
        EventManager.RegisterEventHandler<E_PostLogin>(OnPostLogin);
    }

    private void OnDisable()
    {
        EventManager.RemoveEventHandler<E_PostLogin>(OnPostLogin);
    }

    private void OnPostLogin(E_PostLogin evt)
    {
        EventManager.DispatchEvent(new E_HideRotateWaitingBox());

        SetInfoPanel.SetActive(false);
        AutoLoginPanel.SetActive(true);
    }

    public void OnBtnSetInfo(UIInput name, UIToggle male)
    {
        if (Role.Instance == null)
        {
            EventManager.DispatchEvent(new E_ShowRotateWaitingBox());
            // The gender byte is 1 when the male toggle is on and 2 otherwise; only an error
            // callback is supplied here.
            Singleton<LoginLogic>.instance.createRole(name.value, (byte)(male.value ? 1 : 2), (byte)0, "", new List<int>(), new List<byte>(),
                e =>
                {
                    EventManager.DispatchEvent(new E_HideRotateWaitingBox());
                    if (e is InternerErrorException)
                    {
                        Utils.PopUpNotice("#537");
                        EventManager.DispatchEvent(new E_StopContinueHandleError());
                    }
                });
        }
    }

    /// <summary>
    /// Joins a random entry of type 1 with a random entry of type 3 for male or type 2 otherwise;
    /// the integer Random.Range excludes Count, so both lists must be non-empty.
    /// </summary>
    public void OnBtnRandomName()
    {
        var familyNames = Table_RandomName.getListByType(1);
        List<Table_RandomName> givenNames;
        if (MaleToggle.value)
        {
            givenNames = Table_RandomName.getListByType(3);
        }
        else
        {
            givenNames = Table_RandomName.getListByType(2);
        }

        NameInput.value = familyNames[UnityEngine.Random.Range(0, familyNames.Count)].Name;
        NameInput.value += givenNames[UnityEngine.Random.Range(0, givenNames.Count)].Name;

        preRandomName = NameInput.value;
    }

    /// <summary>
    /// Rerolls only while the box still holds the last random name, so a name the player typed
    /// survives a gender change.
    /// </summary>
    public void OnSexChanged()
    {
        if(preRandomName == NameInput.value)
        {
            OnBtnRandomName();
        }
    }

    public void OnBtnSetting()
    {
        NameLabel.text = Role.Instance.Name;
        NameLabel1.text = Role.Instance.Name;
        SettingPanel.SetActive(true);
        AutoLoginPanel.SetActive(false);
        CheckVersion.active = VariableSystem.Get(VariableKey.VK_check_version, -1) == 1;

    }

    public void OnBtnSetName()
    {
        // Input is capped at LogicConst.RoleNickMaxLength, an empty name is rejected before any
        // request, and on success both name labels refresh.
        EventManager.DispatchEvent(new E_ShowInputBox("#552", LogicConst.RoleNickMaxLength, name =>
        {
            if (string.IsNullOrEmpty(name))
            {
                Utils.CenterNotice("昵称不能为空哦亲~！");
                return;
            }
            RoleInfo.Instance.changeName(name, () =>
            {
                NameLabel.text = Role.Instance.Name;
                NameLabel1.text = Role.Instance.Name;
            }, null);
        }));
    }

    public void OnBtnHideSetting()
    {
        SettingPanel.SetActive(false);
        AutoLoginPanel.SetActive(true);
    }

    public void OnSystemVolumnSliderChanged()
    {
        // The active slider is the source; when the first one is hidden, the second one's value is
        // used.
        if(SystemVolumnSlider.gameObject.activeSelf)
        {
            SoundManager.Instance.SystemVolumn = SystemVolumnSlider.value;
        }
        else
        {
            SoundManager.Instance.SystemVolumn = SystemVolumnSlider1.value;
        }
    }

    public void OnBtnUseExchangeCode(UIInput code)
    {
        RoleInfo.Instance.useExchangeCode(code.value);
    }

    public void OnBtnQuitGame()
    {
        Application.Quit();
    }

    public void OnBtnEnterGame()
    {
        // Inside the tower scene this button just closes the screen; elsewhere it sends
        // MsgOpenMagicTowerScene through RoleScene.
        if(RoleMagicTower.Instance!=null && RoleMagicTower.Instance.IsInMagicTowerScene)
        {
            Hide();
        }
        else
        {
            RoleScene.Instance.sendSimulationMessage(new MsgOpenMagicTowerScene());
        }
    }
}
