/*
 * Singleton helper for time differences, EventTrigger callbacks, Easy Save loads with defaults,
 * fitting an Image to a box by its sprite's aspect, and finding the last active child. The two fit
 * methods share the sp, bounds, length, wight and scal fields as scratch, so each call overwrites
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class HwTools  {
    private static HwTools instance;
    Sprite sp;
    Bounds bounds;

    float length;
    float wight;
    float scal;
    private HwTools() {
        
    }
    /// <summary>
    /// Created on first access and reused after that.
    /// </summary>
    public static HwTools Instance {
        get {
            if (instance == null) {
                instance = new HwTools();
            }
            return instance;
        }
    }


    /// <summary>
    /// Adds the span's day, hour, minute and second parts and drops fractions, so 1 day 2 h 3 min 4
    /// s gives 86400+7200+180+4 = 93784.
    /// </summary>
    public float GetSeconds(System.DateTime startTime, DateTime endTime) {
        var Inter = endTime.Ticks - startTime.Ticks;
        TimeSpan span = new TimeSpan(Inter);
        return span.Seconds + span.Minutes * 60 + span.Hours * 60 * 60 + span.Days * 24L * 60 * 60;
    }

    /// <summary>
    /// Expects insObject to already carry an EventTrigger, and each call appends a new entry, so
    /// calling it twice registers the handler twice.
    /// </summary>
    public void AddEventTrigger(Transform insObject, EventTriggerType eventType, UnityAction<BaseEventData> myFunction) {
        var eventTrigger = insObject.GetComponent<EventTrigger>();
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = eventType;
        entry1.callback.AddListener(myFunction);
        eventTrigger.triggers.Add(entry1);
    }

    /// <summary>
    /// Returns defaultValue when Easy Save has no entry under the key.
    /// </summary>
    public T LoadES2<T>(string key,T defaultValue=default(T))
	{
		if (ES2.Exists(key)) {
			return ES2.Load<T>(key);
		}
        return defaultValue;
	}

    public void SetTextureFit(RectTransform traget, Vector2 tragetScal) {
        sp = traget.GetComponent<Image>().sprite;
        bounds = sp.bounds;

        // Sprite bounds are in world units, and both sides are multiplied by 100 before being
        // compared with the box.
        length = (bounds.max.x - bounds.min.x) * 100;
        wight = (bounds.max.y - bounds.min.y) * 100;

        scal = 0;
        // The smaller ratio keeps the aspect and fits inside the box, so a 200x100 sprite in a
        // 100x100 box gives 0.5 and a size of 100x50.
        scal = (tragetScal.x / length) < (tragetScal.y / wight) ? (tragetScal.x / length) : (tragetScal.y / wight);

        traget.sizeDelta = new Vector2((length) * scal, (wight) * scal);
    }

    public void SetTextureFit(Image traget, Vector2 tragetScal) {
        sp = traget.sprite;
        bounds = sp.bounds;

        length = (bounds.max.x - bounds.min.x) * 100;
        wight = (bounds.max.y - bounds.min.y) * 100;

        scal = 0;
        scal = (tragetScal.x / length) < (tragetScal.y / wight) ? (tragetScal.x / length) : (tragetScal.y / wight);

        traget.GetComponent<RectTransform>().sizeDelta = new Vector2((length) * scal, (wight) * scal);
    }



    //返回活跃状态下最后一个子物体
    public Transform GetLastChildInScenes(Transform parentTf) {
        // Stays null when no child is active, and later active children overwrite earlier ones, so
        // the last in sibling order is returned.
        Transform lastActiveChild = null;
        for (int i = 0; i < parentTf.childCount; i++) {
            if (parentTf.GetChild(i).gameObject.activeInHierarchy) {
                lastActiveChild = parentTf.GetChild(i);
            }
        }
        return lastActiveChild;
    }
}
