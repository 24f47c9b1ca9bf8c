/*
 * Pre-level panel that shows the best score and lets the player toggle three booster images before
 * starting. A booster's selection lives only in its Image color: white means chosen, gray means
 * not, so Init resets all three to gray and Play reads the colors back to decide which stock to
 * spend. Play then forwards the stored entry type and extra value to the achievement panel and
 * tears down all UI. Init relies on the score text looked up in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameManager;
public class UIInterfacePanel : UIBasePanel
{
    /// <summary>
    /// Set in Awake, so Instance stays null until this panel has awoken, and a later panel would
    /// replace it.
    /// </summary>
    private static UIInterfacePanel instance;
    public bool PlayPass = false;

    private Button _J_Button_Exit;
    private Button _B_Button_Play;
    private Text bestSoresTxt;
    public Image item1, item2, item3;

    public static UIInterfacePanel Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        _J_Button_Exit = UIManager.Instance.FindGetChild(this.gameObject, "_J_Button_Exit").GetComponent<Button>();
        _J_Button_Exit.onClick.AddListener(() =>
        {
            UIManager.Instance.PopObject();
        });
        _B_Button_Play = UIManager.Instance.FindGetChild(this.gameObject, "_B_Button_Play").GetComponent<Button>();
        _B_Button_Play.onClick.AddListener(Play);
        bestSoresTxt = UIManager.Instance.FindGetChild(this.gameObject, "_T_Text_Best2").GetComponent<Text>();

        item1.GetComponent<Button>().onClick.AddListener(Item1Click);
        item2.GetComponent<Button>().onClick.AddListener(Item2Click);
        item3.GetComponent<Button>().onClick.AddListener(Item3Click);
    }

    /// <summary>
    /// Kept from Init only to be passed on unchanged in Play.
    /// </summary>
    GameEntry type;
    int extra;
    public void Init(GameEntry type, int extra)
    {
        this.type = type;
        this.extra = extra;

        // Concatenating with an empty string turns the score into its text form.
        bestSoresTxt.text = zenveLix.Cs.Singleton<GameContext>.Instance.tophighscore + "";

        item1.color = Color.gray;
        item2.color = Color.gray;
        item3.color = Color.gray;
    }

    void Play()
    {
        if(item1.color == Color.white)
        {
            ConfigManager.Instance.RemoveItem(0);
        }
        if (item2.color == Color.white)
        {
            ConfigManager.Instance.RemoveItem(1);
        }
        if (item3.color == Color.white)
        {
            ConfigManager.Instance.RemoveItem(2);
        }
        Scores.Instance.useDoubleItem = item3.color == Color.white;

        _AchievementPanel.Instance.Init(type, extra);
        if (item1.color == Color.white)
            GameContext.Instance.lives += 1;
        UIManager.Instance.DestoryAllUI();
    }

    void Item1Click()
    {
        // A second tap on a chosen booster only deselects it and leaves stock untouched.
        if(item1.color == Color.white)
        {
            item1.color = Color.gray;
            return;
        }
        // Selecting needs a positive count; with zero stock the shop is pushed on top instead and
        // this booster stays gray.
        if (ConfigManager.Instance.GetItemList()[0].count > 0)
        {
            item1.color = Color.white;
        }
        else
        {
            UIManager.Instance.PushObject(UI_Type._ShoppingPanel);
            UIShoppingPanelButton.Instance.SetItem();
        }
    }

    void Item2Click()
    {
        if (item2.color == Color.white)
        {
            item2.color = Color.gray;
            return;
        }
        if (ConfigManager.Instance.GetItemList()[1].count > 0)
        {
            item2.color = Color.white;
        }
        else
        {
            UIManager.Instance.PushObject(UI_Type._ShoppingPanel);
            UIShoppingPanelButton.Instance.SetItem();
        }
    }

    void Item3Click()
    {
        if (item3.color == Color.white)
        {
            item3.color = Color.gray;
            return;
        }
        if (ConfigManager.Instance.GetItemList()[2].count > 0)
        {
            item3.color = Color.white;
        }
        else
        {
            UIManager.Instance.PushObject(UI_Type._ShoppingPanel);
            UIShoppingPanelButton.Instance.SetItem();
        }
    }

    /// <summary>
    /// Only deactivates the object; selections and the stored level data stay as they were.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
