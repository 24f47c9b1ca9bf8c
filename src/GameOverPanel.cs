/*
 * Shows a game-over note whose title and text come from a task config through the language table,
 * then closes itself. It is entered through the UI stack, which pops it after 1.8 seconds, unless
 * the loading panel is showing; a tap on the panel pops it at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using zenveLix.Excel;

public class GameOverPanel : UIBasePanel
{
    public static GameOverPanel Instance;

    public Text title;
    public Text desc;
    public Button bg;

    void Awake()
    {
        Instance = this;
        GetComponent<Button>().onClick.AddListener(() =>
        {
            UIManager.Instance.PopObject();
        });
    }

    public void Init (TaskConfig config)
    {
        title.text = ConfigManager.Instance.GetLanguageText(config.title);
        desc.text = ConfigManager.Instance.GetLanguageText(config.description);
        gameObject.SetActive(true);
        gameObject.transform.SetSiblingIndex(-1);
    }

    public override void OnEnter(UI_Type uI_Type)
    {
        base.OnEnter(uI_Type);
if (UILoadingPanel.Instance != null && UILoadingPanel.Instance.gameObject.activeSelf)
{
    return;
}
        // The coroutine is started by name, so renaming Active quietly stops the auto-close.
        StartCoroutine("Active");
    }

    IEnumerator Active()
    {
        yield return new WaitForSeconds(1.8f);
        UIManager.Instance.PopObject();
    }
}
