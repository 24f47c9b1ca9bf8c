/*
 * Moves the player down the screen every frame and steers it left or right toward the side of the
 * latest touch. Hitting a cactus trigger loses, reaching winTrigger wins, and running out of time
 * also wins.
 */
using System.Collections.Generic;
using zenveLix.Unity;
using UnityEngine;

public class PassCactusGame : AbsDieGame
{
    [SerializeField] GameObject player;
    float hDirect;
    [SerializeField] Vector2 playerStartPose;
    [SerializeField] PassCactusWinTrigger winTrigger;
    float p;

    [Header("地图")]
    [SerializeField] List<GameObject> mapList = new List<GameObject>();
    [Header("往前速度")] [SerializeField] float hMoveSpeed = 10;
    [Header("左右移动速度")] [SerializeField] float VMoveSpeed = 10;

    protected override void InitOnce()
    {
        TimeOverGameResult = true;
        //PassCactusGameTrigger 碰撞检测
        player.GetComponent<PassCactusGameTrigger>().overFun += OnColliderCactus;
        winTrigger.overFun += ToEnd;
        // levelHard is 1-based and picks which map is activated, once per instance.
        mapList[levelHard - 1].SetActive(true);
        GesturesManager.Instance.OnHandleFingerDown += PressNumber;
    }

    protected override void ResetGame()
    {
        // Until the first touch, the player moves straight down.
        hDirect = 0;
        //角色回到初始位置
        player.transform.position = playerStartPose;
    }

    protected override void UpdateGame()
    {
        if (status != GameStatus.Runing)
        {
            return;
        }

        player.transform.position -= new Vector3(hMoveSpeed * hDirect * Time.deltaTime,VMoveSpeed*Time.deltaTime);
    }

    void PressNumber(FingerEvent e)
    {
        if (status != GameStatus.Runing)
        {
            return;
        }

        p = 0;
        p = e.Position.x / Screen.width;
        p = p - 0.5f;

        // Compares the touch position with the player's x scaled by 9.6. For example, a touch at
        // 75% of the width with the player at x 0 gives p 0.25 and hDirect -1, and the subtraction
        // in UpdateGame then moves the player right.
        p = p - player.transform.position.x / 9.6f;

        hDirect = p > 0 ? -1 : 1;
    }

    void ToEnd()
    {
        GameOver(true);
    }

    private void OnColliderCactus()
    {
        GameOver(false);
    }
}
