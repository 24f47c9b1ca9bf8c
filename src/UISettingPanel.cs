/*
 * Drives the settings screen. On Start it finds its buttons and texts by child name, places the
 * sound and notification knobs to match GameContext, wires the language buttons, and hides any
 * language button that LanguageConfig does not mark as shown. The toggles switch on pointer
 * release rather than on click. Each switch flips the GameContext flag, moves the knob 170 units
 * right for off, and posts an analytics event. Exit and confirm both pop the panel from UIManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using zenveLix.Cs;
using zenveLix.Unity;

public class UISettingPanel : UIBasePanel
{

    //CLOSE
    Button _J_Button_Exit;

    //SETTINGGS
    Button setting_confirm_btn;
    Button setting_notification_btn;
    Button setting_sound_btn;

    //UItext Settings
    Text settingTitleTxt;
    Text settingSoundTxt;
    Text settingNotificationTxt;
    Text settingConfirmTxt;

    Text mainPlayTxt;
    Text mainPrivacyTxt;
    Text gamePlayTxt;

    GridLayoutGroup languageGrid;
    private int languageIndex;


    /// <summary>
    /// Each child is a language button; its object name is passed to TextUtils.ChangeLanguage and
    /// matched against LanguageData search names.
    /// </summary>
    public Transform fuckTable;

    /// <summary>
    /// Anchored positions of the two knobs in their on state, taken in Start before any offset is
    /// applied.
    /// </summary>
    private Vector2 soundInitPos;
    private Vector2 notiInitPos;

    /// <summary>
    /// Set by pressButton; releaseButton switches a toggle only when this is true.
    /// </summary>
    private bool isPressed;//this is for preventing issues from previous buttons;

    private Button firstChild;

    private Button secondChild;

    // Use this for initialization
    void Start()
    {
        _J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();

        setting_confirm_btn = UIManager.Instance.FindGetChild(gameObject, "_Start_Button_FIX").GetComponent<Button>();
        setting_notification_btn = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Not").GetComponent<Button>();
        setting_sound_btn = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Sound").GetComponent<Button>();

        // Must be read before InitialSettingUIText moves the knob; reading it afterwards would
        // build the off offset into the base position and shift the knob twice.
        soundInitPos = setting_sound_btn.GetComponent<RectTransform>().anchoredPosition;

        settingSoundTxt = UIManager.Instance.FindGetChild(gameObject, "_T_Text_Sou").GetComponent<Text>();
        settingNotificationTxt = UIManager.Instance.FindGetChild(gameObject, "_T_Text_Not").GetComponent<Text>();
        settingConfirmTxt = UIManager.Instance.FindGetChild(gameObject, "_F_Text_FIX").GetComponent<Text>();

        notiInitPos = setting_notification_btn.GetComponent<RectTransform>().anchoredPosition;

        languageGrid = UIManager.Instance.FindGetChild(gameObject, "Content").GetComponent<GridLayoutGroup>();
        _J_Button_Exit.onClick.AddListener(_J_Button_Exit_OnClick);
        setting_confirm_btn.onClick.AddListener(delegate ()
        {
            confirmSetting();
        });
        

        // Both toggles share the same down and up handlers; releaseButton tells them apart by
        // comparing the released object.
        EventTriggerListener.Get(setting_sound_btn.gameObject).onDown = pressButton;
        EventTriggerListener.Get(setting_sound_btn.gameObject).onUp = releaseButton;

        EventTriggerListener.Get(setting_notification_btn.gameObject).onDown = pressButton;
        EventTriggerListener.Get(setting_notification_btn.gameObject).onUp = releaseButton;

        InitialSettingUIText();
        // A C# foreach gives each pass its own loop variable, so each listener sends its own
        // button's name.
        foreach (Transform language in fuckTable)
        {
            language.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // Records that the player chose a language by hand, stored as 1 under the key
                // ManualSetLangage.
                PlayerPrefs.SetInt("ManualSetLangage",1);
                TextUtils.ChangeLanguage(language.name);
                AnalyticsCtrl.PostEvent("setting", "click", "languange_" + language.name);

            });
        }


        // Runs after the listeners are attached; hiding a button here does not remove its
        // listener.
        InitialLauangeUI();
    }


    void pressButton(GameObject gameObject)
    {
        isPressed = true;
    }

    /// <summary>
    /// Does nothing for a null or destroyed object or for a release before any press; a release on
    /// any other object matches neither branch.
    /// </summary>
    void releaseButton(GameObject gameObject)
    {
        if (gameObject && isPressed)
        {
            if (gameObject == setting_sound_btn.gameObject)
            {
                this.ChangeSoundSetting();
            }
            else if (gameObject == setting_notification_btn.gameObject)
            {
                this.ChangeNotificationSetting();
            }
        }

    }


    void InitialLauangeUI()
    {
        // For each button, the last languageDatas entry whose search name equals the object name
        // decides whether it is visible; a button with no matching entry is hidden. Example: a
        // child named chinese matches entry 1, whose show flag is true, so it stays active; a
        // child named french matches nothing and is deactivated.
        foreach (Transform transform in fuckTable)
        {
            int length = LanguageConfig.Instance.languageDatas.Length;

            bool isMatch = false;
            for (int i = 0; i < length; i++)
            {
                if (LanguageConfig.Instance.languageDatas[i].GetSearchName().Equals(transform.name))
                {

                    if (LanguageConfig.Instance.languageDatas[i].IsShowLanguage())
                    {
                        transform.gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.gameObject.SetActive(false);
                    }
                    isMatch = LanguageConfig.Instance.languageDatas[i].IsShowLanguage();
                }
            }

            // This final SetActive overrides the ones inside the loop, so only isMatch decides the
            // result.
            if (isMatch)
            {
                transform.gameObject.SetActive(true);

            }
            else
            {
                transform.gameObject.SetActive(false);
            }
        }

    }


    // Update is called once per frame
    void Update()
    {
    
    }

    private void _J_Button_Exit_OnClick()
    {
        UIManager.Instance.PopObject();
    }

    private void confirmSetting()
    {
        UIManager.Instance.PopObject();
    }


    void InitialSettingUIText()
    {

        InitialSettingUIStatus();
        InitialLanguageGroup();

    }

    void InitialSettingUIStatus()
    {
        // Off is shown by moving the knob 170 units right of the on position; on sits exactly at
        // the position taken in Start. Example: with soundInitPos (-85, 0) and sound off, the knob
        // goes to (85, 0).
        setting_sound_btn.GetComponent<RectTransform>().anchoredPosition = soundInitPos + (GameContext.Instance.soundon ? Vector2.zero : Vector2.right * 170);
        setting_notification_btn.GetComponent<RectTransform>().anchoredPosition = notiInitPos + (GameContext.Instance.notificationon ? Vector2.zero : Vector2.right * 170);
    }


    void InitialLanguageGroup()
    {

        var gridTransform = languageGrid.transform;
    }

    /// <summary>
    /// Flips GameContext.notificationon, moves the knob to match, then posts the new state as an
    /// analytics event.
    /// </summary>
    void ChangeNotificationSetting()
    {
        if (GameContext.Instance.notificationon)
        {
            var goPosition = setting_notification_btn.transform.localPosition;

            setting_notification_btn.GetComponent<RectTransform>().anchoredPosition= notiInitPos + Vector2.right * 170;
            GameContext.Instance.notificationon = false;

            AnalyticsCtrl.PostEvent("setting", "click", "notification_off");
        }
        else
        {
            Vector2 goPosition = setting_notification_btn.transform.position;

            setting_notification_btn.GetComponent<RectTransform>().anchoredPosition = notiInitPos; 
            GameContext.Instance.notificationon = true;


            AnalyticsCtrl.PostEvent("setting", "click", "notification_on");
        }
    }

    /// <summary>
    /// Follows the same pattern as notifications, but also stops all music when turned off and
    /// starts the m_main2 track when turned on.
    /// </summary>
    void ChangeSoundSetting()
    {
        if (GameContext.Instance.soundon)
        {
            var goPosition = setting_sound_btn.transform.localPosition;
            setting_sound_btn.GetComponent<RectTransform>().anchoredPosition = soundInitPos + Vector2.right * 170;

            GameContext.Instance.soundon = false;
            SoundManager.Instance.StopAllMusic();

            AnalyticsCtrl.PostEvent("setting", "click", "sound_off");
        }
        else
        {
            Vector3 goPosition = setting_sound_btn.transform.localPosition;
            setting_sound_btn.GetComponent<RectTransform>().anchoredPosition = soundInitPos;
            GameContext.Instance.soundon = true;
            SoundManager.Instance.PlayMusic("m_main2");

            AnalyticsCtrl.PostEvent("setting", "click", "sound_on");
        }
        Debug.Log("SETTT SOUND " + GameContext.Instance.soundon);
    }
}
