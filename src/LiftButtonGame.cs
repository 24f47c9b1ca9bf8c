/*
 * Lift-button minigame. Six numbered buttons are stacked in a random order, and the player must
 * tap them from 6 down to 1. A wrong button loses, and tapping 1 wins. InitOnce finds the buttons
 * by name, adds colliders so taps can select them and caches their normal sprites. ResetGame
 * reshuffles the stack by sorting random keys and restores sprites and colliders.
 */
using System.Collections.Generic;
using UnityEngine;
using zenveLix.Unity;

public class LiftButtonGame : AbsDieGame {

    public List<GameObject> btnList; //排序  1、2、3  —— 6
    private List<int> sortList;
    private Dictionary<int, GameObject> dict;
    private float btnHeight;
    private float baseY;
    private int currentNum;
    public float btnGap = 1.0f;

    public List<Sprite> pinkPressedList;
    private List<Sprite> normalList;
    private Color liftBtnColor;

    protected override void InitOnce()
    {
        liftBtnColor = new Color(11,11,11,20);
        btnList = new List<GameObject>();
        normalList = new List<Sprite>();
        for (int i = 0; i < 6; ++i)
        {
            btnList.Add(transform.Find("Play/NumButtons/"+(i+1)).gameObject);
            btnList[i].AddComponent<BoxCollider>();
            normalList.Add(btnList[i].GetComponent<SpriteRenderer>().sprite);
        }
        dict = new Dictionary<int, GameObject>();
        sortList = new List<int>();
        btnHeight = btnList[0].GetComponent<SpriteRenderer>().bounds.size.y;
        // This sets the bottom slot's y. With height 1 and gap 1, baseY is -(2.5 + 2) - 0.35 =
        // -4.85, and the top slot (i = 5) is at 5.15.
        baseY = -(2.5f * btnHeight + btnGap*2) - 0.35f;
        GesturesManager.Instance.OnHandleTap += Tap;
    }

    protected override void ResetGame ()
    {
        currentNum = 6;
        dict.Clear();
        sortList.Clear();
        for (int i = 0; i < btnList.Count; ++i)
        {
            // Keys are retried until unique. Sorting them then gives the buttons a random order of
            // slots.
            int rd = Random.Range(0, int.MaxValue);
            while (dict.ContainsKey(rd))
            {
                rd = Random.Range(0, int.MaxValue);
            }
            sortList.Add(rd);
            dict.Add(rd , btnList[i]);
            btnList[i].GetComponent<SpriteRenderer>().color = Color.white;
            btnList[i].GetComponent<SpriteRenderer>().sprite = normalList[i];
            btnList[i].GetComponent<BoxCollider>().enabled = true;
        }
        sortList.Sort();
        for (int i = 0; i < sortList.Count; ++i)
        {
            GameObject temp = dict[sortList[i]];
            temp.transform.position = new Vector3(0, baseY + i * (btnHeight + btnGap), -1.0f);
        }
        // The tutorial first points at button 6, which is btnList index 5.
        ShowTutorial(TutorialType.Tap, btnList[5].transform.position);

    }


    void Tap (Gesture g)
    {

        if (status != GameStatus.Runing)
            return;
        if (g.Selection == null)
            return;

        TapGesture got = (TapGesture)g;
        SoundManager.Instance.PlayEffect("house_dong");
        Debug.Log(currentNum + "  " + got.Selection.name);
        // The collider is disabled at once so the same button cannot be tapped again.
        got.Selection.GetComponent<BoxCollider>().enabled = false;

        string currentName = got.Selection.name;

        try
        {
            // Button names are expected to be "1" to "6". A name that fails to parse throws, and
            // the empty catch ignores it.
            int currentBtn = int.Parse(currentName);
            if (currentBtn != currentNum)
                GameOver(false);
            else
            {
                if (currentNum >= 1 && currentNum <= 6)
                {
                    got.Selection.GetComponent<SpriteRenderer>().sprite = pinkPressedList[currentNum - 1];

                    if (currentNum > 1)
                    {
                        // This moves the tutorial to the next button: index currentNum - 2 holds
                        // button currentNum - 1.
                        ShowTutorial(TutorialType.Tap, btnList[currentNum - 2].transform.position);
                    }
                }
                if (currentNum == 1)
                    GameOver(true);
                else
                    currentNum--;

            }

            Debug.Log(currentNum);
        }
        catch (System.Exception)
        {

        }

    }

}
