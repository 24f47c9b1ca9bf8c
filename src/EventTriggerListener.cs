/*
 * Turns EventSystem pointer and selection callbacks into delegate fields on one object. Get finds
 * or attaches the component, callers assign the delegates they need, and each override passes its
 * own GameObject to the delegate, skipping any delegate left null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 用来检测按钮按下状态的脚本
/// </summary>
public class EventTriggerListener : EventTrigger
{
    /// <summary>
    /// Handlers receive the GameObject this listener sits on rather than the event data, so one
    /// handler can serve several objects and still tell which one fired.
    /// </summary>
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;

    /// <summary>
    /// Repeated calls on the same object reuse its component, so assigning a delegate with =
    /// replaces the earlier handler instead of adding another.
    /// </summary>
    static public EventTriggerListener Get(GameObject go)
    {
        // 得到组件
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        // 如果没有组件则加上组件确保组件存在
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }
    #region 重写父类
    /// <summary>
    /// The EventSystem raises a click only after a press and release on the same object.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        // 按下按钮
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
        {
            onEnter(gameObject);
        }
    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null)
        {
            onExit(gameObject);
        }
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null)
        {
            onSelect(gameObject);
        }
    }
    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null)
        {
            onUpdateSelect(gameObject);
        }
    }

    #endregion
}
