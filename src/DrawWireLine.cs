using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawWireLine : MonoBehaviour
{

    private LineRenderer m_LineRenderer;
    public List<Vector3> m_Points;
    private float lineWidth;

    public void AddPoint(Vector3 position)
    {
        m_Points.Add(position);
        m_LineRenderer.positionCount = m_Points.Count;
        m_LineRenderer.SetPosition(m_LineRenderer.positionCount - 1, position);
    }

    public void AddAndJudge(DrawWireLine dwl)
    {
        if (m_Points == null)
        {
            m_Points = new List<Vector3>();
        }
        for (int i = 0; i < dwl.m_Points.Count; i++)
        {
            Vector3 v = dwl.m_Points[i];
            if (IsTooCloseToLastPoint(v))
            {
                return;
            }
            else
            {
                m_Points.Add(v);
            }
        }

    }

    public bool IsTooCloseToLastPoint(Vector3 position)
    {
        if (m_Points.Count == 0)
        {
            return false;
        }
        return (m_Points[m_Points.Count - 1] - position).magnitude < lineWidth / 10;
    }
    public List<Vector3> GetPoints()
    {
        return m_Points;
    }


    protected virtual void Reset()
    {
        if (m_LineRenderer != null) m_LineRenderer.positionCount = 0;
        if (m_Points != null) m_Points.Clear();
    }

    AnimationCurve GetLineWithCurve()
    {
        bool isLoop = true;
        AnimationCurve c = new AnimationCurve();
        if (isLoop)
        {
            c.AddKey(0f, 0f);
            c.AddKey(0.1f, 0.5f);
            c.AddKey(0.9f, 0.5f);
            c.AddKey(1, 0);
        }
        else
        {
            c.AddKey(0, 1);
            c.AddKey(1, 1);
        }

        return c;
    }

    [ContextMenu("Test")]
    public void Test()
    {
        m_LineRenderer = gameObject.AddComponent<LineRenderer>();

        m_LineRenderer.positionCount = 0;
        m_LineRenderer.startColor = Color.white;
        m_LineRenderer.endColor = Color.white;
        m_LineRenderer.startWidth = 1;
        m_LineRenderer.endWidth = 1;
        m_LineRenderer.useWorldSpace = true;
        m_LineRenderer.numCapVertices = 5;
        m_LineRenderer.numCornerVertices = 5;
        m_LineRenderer.positionCount = m_Points.Count;
        for (int i = 0; i < m_Points.Count; i++)
        {
            m_LineRenderer.SetPosition(i, m_Points[i]);

        }
    }
    public void Init(float lineWidth, Material lineMaterial, int vertexCount)
    {
        m_LineRenderer = gameObject.AddComponent<LineRenderer>();
        m_LineRenderer.positionCount = 0;
        m_LineRenderer.material = lineMaterial;
        m_LineRenderer.startColor = Color.white;
        m_LineRenderer.endColor = Color.white;
        m_LineRenderer.startWidth = lineWidth;
        m_LineRenderer.endWidth = lineWidth;
        m_LineRenderer.useWorldSpace = true;
        m_LineRenderer.numCapVertices = vertexCount;
        m_LineRenderer.numCornerVertices = vertexCount;
        m_Points = new List<Vector3>();
        this.lineWidth = lineWidth;
    }
}
