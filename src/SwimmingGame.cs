/*
 * Steers a swimmer by tilting the device: a smoothed accelerometer vector moves the man in world
 * space and turns him to face along it. His position is clamped so he never rises above quan and
 * stays within x ±4.4 and, while the game is not over, at or above y -9.8. Contact reported by
 * SwimminMan wins the game. Once the game is over, the man moves straight down and keeps his last
 * rotation.
 */
using UnityEngine;
/*
 * 人的y一定小于  水面的y
 */
public class SwimmingGame : AbsDieGame
{
    
    //需要预设的变量
   
    public Transform man;

    public Transform quan;
    
    public float speed = 5f;
    
    /// <summary>
    /// Blend factor toward each new accelerometer reading; 1 uses the raw input, and 0 keeps the
    /// vector at its starting zero, so he never moves.
    /// </summary>
    public float lerp = 0.5f;
    
    protected override void InitOnce()
    {
        man.gameObject.AddComponent<SwimminMan>().Init(this);
    }

    /// <summary>
    /// 设置人的位置，和水面的位置
    /// </summary>
    protected override void ResetGame()
    {
        //调整人朝向
        var v = man.localEulerAngles;
        v.z = 90;
        man.localEulerAngles = v;
        //调整人坐标
        v = man.position;
        v.x = Random.Range(-5f, 5f);
        v.y = -7;
        man.position = v;
        //调整水面坐标
        v = quan.position;
        v.x = Random.Range(-5f, 5f);
        quan.position = v;

        // Rebind returns the animator to its default state before Die is cleared.
        man.GetComponent<Animator>().Rebind();
        man.GetComponent<Animator>().SetBool("Die", false);
    }

    Vector2 lastV = Vector2.zero;
    
    protected override void UpdateGame()
    {
        base.UpdateGame();
        //获得重力加速度的数据
        Vector2 v = Input.acceleration;
        v = Vector2.Lerp(lastV, v, lerp);
        lastV = v;

        if (status == GameStatus.Over)
        {
            v = Vector2.down;
        }
        
        // The angle from up is 0–180 on either side; mirroring it for rightward tilt gives a full
        // turn, e.g. (1, 0) gives 90, which becomes 270.
        var angle = Vector2.Angle(v, Vector2.up);

        if (v.x > 0)
        {
            angle = 360 - angle;
        }
        var newA = man.localEulerAngles;
        newA.z = angle;
        //移动后如果正好碰到水面，让人的坐标变为水面坐标 && 超过地图坐标,让他改回原来的值
        man.Translate(v * speed * Time.deltaTime, Space.World);
        var newP = man.position;
        if (newP.y > quan.position.y)
        {
            newP.y = quan.position.y;
        }
       
        if (newP.y<-9.8f && status!=GameStatus.Over)
        {
           newP.y = -9.8f;
        }

        if (newP.x>4.4f)
        {
            newP.x = 4.4f;
        }
        if (newP.x<-4.4f)
        {
            newP.x = -4.4f;
        }
        man.position = newP;

        // While over, his rotation is left as it was at the end of play.
        if (status != GameStatus.Over)
        {
            man.localEulerAngles = newA;
        }
       
    } 
    
    protected override void GameOver(bool win, bool setStatus = true, bool playAnimation = true, int otherOverAnimation = -1)
    {
        base.GameOver(win, setStatus, playAnimation, otherOverAnimation);

        if (!win)
        {
            man.GetComponent<Animator>().SetBool("Die", true);
        }
       
    }
    
    public void HitQuan()
    {
        GameOver(true);
    }
    
        
}
