// Stand-in for Unity's AnimationCurve (plain stand-in): keys joined by straight lines, held flat
// before the first key and after the last.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationCurve
    {
        private readonly List<Vector2> m_Keys = new List<Vector2>();

        public int AddKey(float time, float value)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].x < time) i++;
            if (i < m_Keys.Count && m_Keys[i].x == time) return -1;
            m_Keys.Insert(i, new Vector2(time, value));
            return i;
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0) return 0;
            if (time <= m_Keys[0].x) return m_Keys[0].y;
            for (int i = 1; i < m_Keys.Count; i++)
            {
                if (time <= m_Keys[i].x)
                {
                    Vector2 a = m_Keys[i - 1], b = m_Keys[i];
                    return a.y + (b.y - a.y) * (time - a.x) / (b.x - a.x);
                }
            }
            return m_Keys[m_Keys.Count - 1].y;
        }
    }
}
