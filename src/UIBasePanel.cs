/*
 * Gives every panel lifecycle hooks keyed by UI_Type. Entering makes the panel interactable
 * through a CanvasGroup and reorders it, resuming reactivates it, exiting destroys it through
 * UIManager, and pausing does nothing. GameOverPanel and SpecialGamePanel call the base first.
 */
using UnityEngine;

public abstract class UIBasePanel : MonoBehaviour
{

    public static bool IsHard2;

    //进入UI窗口
    public virtual void OnEnter(UI_Type uI_Type)
    {
        GameObject o = UIManager.Instance.GetSingleUI(uI_Type);
        // Added on first entry, so the interactable flag below always has a component to set.
        if (o.GetComponent<CanvasGroup>() == null)
        {
            o.AddComponent<CanvasGroup>();
        }
        o.GetComponent<CanvasGroup>().interactable = true;
        UIManager.Instance.GetSingleUI(uI_Type).transform.SetSiblingIndex(-1);

        Debug.Log("Enter " + uI_Type.Name);
    }

    //暂停当前UI窗口
    public virtual void OnPause(UI_Type uI_Type)
    {
    }

    //从暂停到继续UI窗口
    public virtual void OnResume(UI_Type uI_Type)
    {
        //进入UI窗口之前 需将其激活
        UIManager.Instance.GetSingleUI(uI_Type).gameObject.SetActive(true);
    }

    //退出窗口
    public virtual void OnExit(UI_Type uI_Type)
    {
        UIManager.Instance.DestoryUI(uI_Type);
    }

    public void InitCale()
    {
        // The flag is static, so one setting applies to every panel that calls this.
        if (IsHard2)
        {
            FindObjectOfType<CableText>().InitCable();
        }
    }
}
