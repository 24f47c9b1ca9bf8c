/*
 * Quit confirmation panel. The Off button logs a retain event and closes the panel; the On button
 * logs an exit event and quits the application. Both then set UIManager.IsDownEsc to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class _ExitPanel : UIBasePanel
{
    private Button _Exit_Button_Off;
    private Button _Exit_Button_On;
    void Start()
    {
        _Exit_Button_Off = UIManager.Instance.FindGetChild(gameObject, "Off_Button_Exit").GetComponent<Button>();
        _Exit_Button_On = UIManager.Instance.FindGetChild(gameObject, "On_Button_Exit").GetComponent<Button>();
        _Exit_Button_Off.onClick.AddListener(() =>
        {
            AnalyticsCtrl.PostEvent("leave", "click", "retain");
            UIManager.Instance.PopObject();
            UIManager.Instance.IsDownEsc = true;
        });

        _Exit_Button_On.onClick.AddListener(() =>
        {
            AnalyticsCtrl.PostEvent("leave", "click","exit");
            // Application.Quit does nothing in the editor, so the flag is still set there.
            Application.Quit();
            UIManager.Instance.IsDownEsc = true;
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
