/*
 * Gives a button a pressed feel: the object grows to 110% in x and y on pointer down, then returns
 * to unit scale and plays a click sound on pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using zenveLix.Unity;

/// <summary>
/// 用来检测按钮点击的脚本
/// </summary>
public class GiftButtonClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private Vector3 scale = new Vector3(1.1f, 1.1f, 1);

    void Start()
    {
        
    }

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventdata)
    {
        transform.localScale = scale;
    }

    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventdata)
    {
        // The sound plays on release, not on press.
        transform.localScale = Vector3.one;
        SingletonScript<SoundManager>.Instance.PlayEffect("anjian");
    }

    #endregion
}
