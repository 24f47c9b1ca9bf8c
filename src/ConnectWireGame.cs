using System.Collections.Generic;
using UnityEngine;

public class ConnectWireGame : AbsDieGame {
    public Material lineMaterial;
    public float LineWidth = 0.5f;
    public int vertexCount = 5;
    public bool checkTarget = true;
    Camera cameraMain;
    List<DrawWireLine> lineList;
    public DrawWireLine targetLine1;
    public DrawWireLine targetLine2;

    [SerializeField]
    List<Vector3> tmpList;
    private int type;
    private float scale;

    protected override void InitOnce()
    {
        lineList = new List<DrawWireLine>();
        tmpList = new List<Vector3>();
        cameraMain = Camera.main;

        float screenScale = (Screen.width * 1f) / Screen.height;
        float backgroungScale = 0.5625f;

        scale = 1;
        if (screenScale < backgroungScale)
        {
            transform.localScale = Vector3.one * screenScale / backgroungScale;
            scale = screenScale / backgroungScale;
        }

        if (DeviceManager.Instance.IsIPhoneX)
        {
            if (scale > 0.8f)
            {
                scale = 0.8f;
            }
        }

        GesturesManager.Instance.OnHandleFingerMove += FingerMove;
    }

    protected override void ResetGame()
    {
        readyAnimOver = false;
        type = gameConfig.level < 1 ? 1 : 2;


    }



    public void ChooseGame()
    {


        animator.SetInteger("GameType", type);
        readyAnimOver = true;

        if (checkTarget)
        {
            List<Vector3> points = type == 1 ? targetLine1.GetPoints() : targetLine2.GetPoints();
            for (int i = 0; i < points.Count; i++)
            {
                tmpList.Add(points[i]);
            }
        }

    }

    protected override void GameOver(bool win)
    {
        base.GameOver(win);
        for (int i = lineList.Count - 1; i >= 0; i--)
        {
            Destroy(lineList[i].gameObject);
        }
        lineList.Clear();
        tmpList.Clear();
    }

    private void FingerMove(FingerEvent e)
    {
        if (status != GameStatus.Runing)
        {
            return;
        }
        if (readyAnimOver == false)
        {
            return;
        }
        FingerMotionEvent fm = (FingerMotionEvent)e;
        if (fm.Phase == FingerMotionPhase.Started || lineList.Count == 0)
        {
            GameObject o = new GameObject("Line_" + lineList.Count);
            o.transform.parent = transform;
            o.transform.localPosition = Vector3.zero;
            DrawWireLine dw = o.AddComponent<DrawWireLine>();
            dw.Init(LineWidth, lineMaterial, vertexCount);
            lineList.Add(dw);
        }
        AddFingerPoint(e.Position);
    }
    private void AddFingerPoint(Vector2 fingerPos)
    {
        Vector3 v = cameraMain.ScreenToWorldPoint(fingerPos);
        v.z = -1;
        DrawWireLine dw = lineList[lineList.Count - 1];
        if (dw.IsTooCloseToLastPoint(v) == false)
        {
            dw.AddPoint(v);

            if (checkTarget)
            {
                for (int i = tmpList.Count - 1; i >= 0; i--)
                {
                    if ((tmpList[i] * scale - v).magnitude < LineWidth)
                    {
                        tmpList.RemoveAt(i);
                        Debug.Log(tmpList.Count);
                    }
                }

                if (tmpList.Count < 15)
                {
                    GameOver(true);
                }
            }
        }
    }

    [ContextMenu("创建目标线")]
    public void CreateTargeLine()
    {
        GameObject go = new GameObject("TargetLine");

        DrawWireLine draw = go.AddComponent<DrawWireLine>();
        for (int i = 0; i < 100; i++)
        {
            Transform t = transform.Find("Line_" + i);
            if (t == null)
            {
                break;
            }
            draw.AddAndJudge(t.GetComponent<DrawWireLine>());
        }

        Debug.Log("ok，别忘了拖成prefab并改名");
    }
}
