using UnityEngine;
using UnityEngine.UI;

public class UIVideoPanel : UIBasePanel
{

    Button _B_Button_OK;

    // Use this for initialization
    void Start()
    {
        _B_Button_OK = UIManager.Instance.FindGetChild(gameObject, "_B_Button_OK").GetComponent<Button>();

        _B_Button_OK.onClick.AddListener(() => { UIManager.Instance.PopObject(); });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
