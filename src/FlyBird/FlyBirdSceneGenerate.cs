/*
 * Builds and scrolls a strip of top and bottom obstacles for one level. Init takes that level's
 * MountainParams and spawns obstacles from randomly chosen prefabs as children of parent.
 * UpdateScene slides parent left and adds up the distance travelled, and IsRunAll reports when
 * that distance reaches the level's sceneLength. Reset clears the distance and puts parent back at
 * sceneStartXPos. targetParm is set only in Init, so UpdateScene and IsRunAll need Init to run
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FlyBird
{
    [System.Serializable]
    public class FlyBirdSceneGenerate
    {
        [SerializeField]
        GameObject                  parent;
        [SerializeField]
        float                       sceneStartXPos = 7.25f;
        List<GameObject>            upList = new List<GameObject>();
        List<GameObject>            downList = new List<GameObject>();
        MountainParams              targetParm;
        float                       currentRunLength;
        [SerializeField]
        List<GameObject>            up;
        [SerializeField]
        List<GameObject>            down;
        [SerializeField]
        List<MountainParams>        mountParamList;

        public void Init(int level, float gameTime)
        {
            // level is used directly as an index, so it must lie within mountParamList.
            targetParm = mountParamList[level];
            GenerateObj(up, upList, targetParm.upNum, targetParm.upOffset, true);
            GenerateObj(down, downList, targetParm.downNum, targetParm.downOffset, false);
        }

        public void UpdateScene(float deltaTime)
        {
            parent.transform.position += Vector3.left * deltaTime * targetParm.sceneMoveSpeed;
            // The distance grows by exactly as much as parent moved this frame; for example, speed
            // 3 and deltaTime 0.02 add 0.06 to both.
            currentRunLength += deltaTime * targetParm.sceneMoveSpeed;
        }

        public void Reset()
        {
            currentRunLength = 0;
            // Obstacles are children of parent, so moving parent back also moves every spawned
            // obstacle back.
            parent.transform.position = new Vector3(sceneStartXPos, 0, 0);
        }

        public bool IsRunAll()
        {
            if ( currentRunLength >= targetParm.sceneLength )
                return true;
            return false;
        }

        /// <summary>
        /// Generates the object.
        /// </summary>
        /// <param name="prefabList">Prefab list.</param>
        /// <param name="targetList">Target list.</param>
        /// <param name="num">Number.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="isUp">If set to <c>true</c> is up.</param>
        void GenerateObj(List<GameObject> prefabList , List<GameObject> targetList ,int num, float offset , bool isUp)
        {
            // Instances from an earlier Init are destroyed before new ones are spawned, so calling
            // Init again does not pile up obstacles. The null check skips entries that are already
            // destroyed.
            foreach ( GameObject o in targetList )
            {
                if (o != null)
                    Object.DestroyImmediate(o);
            }
            targetList.Clear(); 

            for (int i = 0; i < num; ++i)
            {
                // The integer Random.Range excludes its upper bound, so any index from 0 to
                // Count-1 can be picked.
                GameObject target = prefabList[Random.Range(0 , prefabList.Count)];
                MountainArea area = GetArea(target , isUp);
                // Obstacles are spaced offset apart, starting at parent's current x; with offset
                // 3, the third one (i = 2) sits at parent.x + 6. Its height is random within the
                // band from GetArea.
                GameObject mountain = GameObject.Instantiate(target , 
                                                             new Vector3(parent.transform.position.x + i * offset , Random.Range(area.Min , area.Max) ,0) 
                                                             , Quaternion.identity ,parent.transform); 
                
                targetList.Add(mountain);
               
            }

        }

        MountainArea GetArea (GameObject obj , bool isUp)
        {
            MountainArea area; 

            // The band is centred on 9.6 and extends half of 0.01 times the texture height each
            // way; a texture height of 400 gives 7.6 to 11.6.
            float topY = 9.6f + (obj.GetComponent<SpriteRenderer>().sprite.texture.height *0.01f * 0.5f) ;
            float bottomY = 9.6f - (obj.GetComponent<SpriteRenderer>().sprite.texture.height *0.01f * 0.5f);
            if ( isUp)
            {
                area.Max = topY;
                area.Min = bottomY;
            }
            else
            {
                // Lower obstacles mirror the band below zero, so the same sprite gives -11.6 to
                // -7.6.
                area.Max = -bottomY;
                area.Min = -topY;
            }

            return area;
        }

    }

}
