/*
 * Practice-level list. Start clones a template icon button for each game from ConfigManager,
 * skipping ids outside 0..999, and keeps each clone's price button, four stars and icon in
 * dictionaries keyed by GameInfo. OnEnter and OnResume redraw from those maps: price tags hide for
 * bought games or when everything is unlocked, stars show once the price is hidden, and unbought
 * icons are greyed. Clicking an icon or its price buys the game if needed, then opens the
 * interface panel for it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using zenveLix.Excel;
using zenveLix.Unity;
using UnityEngine.EventSystems;



public class UI_DiePanel : UIBasePanel
{
    
    public GameObject _J_Button_Icon;

    /// <summary>
    /// Tint for the icons of games not yet bought; it can be set in the Inspector.
    /// </summary>
    public Color greyColor;


    private List<GameInfo> gameInfoList;


    //item的集合
    private GameObject Content;

    private Button _J_Button_Exit;

    private int _ShowTime;//显示关卡的页数

    private Scrollbar noteScrollbar;

    private Dictionary<GameInfo, GameObject> gamePriceDict;
    private Dictionary<GameInfo, GameObject[]> starDict;
    private Dictionary<GameInfo, Image> iconDict;
    void Start()
    {
        gamePriceDict = new Dictionary<GameInfo, GameObject>();
        starDict = new Dictionary<GameInfo, GameObject[]>();
        iconDict = new Dictionary<GameInfo, Image>();
        gameInfoList = ConfigManager.Instance.GetGameInfoList();

        _J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();
        Content = UIManager.Instance.FindGetChild(gameObject, "Content").gameObject;
        _J_Button_Exit.onClick.AddListener(_J_Button_Exit_OnClick);
        noteScrollbar = UIManager.Instance.FindGetChild(gameObject, "Scrollbar_vertical").GetComponent<Scrollbar>();
        noteScrollbar.size = 0;
        PassInit();
    }

    // Update is called once per frame
    void Update()
    {
        if (noteScrollbar != null)
        {
            // Rewritten every frame, so the handle stays at 0.105 of the track.
            noteScrollbar.size = 0.105f;
        }
    }

    public override void OnResume(UI_Type uI_Type)
    {
        base.OnResume(uI_Type);
        RefreshAll();
    }

    public override void OnEnter(UI_Type uI_Type)
    {
        base.OnEnter(uI_Type);
        foreach (GameInfo gInfo in gamePriceDict.Keys)
        {
            // A price tag shows only for unbought games; UnlockAll then hides every tag.
            gamePriceDict[gInfo].SetActive(!gInfo.buyPractice);
        }
        if (ConfigManager.Instance.UnlockAll())
        {
            foreach (GameObject price in gamePriceDict.Values)
            {
                price.SetActive(false);
            }
        }
        RefreshAll();

    }



    private void RefreshAll()
    {
        foreach (GameInfo gInfo in starDict.Keys)
        {
            // Stars show exactly when the price tag is hidden, so gamePriceDict must be updated
            // before this runs.
            starDict[gInfo][0].transform.parent.gameObject.SetActive(!gamePriceDict[gInfo].activeSelf);
        }
        foreach (GameInfo gInfo in starDict.Keys)
        {
            // MaxLevel_<name> holds the highest solved level index. The default of -1 greys all
            // four stars, 0 lights one and 3 lights all four.
            int maxSolveLevel = PlayerPrefs.GetInt("MaxLevel_" + gInfo.name, -1);
            for (int i = 0; i < 4; i++)
            {
                if (i <= maxSolveLevel)
                {
                    starDict[gInfo][i].GetComponent<Image>().color = Color.white;
                }
                else
                {
                    starDict[gInfo][i].GetComponent<Image>().color = Color.gray;
                }
            }
        }
        foreach (GameInfo gInfo in iconDict.Keys)
        {
            iconDict[gInfo].color = (gInfo.buyPractice) ? Color.white : greyColor;
        }
    }
    

    //初始化列表
    private void PassInit()
    {
        //初始值
        for (int i = 0; i < gameInfoList.Count; i++)
        {
            //过滤离谱的数据
            if (gameInfoList[i].id < 0 || gameInfoList[i].id > 999)
            {
                continue;
            }
            GameObject btnClone = Instantiate(_J_Button_Icon);
            btnClone.transform.SetParent(Content.transform);
            btnClone.transform.localScale = Vector3.one;
            //icon
            btnClone.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("_UI_Picture/_DieNote/" + gameInfoList[i].name);
            btnClone.name = gameInfoList[i].name;
            iconDict.Add(gameInfoList[i], btnClone.transform.GetComponent<Image>());
            //price
            btnClone.transform.Find("_Gold").GetComponent<Button>().onClick.AddListener(_J_Button_Icon_OnClick);
            btnClone.transform.Find("_Gold/Text").GetComponent<Text>().text = gameInfoList[i].price + "";
            gamePriceDict.Add(gameInfoList[i], btnClone.transform.Find("_Gold").gameObject);

            //stars
            GameObject[] stars = new GameObject[4];
            for (int j = 0; j < stars.Length; j++)
            {
                stars[j] = btnClone.transform.Find("_Star/_Star (" + (j + 1) + ")").gameObject;
            }
            starDict.Add(gameInfoList[i], stars);

            btnClone.transform.Find("_Gold").gameObject.SetActive(!gameInfoList[i].buyPractice);
            btnClone.transform.Find("_Gold").name = gameInfoList[i].name;
            btnClone.GetComponent<Button>().onClick.AddListener(_J_Button_Icon_OnClick);
            btnClone.SetActive(true);
        }
        // Hides the template after cloning; each clone was activated on its own.
        _J_Button_Icon.SetActive(false);
    }



    private void _J_Button_Icon_OnClick()
    {
        // Finds the game whose name matches the clicked object; both the icon clone and its price
        // child carry that name.
        GameObject btnClone = EventSystem.current.currentSelectedGameObject;
        GameInfo selectedGame = null;
        foreach (GameInfo gi in ConfigManager.Instance.GetGameInfoList())
        {
            if (gi.name.Equals(btnClone.name))
            {
                selectedGame = gi;
                break;
            }
        }
        if (selectedGame == null) return;
        //这些游戏没有购买。
        if (!selectedGame.buyPractice && !(ConfigManager.Instance.UnlockAll()))
        {
            // Only unbought games with UnlockAll off reach this point. For example, a price of 100
            // with 80 coins opens the shop and returns without starting the game.
            if (GameContext.Instance.coin < selectedGame.price)
            {
                UIManager.Instance.PushObject(UI_Type._ShoppingPanel);
                return;
            }
            else
            {
                GameContext.Instance.coin = GameContext.Instance.coin - selectedGame.price;
                selectedGame.buyPractice = true;
                gamePriceDict[selectedGame].SetActive(false);
                ConfigManager.Instance.UpGameInfo(selectedGame);
                RefreshAll();
            }
        }

        // Once the game is owned or just bought, stores its name and opens the interface panel
        // with GameEntry.Note for that game's kind.
        UIManager.Instance.PassName = btnClone.gameObject.name;
        GameManager.Instance.useTestGame = false;
        UIInterfacePanel.Instance.Init(GameManager.GameEntry.Note, ConfigManager.Instance.GetKindFromName(btnClone.gameObject.name));
        UIManager.Instance.PushObject(UI_Type._InterfacePanel);
    }

    private void _J_Button_Exit_OnClick()
    {
        UIManager.Instance.PopObject();
    }

}
