/*
 * A pause panel with one exit button, found by child name in Start, that pops the top panel off
 * the UIManager stack when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using zW.Unity;
using zW.Cs;

public class UIPausedPanel : UIBasePanel
{
    private Button _J_Button_Exit;

    // Use this for initialization
    void Start()
    {
        _J_Button_Exit = UIManager.Instance.FindGetChild(gameObject, "_J_Button_Exit").GetComponent<Button>();
        _J_Button_Exit.onClick.AddListener(_J_Button_Exit_OnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void _J_Button_Exit_OnClick()
    {
        UIManager.Instance.PopObject();
    }
}
