using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zenveLix.Unity;

public class FinshingGame : AbsDieGame {
    public int normalFishCount;
    public int otherFishCount;
    public GameObject hongyu;
    public GameObject dianman;
    public GameObject zhangyu;
    public Transform gou;
    public List<GameObject> hongyuList;
    public List<GameObject> otherFishList;
    public Transform hongyuPos;
    public Transform ZhangyuPos;
    public Transform dianmanPos;
    public float hongyuSpeed = 0.8f;
    public float zhangyuSpeed = 0.5f;
    public float dianmanSpeed = 2;
    public AnimationCurve zhangyuCurve;

    public static float Diaoqilaidesudu = 20;

    protected override void InitOnce()
    {
        GesturesManager.Instance.OnHandleTap += Tap;
        hongyuList = new List<GameObject>();
        otherFishList = new List<GameObject>();
    }

    protected override void ResetGame()
    {
        normalFishCount = (int)gameConfig.DoorNumber;
        otherFishCount = (int)gameConfig.TouchRunSpeed;
        foreach (GameObject o in hongyuList)
        {
            Destroy(o);
        }
        hongyuList.Clear();
        foreach (GameObject o in otherFishList)
        {
            Destroy(o);
        }
        otherFishList.Clear();
        foreach (Transform p in new[] { hongyuPos, ZhangyuPos, dianmanPos })
        {
            foreach (Transform o in p)
            {
                o.gameObject.SetActive(true);
            }
        }
        hongyu.SetActive(true);
        dianman.SetActive(true);
        zhangyu.SetActive(true);

        float time = 0;

        float hongyudengdaishijian = 13.0f / hongyuSpeed;
        float zhangyudengdaishijian = 8.0f / zhangyuSpeed;
        for (int i = 0; i < normalFishCount; i++)
        {
            GameObject go = Instantiate(hongyu);
            Vector3 v = findPos(hongyuPos, 9);
            float t = Random.Range(0, (normalFishCount * hongyudengdaishijian) * 0.2f);
            if (t > time)
            {
                time = t;
            }
            go.AddComponent<MovingFish>().Init((v.x > 0 ? Vector2.left : Vector2.right) * hongyuSpeed, t - 1);
            go.transform.parent = hongyu.transform.parent;
            go.GetComponent<SpriteRenderer>().flipX = v.x > 0;
            hongyuList.Add(go);
            go.transform.position = v;

        }

        gameTime = time + hongyudengdaishijian;
        bool isZhangyu = true;

        for (int i = 0; i < otherFishCount; i++)
        {
            GameObject go = Instantiate(isZhangyu ? zhangyu : dianman);

            if (isZhangyu)
            {
                go.AddComponent<MovingFish>().Init(Vector2.up * zhangyuSpeed, isZhangyu ? gameTime - zhangyudengdaishijian : Random.Range(0, gameTime - zhangyudengdaishijian * 1.5f), zhangyuCurve);
                go.transform.parent = zhangyu.transform.parent;
                otherFishList.Add(go);
                Vector3 v2 = findPos(ZhangyuPos, 5);
                go.transform.position = v2;
            }
            else
            {
                Vector3 v = findPos(dianmanPos, 8);
                go.AddComponent<MovingFish>().Init((v.x < 0 ? Vector2.right : Vector2.left) * dianmanSpeed, Random.Range(0, (time)));
                go.transform.parent = dianman.transform.parent;
                go.transform.position = v;
                otherFishList.Add(go);
                go.GetComponent<SpriteRenderer>().flipX = v.x < 0;
            }
            isZhangyu = false;
        }

        dianman.SetActive(false);
        hongyu.SetActive(false);
        zhangyu.SetActive(false);




    }


    private void Tap(Gesture g)
    {
        if (status != GameStatus.Runing)
        {
            return;
        }

        if (g.Selection == null)
        {
            return;
        }
        SoundManager.Instance.PlayEffect("ui_prompt", false);
        g.Selection.GetComponent<Collider2D>().enabled = false;
        g.Selection.GetComponent<MovingFish>().GoToHeaven();
        if (g.Selection.name.Contains("hongyu"))
        {
            hongyuList.Remove(g.Selection);
            if (hongyuList.Count == 0)
            {
                GameOver(true, true);
                StartCoroutine(DelayLose(true, g.Selection.transform.position.y, 0));

            }
        }
        if (g.Selection.name.Contains("dianman") || g.Selection.name.Contains("zhangyu"))
        {
            GameOver(false, true);
            StartCoroutine(DelayLose(false, g.Selection.transform.position.y, g.Selection.name.Contains("zhangyu") ? LOSE : LOSE_2));
        }
    }

    IEnumerator DelayLose(bool win, float y, int otherOverAnimation)
    {
        yield return new WaitForSeconds((5 - y) / Diaoqilaidesudu);
        if (win)
        {
            GameOver(true);
        }
        else
        {
            GameOver(false, true, true, otherOverAnimation);
        }
    }

    private Vector3 findPos(Transform parent, int max)
    {
        int i = 0;
        while (true)
        {
            i++;
            if (i > 50)
            {
                break;
            }
            int r = Random.Range(1, max);
            Debug.Log("Find " + parent.name + "  " + r);
            if (parent.Find("pos (" + r + ")") && parent.Find("pos (" + r + ")").gameObject.activeSelf)
            {
                Vector3 v = parent.Find("pos (" + r + ")").position;
                parent.Find("pos (" + r + ")").gameObject.SetActive(false);
                return v;
            }
        }
        return Vector3.left * -5;
    }

}
