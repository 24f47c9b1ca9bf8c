/*
 * Keeps a stack of UI panels, each a direct child of this object that is matched to a UI_Type by
 * GameObject name. Awake creates the list and the stack, and Start fills the list with the
 * children. InitialPanels then switches every panel on and off once and opens the play panel as
 * the first stack entry. PushObject pauses the current top panel, then activates and enters the
 * new one. PopObject, driven by Escape, either opens the exit panel, toggles the quit panel during
 * play, or exits the top panel and resumes the one below it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面管理器
/// </summary>
public class UIManager : UIBasePanel
{
    private static UIManager instance;
    public bool IsPass = false;
    public string PassName = string.Empty;
    public bool IsExitPass = false;
    public bool IsQuit = false;
    public bool IsDownEsc = false;
    public bool LevelDev = false;
    public int Index = 0;
    public string Prepath;
    /// <summary>
    /// Filled in Start with the direct children in hierarchy order; lookups take the first child
    /// whose name matches.
    /// </summary>
    public List<GameObject> prefabsPanel;
    /// <summary>
    /// The top entry is the panel currently in front; PushObject and PopObject keep panel callbacks
    /// in step with it.
    /// </summary>
    public Stack<UI_Type> uiStack;
    string[] uinames = new string[] { "_AchievementPanel", "_BagPanel", "_DieNotePanel", "_DrawPanel", "_EverydayLoginPanel", "_ExitPanel", "_GameOverPanel", "_GamePanel", "_InterfacePanel", "_PlayPanel", "_QuitPanel", "_RatePanel", "_SettingPanel", "_ShoppingPanel", "_SuccessJJPanel", "_UnlockPanel", "_VideoPanel" };

    /// <summary>
    /// 单例
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }
    void Awake()
    {
        // Awake assigns the scene object, so later Instance calls return it instead of
        // constructing one.
        instance = this;
        prefabsPanel = new List<GameObject>();
        uiStack = new Stack<UI_Type>();

    }
    /// <summary>
    /// 获取并激活界面
    /// </summary>
    /// <param name="uI_Type"></param>
    /// <returns></returns>
    public GameObject GetSingleUI(UI_Type uI_Type)
    {
        // Activating the found panel is a side effect of every lookup, so PushObject and PopObject
        // also make the panel visible; returns null when no child has that name.
        for (int i = 0; i < prefabsPanel.Count; i++)
        {
            if (prefabsPanel[i].name == uI_Type.Name)
            {
                prefabsPanel[i].SetActive(true);
                return prefabsPanel[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 递归查找子物体
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="childName"></param>
    /// <returns></returns>
    public Transform FindGetChild(GameObject parent, string childName)
    {
        // Depth-first search that checks the parent before its children; the first match in child
        // order wins.
        Transform result = null;
        if (parent.name == childName)
        {
            return parent.transform;
        }
        if (parent.transform.childCount < 1)
        {
            return null;
        }

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            Transform children = parent.transform.GetChild(i).transform;

            result = FindGetChild(children.gameObject, childName);
            if (result != null) break;

        }

        return result;

    }
    /// <summary>
    /// 递归查找子物体
    /// </summary>
    /// <param name="uI_Type"></param>
    /// <param name="childName"></param>
    /// <returns></returns>
    public Transform FindGetChild(UI_Type uI_Type, string childName)
    {
        Transform result = null;
        // Starts at the direct child named after the type, then searches its subtree exactly as
        // the GameObject overload does.
        if (transform.Find(uI_Type.Name).gameObject.name == childName)
        {
            return transform.Find(uI_Type.Name).gameObject.transform;
        }
        if (transform.Find(uI_Type.Name).gameObject.transform.childCount < 1)
        {
            return null;
        }

        for (int i = 0; i < transform.Find(uI_Type.Name).gameObject.transform.childCount; i++)
        {
            Transform children = transform.Find(uI_Type.Name).gameObject.transform.GetChild(i).transform;

            result = FindGetChild(children.gameObject, childName);
            if (result != null) break;

        }

        return result;

    }

    /// <summary>
    /// Only hides the panels; uiStack is left unchanged.
    /// </summary>
    public void DestoryAllUI()
    {
        for (int i = 0; i < prefabsPanel.Count; i++)
        {
            prefabsPanel[i].gameObject.SetActive(false);
        }
    }
    public void DestoryUI(UI_Type uI_Type)
    {
        for (int i = 0; i < prefabsPanel.Count; i++)
        {
            if (prefabsPanel[i].name == uI_Type.Name)
            {
                prefabsPanel[i].SetActive(false);
                return;
            }
        }
    }
    public void PushObject(UI_Type uI_Type)
    {
        // The panel being covered gets OnPause before the new type is pushed.
        if (uiStack.Count > 0)
        {
            GameObject previous = GetSingleUI(uiStack.Peek());
            previous.GetComponent<UIBasePanel>().OnPause(uiStack.Peek());
        }
        // Pushing first means the new panel is already the top when its OnEnter runs.
        uiStack.Push(uI_Type);
        GameObject current = GetSingleUI(uI_Type);
        current.GetComponent<UIBasePanel>().OnEnter(uI_Type);
    }
    public UI_Type GetPeek()
    {
        if (uiStack != null)
            if (uiStack.Count > 0)
            {
                return uiStack.Peek();
            }
        return null;
    }
    public void PopObject()
    {
        if (uiStack.Count == 0) return;
        // The last panel is never popped: Escape on it pushes the exit panel, so the stack grows
        // from 1 to 2.
        if(uiStack.Count == 1)
        {
            PushObject(UI_Type._ExitPanel);
            return;
        }
        // While a game is playing, Escape toggles the quit panel instead of popping, unless the
        // game over panel is on top.
        if (GameManager.Instance.IsPlaying()&& GetPeek()!= UI_Type._GameOverPanel)
        {
           PauseGame();
            return;
        }
        if (uiStack.Count > 0)
        {
     
            // The popped panel gets OnExit, then the panel now on top gets OnResume.
            UI_Type uI_Type = uiStack.Pop();
            GetSingleUI(uI_Type).GetComponent<UIBasePanel>().OnExit(uI_Type);
        }
        if (uiStack.Count > 0)
        {
         
            UI_Type uI_Type = uiStack.Peek();
            GameObject current = GetSingleUI(uI_Type);
            current.GetComponent<UIBasePanel>().OnResume(uI_Type);
        }
     
    }

    public void ActiveDrawPanel(string path,bool IsScale = false,bool IsActive = false)
    {
        PushObject(UI_Type._DrawPanel);
        Transform award;
        // IsScale shrinks the icon by a fixed factor and leaves ling's scale as it was; otherwise
        // both are reset to unit scale.
        if (IsScale)
        {
            Transform icon;
            Transform ling;
            award = FindGetChild(UI_Type._DrawPanel, "_A_Award");
            icon = FindGetChild(UI_Type._DrawPanel, "_Icon");
            ling = FindGetChild(UI_Type._DrawPanel, "_B_Ling");
            icon.gameObject.SetActive(true);
            ling.gameObject.SetActive(true);
            icon.transform.localScale = new Vector3(0.5707825f, 0.5707825f, 0.5707825f);

        }
        else
        {
            Transform icon;
            Transform ling;
            award = FindGetChild(UI_Type._DrawPanel, "_A_Award");
            icon = FindGetChild(UI_Type._DrawPanel, "_Icon");
            ling = FindGetChild(UI_Type._DrawPanel, "_B_Ling");
            icon.gameObject.SetActive(true);
            ling.gameObject.SetActive(true);
            ling.transform.localScale = new Vector3(1, 1, 1);
            icon.transform.localScale = new Vector3(1, 1, 1);

        }

        // IsActive shows the award with the money sprite and starts the draw panel's Animator;
        // this branch schedules no automatic close.
        if (IsActive)
        {
            Transform money = FindGetChild(UI_Type._DrawPanel, "_Money");
            Transform icon = FindGetChild(UI_Type._DrawPanel, "_Icon");
            icon.gameObject.SetActive(false);
            award.gameObject.SetActive(true);
            Transform drawPanel = FindGetChild(gameObject, "_DrawPanel");
            drawPanel.GetComponent<Animator>().enabled = true;
            money.GetComponent<Image>().sprite = Resources.Load(path, typeof(Sprite)) as Sprite;


        }
        else
        {
            // The literal "Null" keeps the icon's current sprite.
            if (path!="Null")
            FindGetChild(UI_Type._DrawPanel, "_Icon").GetComponent<Image>().sprite = Resources.Load(path, typeof(Sprite)) as Sprite;

            // Sizes the icon to its sprite's pixel rect, e.g. a 128x64 sprite gives a 128x64
            // sizeDelta.
            FindGetChild(UI_Type._DrawPanel, "_Icon").GetComponent<RectTransform>().sizeDelta = FindGetChild(UI_Type._DrawPanel, "_Icon").GetComponent<Image>().sprite.rect.size;
            StartCoroutine(Active());


        }

    }
    IEnumerator Active()
    {
        yield return new WaitForSeconds(0.5f);

        // Goes through the same rules as an Escape press.
        PopObject();

    }

    public void PauseGame()
    {
        // Toggle: an open quit panel resumes the game and hides; a closed one pauses the game and
        // shows.
        if (QuitPanel.gameObject.activeSelf)
        {
            GameManager.Instance.Resume();
            QuitPanel.gameObject.SetActive(false);
        }
        else
        {
            GameManager.Instance.Pause();
            QuitPanel.gameObject.SetActive(true);
            QuitPanel.SetSiblingIndex(-1);
        }
    }
    /// <summary>
    /// Both are cached in Start by searching the whole hierarchy under this object.
    /// </summary>
    Transform QuitPanel;
    Transform PlayPanel;
    void Start()
    {
        Instance.IsQuit = false;
        QuitPanel = Instance.FindGetChild(gameObject, "_QuitPanel");
        PlayPanel = Instance.FindGetChild(gameObject, "_PlayPanel");
        for (int i = 0; i < transform.childCount; i++)
            Instance.prefabsPanel.Add(transform.GetChild(i).gameObject);
        StartCoroutine(InitialPanels());

    }
    IEnumerator InitialPanels()
    {
        yield return new WaitForSeconds(0.2f);

        // Creates the SDK object only when none exists yet.
        if (SDKManager.Instance == null)
        {
            Instantiate(Resources.Load<GameObject>("_SDK"));
        }
        // Every panel is active while the loading scene is created and, 0.3 s later, the UI text
        // is set up.
        foreach (Transform transform in this.transform)
        {
            transform.gameObject.SetActive(true);
        }
        Instantiate(Resources.Load<GameObject>("_LoadGameScene"));
        yield return new WaitForSeconds(0.3f);
        Changementdelangue.Instance.InitialSettingUIText();
        foreach (Transform transform in this.transform)
        {
            if (transform.gameObject != this.gameObject)
                transform.gameObject.SetActive(false);
        }
        // The stack is empty here, so no OnPause is called; the play panel becomes the bottom
        // entry.
        PushObject(UI_Type._PlayPanel);
        UILoadingPanel.AreYouOK = true;


    }

    void Update()
    {
        // Escape handling is entirely in PopObject.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PopObject();
            return;
        }
    }
}
