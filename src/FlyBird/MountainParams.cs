using UnityEngine;

namespace FlyBird
{
    [System.Serializable]
    public class MountainParams
    {
        public int upNum;
        public float upOffset;
        public int downNum;
        public float downOffset;
        public float sceneLength;
        public float sceneMoveSpeed;
    }
}
