using System.Collections.Generic;
using UnityEngine;

public class InputBoard : MonoBehaviour
{
    public const string BtnNumFix = "Btn_Num_";
    public const string BtnDelete = "Btn_Delete";
    public const string BtnClear = "Btn_Clear";
    public GameObject btn_right_bottom;
    public GameObject btn_top_left;
    public Sprite IdleBtnSprite;
    public Sprite PressBtnSprite;
    public SpirteNumber targetNum;
    public SpirteNumber inputNum;
    public List<Sprite> numberSprites;

    public Transform leftLine;
    public Transform rightLine;

    private const int Col = 3;
    private const int Row = 4;

    public void Init()
    {

        float xDis = btn_right_bottom.transform.localPosition.x - btn_top_left.transform.localPosition.x;
        float yDis = btn_top_left.transform.localPosition.y - btn_right_bottom.transform.localPosition.y;
        yDis = yDis / 3;
        xDis = xDis / 2;
        for (int i = 0; i < Row; i++)
        {
            float y = btn_top_left.transform.localPosition.y - yDis * i;
            for (int j = 0; j < Col; j++)
            {
                float x = btn_top_left.transform.localPosition.x + j * xDis;
                GameObject go = Instantiate(btn_top_left);
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(x, y, -1);
                SpriteRenderer spriteNumber = go.transform.Find("Number").GetComponent<SpriteRenderer>();
                spriteNumber.sprite = numberSprites[i * Col + j];
                if (i != Row - 1)
                {
                    go.name = BtnNumFix + (i * Col + j + 1);
                }
                else
                {
                    switch (j)
                    {
                        case 0:
                            go.name = BtnClear;
                            break;
                        case 1:
                            go.name = BtnNumFix + 0;
                            break;
                        case 2:
                            go.name = BtnDelete;
                            break;
                    }
                }


            }
        }
        btn_right_bottom.SetActive(false);
        btn_top_left.SetActive(false);
        targetNum.Init();
        inputNum.Init();
    }
    public void SetTarget(int n, int num)
    {

        Vector3 dis = rightLine.position - leftLine.position;
        dis /= (n - 1);
        for (int i = 1; i < n - 1; i++)
        {
            GameObject o = Instantiate(leftLine.gameObject);
            o.transform.parent = leftLine.parent;
            o.transform.position = leftLine.position + dis * i;

        }

        inputNum.SetPos(leftLine.position, dis);
        targetNum.SetNumber(num);
    }
    public void HideTarget()
    {
        targetNum.enabled = false;
        targetNum.gameObject.SetActive(false);
    }
    internal void SetInputNum(int[] num)
    {
        inputNum.SetNumber(num);
    }

    internal void SetRed()
    {
        inputNum.SetRed();
    }
}
