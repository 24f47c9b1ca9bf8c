/*
 * Runs the hole-plugging game, where each reset puts DoorNumber holes on distinct random spots of
 * the balloon. Finger down on a hole freezes its animation and the balloon's, and records the hole
 * in touchPos. Finger up resumes both animations and drops the last pressed hole again. Every
 * gameConfig.time seconds, UpdateGame checks touchPos against the spawned holes, so success needs
 * every hole held at that moment. cloundRateSpeed drops on each press and climbs back on release,
 * capped at 25.
 */
using System.Collections.Generic;
using UnityEngine;



public class BlockHoleGame : AbsDieGame
{

    public GameObject hole;
    public GameObject balloon;
    public List<GameObject> touchPos;

    /// <summary>
    /// Holes per round, taken from DoorNumber. The speed steps use integer 25 / holeNum, so 3 holes
    /// give 8 and 4 give 6.
    /// </summary>
    public int holeNum;
    // 气球下降速度
    [Range(0f, 25f)]
    public float cloundRateSpeed;
    public float cloundSpeed;

    /// <summary>
    /// Seconds since the round began or the last check; a check resets it only when it found enough held holes.
    /// </summary>
    float gmtime = 0;      //计时器

    public float runSpeed;

    List<GameObject> downholeList;
    List<GameObject> holeList; //克隆孔洞

    GameObject go;
    GameObject pos;

    /// <summary>
    /// Object under the most recent finger down, or null when that touch hit nothing; UpTouch acts
    /// only on it.
    /// </summary>
    GameObject pre;
    List<GameObject> posList;

    protected override void InitOnce()
    {
        pos = transform.Find("Play/balloon_1_1/Pos").gameObject;
        balloon = transform.Find("Play/balloon_1_1").gameObject;

        posList = new List<GameObject>();
        touchPos = new List<GameObject>();
        downholeList = new List<GameObject>();
        holeList = new List<GameObject>();
        GesturesManager.Instance.OnHandleFingerDown += Touch;
        GesturesManager.Instance.OnHandleFingerUp += UpTouch;



        TimeOverGameResult = true;
    }


    protected override void ResetGame()
    {

        cloundRateSpeed = 25;        //初始化气球下落速度
        int n = 4;
        gmtime = 0;
        foreach (GameObject o in holeList)
        {
            Destroy(o);
        }
        holeList.Clear();
        posList.Clear();
        touchPos.Clear();

        for (int i = 0; i < pos.transform.childCount; i++)     //将地方的pos添加到数组
        {
            posList.Add(pos.transform.GetChild(i).gameObject);
        }

        holeNum = (int)gameConfig.DoorNumber;
        runSpeed = gameConfig.time;
        Debug.Log(runSpeed);
       
        for (int i = 0; i < holeNum; i++)    //克隆指定的孔洞数量
        {
            // n counts the spots still free, so no two holes share one. With 2 holes, the first
            // picks from 0 to 3 and the second from the 3 left. All picks fall among the first
            // four Pos children.
            int spot = Random.Range(0, n);  //随机在四个洞中挑取放入

            go = Instantiate(hole);
            go.transform.SetParent(balloon.transform);
            go.AddComponent<BoxCollider>();
            
            go.transform.position = posList[spot].gameObject.transform.position;	  // 将克隆的孔洞放入指定的位置	
            posList.Remove(posList[spot]);            //放入成功后 余下的格子少一个
            n--;

            // Unique names let Touch and the timed check match a pressed object to its hole.
            go.name = "hole" + i;
            holeList.Add(go);	  //放入成功后添加指定到数组  判断是否和点击的孔相同
        }


    }


    void UpTouch(FingerEvent g)
    {
        if (status != GameStatus.Runing) return;
        if (pre == null) return;

        pre.transform.GetComponent<Animator>().enabled = true;
        pre.transform.Find("balloon_104").gameObject.SetActive(true);
        pre.transform.Find("balloon_103").gameObject.SetActive(true);

        if (balloon.gameObject == null)				  // 在恢复气球下降后   克隆物体气球就不存在了 ，所以重新初始化气球物体
            balloon = transform.Find("Play/balloon_1_1").gameObject;

        // Example with 4 holes: a press drops 25 to 19, and the release brings it back to 25.
        cloundRateSpeed += (25 / holeNum);  //气球上升是按洞的数量来计算  气球上升的趋势

        if (cloundRateSpeed >= 25f)		//判断上升的速度是否超过默认速度
        {
            cloundRateSpeed = 25f;
        }


        balloon.transform.GetComponent<Animator>().enabled = true;      //气球下降

        // A hole counts only while it is held, since each release removes the last pressed one.
        touchPos.Remove(pre);				//用过的洞口后就会被删除从
    }


    protected override void UpdateGame()
    {
        base.UpdateGame();
        if (status != GameStatus.Runing) return;
        TimeOverGameResult = touchPos.Count >= holeList.Count;

        gmtime += Time.deltaTime;

        if (gmtime >= runSpeed)			//到达指定的时间 这个时间是根据气球下落时间得到的
        {

            if (touchPos.Count >= holeList.Count)			//已点击的孔不少于已克隆的孔时逐个比对，否则判断错误
            {

                // Pairs are compared by index once touchPos is put in holeList's order, so the holes
                // may be pressed in any order. A pair whose names differ ends nothing.
                touchPos.Sort((a, b) => holeList.IndexOf(a).CompareTo(holeList.IndexOf(b)));
                for (int i = 0; i < holeList.Count; i++)     //循环比对点击的洞口是否对应的克隆的洞口
                {

                    if (touchPos[i].name == holeList[i].name)	   //点击的物体是否对应克隆的物体
                    {
                        float distance = Vector3.Distance(touchPos[i].transform.position, holeList[i].transform.position);	//计算两个洞口物体的距离

                        if (distance <= 2.0f)			//如果两个物体之间的距离小于2.0就算成功
                        {
                            GameOver(true);
                        }
                        else
                        {
                            GameOver(false);
                        }

                    }
                }
                gmtime = 0;			//重置时间

            }
            else
            {
                GameOver(false);
            }
        }

    }




    void Touch(FingerEvent e)
    {
        if (status != GameStatus.Runing) return;
        if (e.Selection == null)
        {
            pre = null;
            return;
        }

        cloundSpeed = 25 / holeNum;							//暂停后气球平均按洞口的数量来计算下降的趋势
        cloundRateSpeed -= cloundSpeed;	//  气球下降速度控制


        pre = e.Selection.gameObject;


        pre.transform.Find("balloon_104").gameObject.SetActive(false);		//第一步 关闭上升的特效 只是特效 一会要回复的
        pre.transform.Find("balloon_103").gameObject.SetActive(false);		//关闭下降特效



        pre.transform.GetComponent<Animator>().enabled = false;		//关闭洞洞上升(暂停状态)
        balloon.transform.GetComponent<Animator>().enabled = false;		//关闭气球下降

        for (int n = 0; n < holeList.Count; n++)   			    //暂停后立即判断暂停的点	 的名字 与化的洞名字是否相同 
        {
            if (e.Selection.gameObject.name == holeList[n].gameObject.name)			//比对判断是位置是否相同
            {
                touchPos.Add(pre);  //将暂停点的物体 添加到touch数组做对应的球洞判断
            }


        }


    }
}
