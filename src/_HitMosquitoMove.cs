/*
 * Moves a spawned insect toward a random one of the first five waypoints in prePosion of the
 * _HitMosquito(Clone) game. It moves a fixed step of that game's speed each frame. It picks a new
 * waypoint once within 0.2 units and stands still while the time scale is near zero.
 */
using UnityEngine;

//拍蚊子游戏 数量 位置 设置
public class _HitMosquitoMove : MonoBehaviour

{
    public _HitMosquitoGame _Hit;

    float distanceToTarget;
    bool move = true;
    int targetIndex;
    // Use this for initialization
    void Start()
    {     //找到目标
        _Hit = GameObject.Find("_HitMosquito(Clone)").GetComponent<_HitMosquitoGame>();
        targetIndex = Random.Range(0, 5);
    }
    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale < 0.01f) return;
        distanceToTarget = Vector3.Distance(transform.position, _Hit.prePosion[targetIndex].transform.position);

        transform.position = Vector3.MoveTowards(transform.position, _Hit.prePosion[targetIndex].transform.position, _Hit.speed);

        if (distanceToTarget <= 0.2)
        {
            targetIndex = Random.Range(0, 5);

        }

    }


}
