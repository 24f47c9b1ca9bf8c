/*
 * The games' input hub. The input library hands every finger event and recognized gesture to the
 * OnFinger.../OnTap/OnSwipe/OnDrag handlers below, which pass them on to the current game's
 * subscribers. ClearAll drops every subscriber when a game stops.
 */
using System;
using UnityEngine;

public class GesturesManager : MonoBehaviour
{
    public static GesturesManager Instance;

    public event Action<FingerEvent> OnHandleFingerDown;
    public event Action<FingerEvent> OnHandleFingerUp;
    public event Action<FingerEvent> OnHandleFingerMove;
    public event Action<FingerEvent> OnHandleFingerStationary;
    public event Action<Gesture> OnHandleTap;
    public event Action<Gesture> OnHandleSwipe;
    public event Action<Gesture> OnHandleDrag;

    void Awake()
    {
        Instance = this;
    }

    public void ClearAll()
    {
        OnHandleFingerDown = null;
        OnHandleFingerUp = null;
        OnHandleFingerMove = null;
        OnHandleFingerStationary = null;
        OnHandleTap = null;
        OnHandleSwipe = null;
        OnHandleDrag = null;
    }

    public void OnFingerDown(FingerEvent e) { if (OnHandleFingerDown != null) OnHandleFingerDown(e); }
    public void OnFingerUp(FingerEvent e) { if (OnHandleFingerUp != null) OnHandleFingerUp(e); }
    public void OnFingerMove(FingerEvent e) { if (OnHandleFingerMove != null) OnHandleFingerMove(e); }
    public void OnFingerStationary(FingerEvent e) { if (OnHandleFingerStationary != null) OnHandleFingerStationary(e); }
    public void OnTap(Gesture g) { if (OnHandleTap != null) OnHandleTap(g); }
    public void OnSwipe(Gesture g) { if (OnHandleSwipe != null) OnHandleSwipe(g); }
    public void OnDrag(Gesture g) { if (OnHandleDrag != null) OnHandleDrag(g); }
}
