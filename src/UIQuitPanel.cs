/*
 * A quit-confirmation panel shown over a paused game. Continue resumes the game and hides the
 * panel. Yes stops the game and hides the game UI and the sibling _AchievementPanel. It then
 * unwinds the UIManager stack to a panel chosen by that achievement panel's entry type, and
 * restarts the main music.
 */
using UnityEngine;
using UnityEngine.UI;
using zW.Unity;
using zW.Cs;
using UnityEngine.EventSystems;

public class UIQuitPanel : UIBasePanel
{
    private EventSystem eventsystem;
    private GraphicRaycaster RaycastInCanvas;
    private Button _J_Button_Exit;

    private _AchievementPanel _Achievement;

	private Button _J_Button_Yes;

    // Use this for initialization
    void Start()
    {
        RaycastInCanvas = GameObject.Find("Canvas").GetComponent<GraphicRaycaster>();
        // Found as a sibling by name. The Yes handler reads its type, so it must exist before Yes
        // is clicked.
        _Achievement = transform.parent.Find("_AchievementPanel").GetComponent<_AchievementPanel>();
		_J_Button_Yes = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Yes").GetComponent<Button>();
		_J_Button_Yes.onClick.AddListener(_J_Button_Yes_OnClick);
		_J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();
        _J_Button_Exit.onClick.AddListener(_J_Button_Exit_OnClick);
    }

    private void _J_Button_Exit_OnClick()//继续玩
    {
		AnalyticsCtrl.PostEvent("pause", "click", "continue");
		GameManager.Instance.Resume();
		gameObject.SetActive(false);
    }

    private void _J_Button_Yes_OnClick()
    {
		AnalyticsCtrl.PostEvent("pause", "click", "quit");
		UIManager.Instance.IsDownEsc = true;
		GameUI.Instance.HideAll();
		_Achievement.Hide();
		GameManager.Instance.StopAndQuit();
		UIManager.Instance.PopObject();

		// Games started from the Note entry unwind to _DieNotePanel and then fetch _GamePanel.
		// Other entries pop until _GamePanel is on top and run InitCale. Both loops also stop when
		// GetPeek returns null.
		if (_Achievement.type != GameManager.GameEntry.Note)
		{
            while (UIManager.Instance.GetPeek() != null && UIManager.Instance.GetPeek() != UI_Type._GamePanel)
                UIManager.Instance.PopObject();
			InitCale();
        }
		else
		{
			//到面板停住
			while (UIManager.Instance.GetPeek() != null && UIManager.Instance.GetPeek() != UI_Type._DieNotePanel)
				UIManager.Instance.PopObject();
			UIManager.Instance.GetSingleUI(UI_Type._GamePanel);
		}

		gameObject.SetActive(false);
		zenveLix.Unity.SingletonScript<SoundManager>.Instance.PlayMusic("m_main2");
    }
}
