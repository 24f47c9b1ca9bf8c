/*
 * Builds the achievements list. UISuccessPanel clones a template row once for each task from
 * ConfigManager and attaches an AchievementCell to each copy. It then reorders the rows so
 * claimable tasks come first and claimed ones last. Clicking a cell claims its coin reward when
 * the task is unlocked and not yet claimed, then saves the task and refreshes the row. The panel
 * also shows the icon of the next game to unlock.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Facebook.Unity;
using zenveLix.Cs.Data;
using zenveLix.Excel;
using zenveLix.Cs;
using zenveLix.Unity;

public class AchievementCell: MonoBehaviour, IPointerClickHandler
{
    Text txTitle;
    Text txDescrption;
    Text txCoin;
    Image imCoin;
    Transform progressBar;

    TaskConfig config;
    RectTransform rectTrans;

    /// <summary>
    /// Any exception thrown while finding children or registering texts is caught and ignored, and
    /// the fields assigned after the failing step stay unset.
    /// </summary>
    public void Init (TaskConfig config)
    {
       
        gameObject.AddComponent<ButtonScale>();
        rectTrans = GetComponent<RectTransform>();
        try
        {
            txTitle = transform.Find("_Award_MText1").GetComponent<Text>();
            txDescrption = transform.Find("_Award_Text").GetComponent<Text>();
            txCoin = transform.Find("_Gold_Text").GetComponent<Text>();


            imCoin = transform.Find("_Li").GetComponent<Image>();

            progressBar = transform.Find("_Sid1/_Sid12");
            
                this.config = config;
                // Title and description are passed to TextUtils.Resigter rather than being
                // assigned to the Text directly.
                TextUtils.Resigter(txTitle, config.title);
                TextUtils.Resigter(txDescrption, config.description);
                txCoin.text = "x " + config.reward;
            
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Claims the reward: marks the task as got, adds config.reward coins, plays feedback, saves
    /// the task through UpdateTask, and refreshes so the row moves to the end.
    /// </summary>
    void Daqian ()
    {
        config.got = true;
        GameContext.Instance.coin += config.reward;
        UIManager.Instance.ActiveDrawPanel("_UI_Picture/_Shopping/shou_5",false,false);
        SoundManager.Instance.PlayEffect("fx_spin_cash", false);
        ConfigManager.Instance.UpdateTask(config);
        Refresh();
    }

    public void Refresh ()
    {
        // The coin icon and amount are hidden once the reward is claimed; all child images stay
        // grey while the task is locked.
        imCoin.enabled = !config.got;
        txCoin.enabled = !config.got;

        var lst = GetComponentsInChildren<Image>();
        foreach (var im in lst)
        {
            im.color = config.unlocked ? Color.white : Color.gray;
        }


        if (config.unlocked)
        {
            txTitle.color = Color.white;
        }


        // Claimed rows go to the end of the parent; RefreshAll then pulls claimable rows to the
        // front.
        if(config.got)
        {
            rectTrans.SetAsLastSibling();
        }
    }

    public bool UnlockedAndNotGot ()
    {
        return config.unlocked && !config.got;
    }

    public void OnPointerClick (PointerEventData eventData)
    {
        // Both conditions are checked, so a locked or already claimed row ignores clicks and
        // cannot pay out twice.
        if (config.unlocked && !config.got)
        {
            Daqian();
        }
    }

    internal void SetAsFirst ()
    {
        rectTrans.SetAsFirstSibling();
    }
}

public class UISuccessPanel : UIBasePanel
{
    public static UISuccessPanel Instance;

    Button _J_Button_Exit;
    Button _AtPass;
    List<AchievementCell> cellList;
    GameObject cellObj;

    public Text progressText;
    public Image nextGameIcon;
    public Image nextGameIconBg;

    Text achivementLevelGotText;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        cellList = new List<AchievementCell>();
        _J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();
        _J_Button_Exit.onClick.AddListener(_J_Button_Exit_OnClick);

        _AtPass = UIManager.Instance.FindGetChild(gameObject, "_AtPass").GetComponent<Button>();
        _AtPass.onClick.AddListener(_AtPass_OnClick);

        cellObj = UIManager.Instance.FindGetChild(gameObject, "_ReceiveOne").gameObject;

        achivementLevelGotText = UIManager.Instance.FindGetChild(gameObject, "_T_Text_Sid").GetComponent<Text>();

        var lst = ConfigManager.Instance.GetTaskList();
        foreach (var taskConfig in lst)
        {
            // Each clone gets the template's parent and has its scale reset to one; the template
            // itself is destroyed once all rows exist.
            GameObject cellClone = GameObject.Instantiate(cellObj);
            cellClone.transform.parent = cellObj.transform.parent;
            cellClone.transform.localScale = Vector3.one;
            AchievementCell cell = cellClone.AddComponent<AchievementCell>();
            cell.Init(taskConfig);
            cellList.Add(cell);
        }
        Destroy(cellObj);
        RefreshAll();
    }

    public override void OnEnter(UI_Type uI_Type)
    {
        base.OnEnter(uI_Type);
        Show();
        // The cells are made in Start.
        if (cellList != null)
            RefreshAll();
    }

    public override void OnResume (UI_Type uI_Type)
    {
        base.OnResume(uI_Type);
    }

    public void Show()
    {

        int unlockedGameId = GameRandomManager.Instance.GetNextUnlockGame();

        // A result of -1 hides the progress text, the icon and its background, and returns early.
        if(unlockedGameId == -1)
        {
            progressText.enabled = false;
            nextGameIcon.enabled = false;
            nextGameIconBg.enabled = false;
            return;
        }

        string imageName = ConfigManager.Instance.GetGameInfo(unlockedGameId).name;
        // Loads the sprite from _UI_Picture/_DieNote, using the game's name from ConfigManager.
        nextGameIcon.sprite = Resources.Load<Sprite>("_UI_Picture/_DieNote/" + imageName);

        progressText.text = string.Empty;
    }

    public void RefreshAll ()
    {
        foreach (var cell in cellList)
        {
            cell.Refresh();
        }

        // Walking backwards while moving each claimable row to the front keeps those rows in list
        // order. Example: with rows A, B, C where A and C are claimable, C moves first, then A,
        // giving A, C, B.
        for (int i = cellList.Count - 1; i >= 0; i--)
        {
            if (cellList[i].UnlockedAndNotGot())
            {
                cellList[i].SetAsFirst();
            }
        }
    }

    private void _J_Button_Exit_OnClick()
    {
        UIManager.Instance.PopObject();
    }

    private void _AtPass_OnClick()
    {
    }
}
