/*
 * Timing minigame. LoopBar sweeps a marker back and forth across a bar. A tap earns a star only
 * while the marker is within processWidth of the bar's centre, measured as a fraction of half the
 * bar length, and any other tap loses. Each sweep direction allows only one tap. Three stars lead
 * to a delayed win. ResetGame reads speed and width from the config, scales barfront to the width
 * and starts the sweep.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zenveLix.Unity;

public class IceSkatingGame : AbsDieGame {

    private const int MAX_STAR = 3;

    public GameObject   bar;
    public GameObject   sign;
    public GameObject   barfront;
    public Animator     armsAnimator;
    public List<SpriteRenderer> starList;
    private Sprite      lightStar;
    private Sprite      darkStar;



    private int gotStarNum ;
    /// <summary>
    /// 移动速度
    /// </summary>
    private float processmovingSpeed = 4;
    /// <summary>
    /// 宽度
    /// </summary>
    private float processWidth = 0.5f;


    private float barLen;


    private float DelayWinTime = 0.5f;

    private int lastTapDirection;
    private int nowTapDirection;

    protected override void InitOnce()
    {
        GesturesManager.Instance.OnHandleFingerDown += Tap;
        // The dark and lit sprites are copied from the first two stars, so starList needs at least
        // two entries.
        lightStar = starList[1].sprite;
        darkStar = starList[0].sprite;
    }

    protected override void ResetGame()
    {
        processmovingSpeed = gameConfig.TouchRunSpeed;
        processWidth = gameConfig.MoveBackSpeed;
        gotStarNum = 0;
        Vector3 barScale = barfront.transform.localScale;
        barScale.x = processWidth;
        barfront.transform.localScale = barScale;
        barLen = bar.GetComponent<SpriteRenderer>().bounds.size.x;
        StartCoroutine(LoopBar());
        for (int i = 0;i < starList.Count ; ++i )
        {
            starList[i].sprite = darkStar;
        }
    }

    

    void Tap (FingerEvent f)
    {

        // Taps within the first 0.3 seconds of the game timer are ignored.
        if (status != GameStatus.Runing || timer < 0.3f)
            return;
        
        float signOffset = Mathf.Abs(sign.transform.position.x - bar.transform.position.x);
        // This converts the distance to a fraction of half the bar. With barLen 4, a marker 0.6
        // from the centre gives 0.3, which scores when processWidth is 0.5.
        signOffset /= (barLen * 0.5f);
        // After one tap, lastTapDirection equals the current direction, so further taps do nothing
        // until LoopBar reverses and resets it to 0.
        if (lastTapDirection == nowTapDirection)
            return;
        lastTapDirection = nowTapDirection;

        if (signOffset < processWidth)
        {
            gotStarNum++;
            //动画
            armsAnimator.SetBool("Skate", true);
            StartCoroutine(ResetArm());
            Debug.Log("Got star " + gotStarNum);
            for (int i = 0; i < starList.Count; ++i)
            {

                // The first gotStarNum stars are lit and the rest stay dark.
                starList[i].sprite = (i < gotStarNum) ? lightStar : darkStar;
                
            }
            if ( gotStarNum == MAX_STAR)
            {
                StartCoroutine(DelayWin());
            }
            SoundManager.Instance.PauseEffect("ui_prompt");
        }else
            GameOver(false);

    }

    /// <summary>
    /// Waits two frames so the Animator can see Skate as true before it is cleared.
    /// </summary>
    IEnumerator ResetArm()
    {
        yield return null;
        yield return null;
        armsAnimator.SetBool("Skate", false);
    }

    IEnumerator DelayWin()
    {
        // GameOver is called once at once with extra flags, and again after DelayWinTime seconds
        // to finish.
        GameOver(true, true, false);
        yield return new WaitForSeconds(DelayWinTime);
        GameOver(true, true);
    }



    IEnumerator LoopBar ()
    {
        float startx = bar.transform.position.x - barLen/2;
        float endx = bar.transform.position.x + barLen/ 2;
        Vector3 pos = sign.transform.position;
        pos.x = startx;
        sign.transform.position = pos;
        bool goRight = true;
        // The sweep runs only while the game is running; after that the bar is hidden.
        while (status == GameStatus.Runing)
        {
            Vector3 pos2 = sign.transform.position;
            if (goRight )
            {
                // At each end the marker is clamped, reverses direction and clears
                // lastTapDirection, which allows a new tap.
                pos2.x += processmovingSpeed * Time.deltaTime;
                if (pos2.x > endx)
                {
                    lastTapDirection = 0;
                    pos2.x = endx;
                    goRight = false;
                }
                nowTapDirection = -1;
            }
            else
            {
                pos2.x -= processmovingSpeed * Time.deltaTime;
                if (pos2.x < startx)
                {
                    lastTapDirection = 0;
                    pos2.x = startx;
                    goRight = true;
                }
                nowTapDirection = 1;
            }
            sign.transform.position = pos2;
            yield return null;
        }
        bar.SetActive(false);
    }
}
