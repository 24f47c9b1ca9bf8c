/*
 * Runs the swat game. Setup takes the Play children as waypoints and the Ready children as
 * templates. Each reset spawns DoorNumber mosquitoes and two bees at random spots, and finger-down
 * events decide the outcome. Tapping a mosquito shows a splat briefly and destroys it, and once
 * none remain the game is won. Tapping a bee ends the game through GameOver with false. Movement
 * lives in _HitMosquitoMove, which reads prePosion and speed from here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//拍蚊子游戏  主要有两个脚本构成 第二个是子物体移动到指定地点的脚本 移动脚本与数量有关。
//拍到蜂就失败，拍完全部的蚊子就成功
public class _HitMosquitoGame : AbsDieGame
{

    public List<GameObject> prePosion;
    public Transform conPrefabs;
    GameObject DieHitMosquito;


    /// <summary>
    /// Filled in order from Ready/HitMosquito_1, _2 and so on, so index 0 is cloned as a bee and
    /// index 1 as a mosquito.
    /// </summary>
    public List<GameObject> conList;  //预设  1.是蜂  2.是蚊子
    public int currentNum;
    /// <summary>
    /// Mosquitoes left after the latest tap; FalseDieHit reads it 0.2 seconds later to decide the
    /// win.
    /// </summary>
    int mosquitoesLeft;
    [Range(0f, 1f)]
    public float speed;             //预设速度

    List<GameObject> conPrefab;

    protected override void InitOnce()
    {
        DieHitMosquito = transform.Find("Play/HitMosquito_22").gameObject;
        TimeOverGameResult = false;
        conList = new List<GameObject>();
        conPrefab = new List<GameObject>();
        conPrefabs = transform.Find("Ready");
        prePosion = new List<GameObject>();
        for (int i = 0; i < transform.Find("Play").childCount; i++)
        {
            prePosion.Add(transform.Find("Play").GetChild(i).gameObject);
        }
        for (int j = 0; j < conPrefabs.childCount; j++)
        {   //克隆预设
            conList.Add(transform.Find("Ready/HitMosquito_" + (j + 1)).gameObject);
            // Instantiate copies components, so every clone made from these templates gets this
            // collider too.
            conList[j].AddComponent<BoxCollider>();
        }
        GesturesManager.Instance.OnHandleFingerDown += EventHandle;
    }

    protected override void ResetGame()
    {
        SoundManager.Instance.PlayEffect("sleep_wengweng");
        currentNum = (int)gameConfig.DoorNumber;
        Difficulty();
    }

    protected override void UpdateGame()
    {
    }
    void Difficulty()
    {
        for (int i = 0; i < currentNum; i++)
        {
            GameObject t = Instantiate(conList[1]);
            t.transform.SetParent(transform.Find("Play"));
            conPrefab.Add(t);

            // Integer Random.Range leaves out the upper bound, so x lands on -5 to 4 and y on -9
            // to 8.
            t.transform.position = new Vector3(Random.Range(-5, 5), Random.Range(-9, 9), 0);
        }

        // Bees are not added to conPrefab, so only mosquitoes count toward the win.
        for (int i = 0; i < 2; i++)
        {
            GameObject t = Instantiate(conList[0]);
            t.transform.SetParent(transform.Find("Play"));
            t.transform.position = new Vector3(Random.Range(-5, 5), Random.Range(-9, 9), 0);
        }
    }

    void EventHandle(FingerEvent tg)
    {
        if (status != GameStatus.Runing) return;
        if (tg.Selection == null) return;
        if (tg.Selection.tag == "Mosquito")
        {
            SoundManager.Instance.PlayEffect("sleep_pa");
            DieHitMosquito.SetActive(true);
            DieHitMosquito.transform.localPosition = tg.Selection.transform.localPosition;
            StartCoroutine(FalseDieHit());
            DestroyImmediate(tg.Selection.gameObject);
        }
        conPrefab.Remove(tg.Selection.gameObject);
        mosquitoesLeft = conPrefab.Count;

        try
        {
            if (tg.Selection.tag == "Bee")
            {
                SoundManager.Instance.StopMusic("sleep_wengweng");
                GameOver(false, true, true, LOSE_2);
            }
        }
        catch (System.Exception)
        {
        }
    }


    IEnumerator FalseDieHit()
    {
        yield return new WaitForSeconds(0.2f);
        DieHitMosquito.SetActive(false);
        if (mosquitoesLeft <= 0)
        {
            SoundManager.Instance.StopMusic("sleep_wengweng");
            GameOver(true);
        }
    }
}
