/*
 * Lets the player pick one of two special games. The background button pops the panel. Each choice
 * opens the achievement panel for game 1000 or 1001, then clears all UI. A finger hint shows until
 * any choice has been made once, which is remembered in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpecialGamePanel : UIBasePanel
{
    public static int islandIndex = 0;

    public Image finger;
    public Button bg;
    public Button btn1;
    public Button btn2;

    static UnityEngine.Events.UnityAction li;

    private void Start()
    {
        bg.onClick.AddListener(() =>
        {
            UIManager.Instance.PopObject();
        });

        btn1.onClick.AddListener(() =>
        {
            PressBtn(0);
        });

        btn2.onClick.AddListener(() =>
        {
            PressBtn(1);
        });
    }

    public override void OnEnter(UI_Type uI_Type)
    {
        base.OnEnter(uI_Type);
        UpdateFinger();
    }

    public override void OnResume(UI_Type uI_Type)
    {
        base.OnResume(uI_Type);
        UpdateFinger();
    }

    void UpdateFinger()
    {
        // The key reads 0 when it is absent, so a first visit shows the hint.
        finger.enabled = PlayerPrefs.GetInt("SpecialGameFinger", 0) == 0;
    }

    void PressBtn(int i)
    {
        PlayerPrefs.SetInt("SpecialGameFinger", 1);
        _AchievementPanel.Instance.Init(GameManager.GameEntry.Special, 1000 + i);
        UIManager.Instance.DestoryAllUI();
    }
}
