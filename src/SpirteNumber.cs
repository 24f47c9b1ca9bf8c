using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpirteNumber : MonoBehaviour
{
    private List<SpriteRenderer> numList;
    Stack<int> stack;
    public List<Sprite> picList;
    public Color color = Color.white;
    public float gap = 1;
    public float scale = 2;

    public void Init()
    {
        numList = new List<SpriteRenderer>();
        stack = new Stack<int>();
        float x = 0;
        for (int i = 0; i < 10; i++)
        {
            SpriteRenderer spriteRenderer = new GameObject("Num_" + i).AddComponent<SpriteRenderer>();
            spriteRenderer.transform.parent = transform;
            spriteRenderer.transform.localPosition = Vector3.zero;
            spriteRenderer.transform.Translate(x, 0, 0);
            spriteRenderer.transform.localScale = Vector3.one * scale;
            spriteRenderer.sprite = picList[i];
            spriteRenderer.color = color;
            x += gap;

            numList.Add(spriteRenderer);
        }
    }

    public void SetNumber(int num)
    {
        stack.Clear();
        int index = 0;
        if (num == 0)
        {
            numList[index].sprite = picList[0];
            numList[index].enabled = true;
            for (int i = 1; i < numList.Count; i++)
            {
                numList[i].enabled = false;
            }
        }
        else
        {
            while (num > 0 && index < numList.Count)
            {
                stack.Push(num % 10);
                num /= 10;
            }
            while (stack.Count > 0)
            {
                numList[index].sprite = picList[stack.Pop()];
                numList[index].enabled = true;
                index++;
            }
            for (int i = index; i < numList.Count; i++)
            {
                numList[i].enabled = false;
            }
        }


    }

    public void SetNumber(int[] num)
    {
        for (int i = 0; i < numList.Count; i++)
        {
            if (i < num.Length && num[i] >= 0)
            {
                numList[i].sprite = picList[num[i]];
                numList[i].enabled = true;
            }
            else
            {
                numList[i].enabled = false;
            }
        }

    }

    internal void SetRed()
    {
        StartCoroutine(Red());
    }

    IEnumerator Red()
    {
        Color originColor = numList[0].color;
        float t = 0;
        Color c = Color.white;
        int count = 4;
        float gap = 0.1f;
        while (count-- > 0)
        {


            while (t < gap)
            {
                t += Time.deltaTime;
                if (t > gap)
                {
                    t = gap;
                }
                c = Color.Lerp(originColor, Color.red, t / gap);
                foreach (SpriteRenderer tmp in numList)
                {
                    tmp.color = c;
                }

                yield return null;
            }
            yield return new WaitForSeconds(0.05f);
            while (t > 0)
            {
                t -= Time.deltaTime;
                if (t < 0)
                {
                    t = 0;
                }
                c = Color.Lerp(originColor, Color.red, t / gap);
                foreach (SpriteRenderer tmp in numList)
                {
                    tmp.color = c;
                }

                yield return null;

            }
            yield return new WaitForSeconds(0.05f);

        }

    }

    internal void SetPos(Vector3 position, Vector3 dis)
    {
        position.y = numList[0].transform.position.y;
        for (int i = 0; i < 10; i++)
        {
            numList[i].transform.position = position + dis * i;
        }

    }
}
