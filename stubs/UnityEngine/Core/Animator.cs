// Stand-in for Unity's UnityEngine.Animator, AnimatorStateInfo, StateMachineBehaviour and
// ScriptableObject, written for this project. It plays no clips: it keeps parameters and the
// current state the host sets (Host.SetState); the host calls animation events and OnStateExit.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal AnimatorStateInfo state, defaultState;
        internal bool hasDefaultState;

        public float speed { get; set; } = 1;

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public int GetInteger(string name)
        {
            return ints.TryGetValue(name, out var v) ? v : 0;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out var v) && v;
        }

        // Kept set (there is no transition to consume it), readable with GetBool.
        public void SetTrigger(string name)
        {
            bools[name] = true;
        }

        // Parameters back to 0/false and the state back to the first one the host set.
        public void Rebind()
        {
            ints.Clear();
            bools.Clear();
            state = defaultState;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return state;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;

        internal AnimatorStateInfo(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }

        public bool IsName(string name)
        {
            return name == this.name;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
