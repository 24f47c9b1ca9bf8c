/*
 * Picks two of three cups as poisoned, drops a pill into each, then swaps pairs of cups a
 * configured number of times before accepting taps. Tapping the one unpoisoned cup wins. PillGoCup
 * runs the whole sequence as a coroutine and sets the status to running only at the end, so Tap
 * ignores input during the animation. The answer is tracked by GameObject, so swapping Transforms
 * moves it along with its cup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChoosePoisionousWineGame : AbsDieGame
{
    public List<Transform> cups;
    GameObject noPoisionCup;
    [SerializeField]
    int[] poisionIndexs;
    int selectIndex;
    public List<Transform> pill;
    public AnimationCurve curve;
    GameObject[] cupWaters;
    int switchCount = 5;
    float switchTimeGap = 0.2f;
    float switchTime = 1f;
    protected override void InitOnce()
    {
        GesturesManager.Instance.OnHandleTap += Tap;
    }

    protected override void ResetGame()
    {
        switchCount = (int)gameConfig.DoorNumber;
        switchTimeGap = gameConfig.MoveBackSpeed;
        switchTime = gameConfig.TouchRunSpeed;
        status = GameStatus.Inited;
        poisionIndexs = new int[2];
        poisionIndexs[0] = UnityEngine.Random.Range(0, 3);
        // Picks the second index from the other two cups. For a first index of 2, Range(3, 5)
        // gives 3 or 4, which % 3 maps to 0 or 1.
        poisionIndexs[1] = UnityEngine.Random.Range(poisionIndexs[0] + 1, poisionIndexs[0] + 3);
        poisionIndexs[1] = poisionIndexs[1] % 3;
        cupWaters = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The cup matching neither poison index is the one winning choice.
            if (i != poisionIndexs[0] && i != poisionIndexs[1])
                noPoisionCup = cups[i].gameObject;
            // Each cup's liquid child stays hidden until a pill lands in it.
            cupWaters[i] = cups[i].transform.Find("Red_36").gameObject;
            cupWaters[i].SetActive(false);
        }
        StartCoroutine(PillGoCup());
    }

    void Touch(FingerEvent e)
    {
        if (status != GameStatus.Runing)
            return;
        GameOver(false);
    }

    IEnumerator PillGoCup()
    {

        for (int i = 0; i < poisionIndexs.Length; ++i)
        {
            int index = poisionIndexs[i];
            Transform t = cups[index];
            pill[i].position = t.position + 5*Vector3.up;
            pill[i].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(switchTimeGap);
        
        // Both pills fall together at 5 units per second from 5 units above their cups. Because
        // they share the same start offset, checking one pill is enough.
        while(pill[0].position.y > cups[poisionIndexs[0]].position.y + 0.92f) // 仅判断左边的the pill
        {
            for (int i = 0; i < poisionIndexs.Length; ++i)
            {
                var p = pill[i].position;
                p.y -= Time.deltaTime*5;
                pill[i].position = p;
            }
            yield return null;
        }
        // Snaps both pills to exactly 0.92 above their cups, removing any overshoot from the last
        // frame step.
        pill[0].position = cups[poisionIndexs[0]].position + 0.92f * Vector3.up;
        pill[1].position = cups[poisionIndexs[1]].position + 0.92f * Vector3.up;
        cupWaters[poisionIndexs[0]].SetActive(true);
        cupWaters[poisionIndexs[1]].SetActive(true);
        yield return new WaitForSeconds(0.05f);
        pill[0].gameObject.SetActive(false);
        pill[1].gameObject.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        cupWaters[poisionIndexs[0]].SetActive(false);
        cupWaters[poisionIndexs[1]].SetActive(false);
        yield return new WaitForSeconds(switchTimeGap);
        int last = 0;
        // Runs switchCount times and leaves the field at -1; ResetGame sets it again.
        while (switchCount-- > 0)
        {
            var aIndex = UnityEngine.Random.Range(0, 3);
            var bIndex = UnityEngine.Random.Range(aIndex+1, aIndex+3);
            bIndex %= 3;
            // The index sum identifies the pair: 0+1=1, 0+2=2, 1+2=3. Repeating the last pair
            // triggers one reroll, which may repeat again.
            if (aIndex + bIndex == last) {
                aIndex = UnityEngine.Random.Range(0, 3);
                bIndex = UnityEngine.Random.Range(aIndex + 1, aIndex + 3);
                bIndex %= 3;
                Debug.Log("repeat cup ,skip");
            }
            last = aIndex + bIndex;
            Debug.Log("switch cup "+ aIndex+ "  " +bIndex);
            Vector3 aPos = cups[aIndex].position;
            Vector3 bPos = cups[bIndex].position;
            Vector3 va = bPos - aPos;
            Vector3 vb = aPos - bPos;
            float time = switchTime;
            float percent = 0;
            while (time > 0)
            {
                time -= Time.deltaTime;
                if (time < 0)
                    time = 0;
                // percent runs from 1 down to 0. Each cup moves (1 - percent) of the way to the
                // other's start; cup a is lifted by curve(percent) and cup b lowered by it, so
                // they pass without overlapping.
                percent = time / switchTime;
                var upOffset = Vector3.up * (curve.Evaluate(percent));
                cups[aIndex].position = aPos + upOffset + (1 - percent) * va;
                cups[bIndex].position = bPos - upOffset + (1 - percent) * vb;
                yield return null;
            }
            yield return new WaitForSeconds(switchTimeGap);
        }
        status = GameStatus.Runing;
    }

    void Tap(Gesture g)
    {
        if (status != GameStatus.Runing)
            return;
        // Only selections whose names start with Cup_ count; any other tap is ignored.
        if (g.Selection && g.Selection.name.StartsWith("Cup_"))
        {
            GameOver(g.Selection == noPoisionCup);
        }
    }
}
