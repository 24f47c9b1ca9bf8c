using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class CodeLockGame : AbsDieGame
{
    private InputBoard inputBoard;
    private int[] num;
    private GameObject selectNum;
    private int COUNT = 4;
    private int targetNum = 12345;
    private int min = 1000;
    private int max = 10000;


    protected override void InitOnce()
    {
        inputBoard = transform.Find("Playing").GetComponent<InputBoard>();

        GesturesManager.Instance.OnHandleFingerDown += PressNumber;
        GesturesManager.Instance.OnHandleFingerUp += PressUpNumber;

        inputBoard.Init();

    }



    protected override void ResetGame()
    {
        Scores.Instance.ClearLevelUpCoin();

        COUNT = (int)gameConfig.DoorNumber;
        if (COUNT < 2)
        {
            COUNT = 4;
        }
        num = new int[COUNT];
        for (int i = 0; i < COUNT; i++)
        {
            num[i] = -1;
        }
        targetNum = (int)Random.Range(Mathf.Pow(10, COUNT - 1), Mathf.Pow(10, COUNT));
        inputBoard.SetTarget(COUNT, targetNum);
        inputBoard.SetInputNum(num);
    }
    private void PressNumber(FingerEvent e)
    {

        if (status != GameStatus.Runing)
        {
            return;
        }

        if (e.Selection)
        {
            ClickBtn(e.Selection, false);
        }

    }
    private void PressUpNumber(FingerEvent e)
    {
        if (status != GameStatus.Runing)
        {
            return;
        }
        ClickBtn(e.Selection, true);
    }
    private void ClickBtn(GameObject obj, bool isUp)
    {
        if (isUp && selectNum != null)
        {
            selectNum.GetComponent<SpriteRenderer>().sprite = inputBoard.IdleBtnSprite;
        }
        if (obj == null)
        {
            return;
        }
        if (isUp)
        {
            if (selectNum == null || selectNum != obj)
            {
                return;
            }

        }
        if (!isUp)
        {
            selectNum = obj;
        }

        bool bBtn = true;
        if (obj.name.StartsWith(InputBoard.BtnNumFix))
        {
            if (isUp)
            {
                for (int i = 0; i < num.Length; i++)
                {
                    if (num[i] == -1)
                    {
                        num[i] = int.Parse(obj.name.Split('_')[2]);
                        break;
                    }
                }
            }
        }
        else if (obj.name.Equals(InputBoard.BtnClear))
        {
            if (isUp)
            {
                for (int i = num.Length - 1; i >= 0; i--)
                {
                    num[i] = -1;
                }
            }
        }
        else if (obj.name.Equals(InputBoard.BtnDelete))
        {
            if (isUp)
            {
                if (isUp)
                {
                    for (int i = num.Length - 1; i >= 0; i--)
                    {
                        if (num[i] != -1)
                        {
                            num[i] = -1;
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            bBtn = false;
        }
        if (bBtn)
        {
            inputBoard.HideTarget();
            obj.GetComponent<SpriteRenderer>().sprite = isUp ? inputBoard.IdleBtnSprite : inputBoard.PressBtnSprite;
            if (!isUp)
            {
                zenveLix.Unity.SingletonScript<SoundManager>.Instance.PlayEffect(Random.Range(0, 2) == 1 ? "elevator_click" : "elevator_click2", false);
            }

            inputBoard.SetInputNum(num);
            int inputNum = 0;
            int count = 0;
            for (int i = 0; i < num.Length; i++)
            {
                if (num[i] != -1)
                {
                    inputNum = inputNum * 10 + num[i];
                    count++;
                }
            }
            if (count == COUNT)
            {
                if (inputNum != targetNum)
                {
                    StartCoroutine(DelayLose());
                    return;
                }
            }
            if (inputNum == targetNum)
            {
                GameOver(true);
            }
        }


    }



    IEnumerator DelayLose()
    {
        GameOver(false, true, false, -1);
        inputBoard.SetRed();
        yield return new WaitForSeconds(1.2f);
        GameOver(false);
    }

}
