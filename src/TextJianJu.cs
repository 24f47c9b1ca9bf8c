/*
 * Widens letter spacing on UI text by moving each character's vertices right by _textSpacing times
 * its index, leaving the first character in place. Line only records a vertex range at six
 * vertices per character: start 12 and length 3 give end 29 and count 18.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 一行文字的顶点范围
/// </summary>
public class Line
{
    private int _startVertexIndex;
    private int _endVertexIndex;
    private int _vertexCount;

    public Line(int startVertexIndex, int length)
    {
        _startVertexIndex = startVertexIndex;
        _endVertexIndex = length * 6 - 1 + startVertexIndex;
        _vertexCount = length * 6;
    }

    public int StartVertexIndex
    {
        get { return _startVertexIndex; }
    }

    public int EndVertexIndex
    {
        get { return _endVertexIndex; }
    }

    public int VertexCount
    {
        get { return _vertexCount; }
    }
}

/// <summary>
/// 设置Text字体间距
/// </summary>
public class TextJianJu : BaseMeshEffect
{
    public float _textSpacing;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive() || vh.currentVertCount == 0)
        {
            return;
        }
        List<UIVertex> list = new List<UIVertex>();

        vh.GetUIVertexStream(list);
        var index = vh.currentIndexCount;

        // The stream holds six vertices per character but vh holds four. Stream slots 0 to 2 map
        // to quad corners 0 to 2 and slot 4 maps to corner 3; slots 3 and 5 repeat corners already
        // written. Example: with spacing 2, i = 16 moves the third character by 4 and writes
        // vertex 11.
        for (int i = 6; i < index; i++)
        {
            UIVertex vt = list[i];
            vt.position += new Vector3(_textSpacing * (i / 6), 0);
            list[i] = vt;


            //判断是否是前三个图元
            if (i % 6 <= 2)
            {

                vh.SetUIVertex(vt, (i / 6) * 4 + i % 6);
            }

            //判断是否为第5个图元
            if (i % 6 == 4)
            {

                //判断是否大于第5个图元时 设置前一个图元
                vh.SetUIVertex(vt, (i / 6) * 4 + i % 6 - 1);
            }
        }
    }
}
