/*
 * Each render pass computes a projectile-style arc from this object's position and facing, and
 * places up to 26 child sphere transforms along it more than 0.3 units apart. SetG lowers gravity,
 * which flattens the arc; once gravity drops below 0.02 it snaps back to 0.1, so a steady hold
 * cycles the arc. CatchBookGame hit-tests against these sphere transforms.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaoLine : MonoBehaviour
{
    Material m_LineMat;
    const float InitGravity = 0.1f;
    [Range(0.0F, 1.0f)]
    float gravity = InitGravity;
    const float length = 0.2f;
    public float maxLength = 50;
    private List<Vector3> m_List = new List<Vector3>();
    public List<Transform> points;
    public void SetG(float g)
    {
        gravity -= g;
        if (gravity < 0.02f)
            gravity = InitGravity;
    }
    void Start()
    {
        points = new List<Transform>();
        // Children must be named "Sphere (0)" through "Sphere (25)"; a missing name leaves a null
        // entry.
        for (int i = 0; i < 26; i++)
        {
            points.Add(transform.Find("Sphere (" + i + ")"));
        }
    }

    public void OnRenderObject()
    {
        CreateLineMaterial();
        m_LineMat.SetPass(0);


        //数学公式 X = v0*t 
        //Y = v0*t  -1/2 * a*(t^2) ,其中g=a
        Vector3 oriPos = transform.position;//保留原点
        // Each step advances 0.2 units along the forward direction.
        Vector3 target = (transform.rotation * Vector3.forward) * length;
        Vector3 pos = oriPos;
        Vector3 lastPos = pos;
        m_List.Add(pos);
        float t = 0, drawnLength = 0;
        int pointIndex = 0;
        Vector3 lastPointPos = oriPos;
        var p = (points[pointIndex++]).transform;
        p.position = pos;
        // Steps continue until the summed path length reaches maxLength.
        while (drawnLength < maxLength)
        {
            t++;
            // The drop grows linearly with the step count t, which traces a parabola. With gravity
            // 0.1, step 1 drops 0.01 and step 2 drops 0.02.
            pos = lastPos + target + Vector3.up * t * (-gravity) * InitGravity;
            drawnLength += Vector3.Distance(lastPos, pos);
            m_List.Add(pos);
            if ((lastPointPos - pos).magnitude > 0.3f)
            {
                lastPointPos = pos;
                // Spacings beyond the 26th sphere are skipped; spheres the arc does not reach keep
                // their previous positions.
                if(pointIndex < points.Count)
                    (points[pointIndex++]).transform.position = pos;
                
            }
            lastPos = pos;
        }
        m_List.Clear();
    }

    private void CreateLineMaterial()
    {
        // The material is created on the first render and kept hidden and unsaved.
        if (!m_LineMat)
        {
            Shader shader = Shader.Find("Unlit/Color");
            m_LineMat = new Material(shader);
            m_LineMat.hideFlags = HideFlags.HideAndDontSave;
            m_LineMat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            m_LineMat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            m_LineMat.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
            m_LineMat.SetInt("_ZWrite", 0);
        }
    }
}
