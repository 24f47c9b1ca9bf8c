using UnityEngine;
using UnityEngine.UI;
using zW.Unity;
using zW.Cs;

public class UIPopPanel : UIBasePanel
{
    // Use this for initialization
    void Start()
    {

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
