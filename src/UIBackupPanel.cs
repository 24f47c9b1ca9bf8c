/*
 * In Start, finds the child named "_J_Button_Exit" and wires its click to
 * UIManager.Instance.PopObject.
 */
using UnityEngine;
using XLua;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBackupPanel : UIBasePanel
{
    private Button _J_Button_Exit;
    private void Start()
    {
        _J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();
        _J_Button_Exit.onClick.AddListener(_J_Button_Exit_OnClick);
    }
    void Update()
    {

    }
    private void _J_Button_Exit_OnClick()
    {
        UIManager.Instance.PopObject();
    }
}
