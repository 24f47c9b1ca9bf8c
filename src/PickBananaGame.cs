/*
 * Runs a drag round. Fruit clones are placed at random, distinct spots, and the player drags them
 * into a bin. The bin's trigger hands each one to Recycle, which destroys it and wins once none
 * are left. BananaTong is the bin: besides recycling, it slides its lid left and back whenever
 * something enters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using zenveLix.Unity;
using UnityEngine;

public class BananaTong : MonoBehaviour
{
    public GameObject gai;
    public PickBananaGame game;

    Vector3 initPos;
    public float speed = 0;
    public float moveDis = 2;
    /// <summary>
    /// Kept so that a new entry can stop an unfinished open-close cycle before starting another
    /// one.
    /// </summary>
    Coroutine openCoroutine;

    // Use this for initialization
    void Start()
    {
        initPos = gai.transform.position;
    }

    IEnumerator Open()
    {
        bool closing = true;
        // Opening: moves the lid left until it is moveDis from its start, clamping the last step
        // so it never overshoots.
        while (initPos.x - gai.transform.position.x < moveDis)
        {
            var v = gai.transform.position;
            v.x -= speed * Time.deltaTime;
            if(v.x < initPos.x - moveDis)
            {
                v.x = initPos.x - moveDis;
            }

            gai.transform.position = v;
            Debug.Log(gai.transform.position.x - initPos.x);
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);

        Debug.Log(gai.transform.position.x - initPos.x);
        // Closing: moves the lid right until it is within 0.1 of the start, then snaps it exactly
        // to initPos.
        while (initPos.x - gai.transform.position.x > 0.1f && closing)
        {
            var v = gai.transform.position;
            v.x += speed * Time.deltaTime;
            if (initPos.x - v.x < 0.1f)
            {
                closing = false;
                v.x = initPos.x;
            }

            gai.transform.position = v;
            yield return null;
        }

        gai.transform.position = initPos;
        yield break;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("trigger enter " + collision.name);
        // Recycle ignores objects whose name lacks "Pickwatermelon", so other colliders only move
        // the lid.
        game.Recycle(collision.gameObject);

        if (openCoroutine!=null)
        {
            StopCoroutine(openCoroutine);
        }

        openCoroutine = StartCoroutine(Open());
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("OnTriggerExit2D enter " + collision.name);

        game.Recycle(collision.gameObject);
    }
}

public class PickBananaGame : AbsDieGame
{
    int count;

    Camera cam;

    public Transform positions;

    public List<GameObject> bananas;

    List<GameObject> list;

    protected override void InitOnce()
    {
        list = new List<GameObject>();
        GesturesManager.Instance.OnHandleDrag += Drag;
        cam = Camera.main;
    }

    protected override void ResetGame()
    {
        // DoorNumber sets how many fruits appear; it must not exceed the number of children under
        // positions.
        count = (int)gameConfig.DoorNumber;
        Debug.Log("config: " + count);
        //删除之前的果子
        foreach (var banana in list)
        {
            Destroy(banana);
        }
        list.Clear();

        for (int i = 0; i < count; i++)
        {
            // Clones are parented beside the templates. The templates are hidden only after
            // cloning, so the clones stay active.
            var go = Instantiate(bananas[UnityEngine.Random.Range(0, bananas.Count)]);
            go.transform.parent = bananas[0].transform.parent;
            go.SetActive(true);
            list.Add(go);
        }


        //创建所有位置，顺序随机
        var dic = new Dictionary<int, Transform>();
        var indexs = new List<int>();
        foreach (var item in positions)
        {
            // Each position gets a unique random key. Sorting the keys lists the positions in
            // random order, and the first count of them are used, so no two fruits share a spot.
            var key = UnityEngine.Random.Range(0, int.MaxValue);
            while (dic.ContainsKey(key))
            {
                key = UnityEngine.Random.Range(0, int.MaxValue);
            }

            indexs.Add(key);
            dic.Add(key, (Transform)item);
        }

        indexs.Sort();
        //对果树排序
        for (int i = 0; i < count; i++)
        {
            list[i].transform.position = dic[indexs[i]].position;
        }

        foreach (var item in bananas)
        {
            item.SetActive(false);
        }
    }

    void Drag(Gesture e)
    {
        if (status != GameStatus.Runing) return;
        var gesture = (DragGesture)e;
        var pos = cam.ScreenToWorldPoint(e.Position);
        pos.z = -2;
        // Unity names clones "<template>(Clone)", so only templates whose names contain
        // "Pickwatermelon" become draggable. Setting z to -2 keeps a dragged fruit at a fixed
        // depth.
        if (gesture.StartSelection != null && gesture.StartSelection.name.Contains("Pickwatermelon"))
        {
            SoundManager.Instance.PlayEffect("pickup_jiu", false);
            gesture.StartSelection.transform.position = pos;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("trigger enter " + other.name);
    }

    public void Recycle(GameObject go)
    {
        if (go.name.Contains("Pickwatermelon"))
        {
            if (list.Contains(go))
            {
                list.Remove(go);
            }
            Destroy(go);

            // The win starts once the last fruit has been removed.
            if (list.Count == 0)
            {
                StartCoroutine(DelayWin());
            }
        }
    }

    IEnumerator DelayWin()
    {
        // GameOver is called twice, 0.6 s apart; the first call passes false as its third
        // argument.
        GameOver(true, true, false);
        yield return new WaitForSeconds(0.6f);
        GameOver(true, true);
    }
}
