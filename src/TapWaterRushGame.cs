/*
 * Lets the player turn a tap handle by dragging around it while a pool fills; turning far enough
 * shuts the flow and wins. Drag measures the signed angle the finger sweeps around the handle's
 * screen centre and accumulates it. Only rotation below zero counts, and the flow width shrinks in
 * proportion until circleCount full turns, taken from gameConfig.DoorNumber, are reached.
 * UpdateGame grows the pool scale each frame in proportion to the remaining flow, so a narrower
 * stream fills it more slowly.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapWaterRushGame : AbsDieGame
{
    public Transform handBar; // 把手

    public Transform waterPool; //水池

    public Transform waterFlow; //水流
    private int circleCount; //圈数


    private float rotation;

    private Vector2 lastFingerPos;  //每次手指滑动的位置

    private Vector2 handBarCenter;

    private float pixelR = 0;

    Camera cam;

    public Transform loseBg;


    Transform waterShut;

    Transform actualPool;//显示在屏幕上的池对象
    
    public Vector3 maxPoolScale = new Vector3(2,2,2);

    private float poolHeight = 120;
    Vector3 poolScale;
    

    protected override void InitOnce()
    {
        GesturesManager.Instance.OnHandleDrag += Drag;
        cam = Camera.main;
        var r = handBar.GetComponent<SpriteRenderer>().bounds.size.x;

        var vd = cam.ScreenToWorldPoint(Vector3.zero);
        vd.x += r;
        // Dead-zone radius in pixels: the handle's world width converted to screen pixels from the
        // left edge, then quartered; finger positions nearer the centre are ignored, since small
        // radii give unstable angles.
        pixelR = cam.WorldToScreenPoint(vd).x/4 ;
        waterShut = transform.Find("Play/Shut_right/Shut_4");
        actualPool = transform.Find("Play/Shut_22");
        poolScale = waterPool.localScale;

        poolHeight = (int) actualPool.GetComponent<SpriteRenderer>().bounds.size.y;

        
        var whp = Screen.width*1.0f / Screen.height;
        var s = Vector3.one;
        s.x = whp / 0.5625f;
        
        // The background is only widened, never narrowed.
        if (s.x>1)
        {
            loseBg.localScale = s;
        }
        
    }

    protected override void ResetGame()
    {
        circleCount = (int)gameConfig.DoorNumber;
        lastFingerPos = Vector2.zero;
        waterFlow.localScale = Vector3.one;
        waterPool.localScale = poolScale;
        rotation = 0;
        handBar.localEulerAngles = Vector3.zero;
    }

    protected override void UpdateGame()
    {
        base.UpdateGame();
        if (status != GameStatus.Runing)
            return;

            var v = waterPool.localScale;

        // At full flow the scale rises by maxPoolScale - 1 over gameTime seconds; e.g. with
        // gameTime 10 and the default maximum of 2, each axis grows by 0.1 per second.
        v += (maxPoolScale - Vector3.one) * (Time.deltaTime / gameTime ) * waterFlow.localScale.x;

        waterPool.localScale = v;

        if (waterShut.GetComponent<SpriteRenderer>().bounds.size.y-poolHeight*1.0f  > 0.1 )
        {
            return;
        }
    }

    private void Drag(Gesture g)
    {
        if (status!=GameStatus.Runing)
        {
            return;
        }
        var gDrag = g as DragGesture;
        
        // The centre is recomputed on each event, so it follows the handle if it moves.
        handBarCenter = cam.WorldToScreenPoint(handBar.position);

        switch (gDrag.Phase)
        {
            case ContinuousGesturePhase.Started:
                lastFingerPos = gDrag.StartPosition;
                break;
            case ContinuousGesturePhase.Updated:
            case ContinuousGesturePhase.Ended:
                var v1 = lastFingerPos - handBarCenter;
                var v2 = gDrag.Position - handBarCenter;

                if ((v2).magnitude < pixelR)
                {
                    break;
                }

                var angle = Vector3.Angle(v1, v2);
                // A positive cross z means counterclockwise on screen; the sign turns Angle's
                // unsigned 0–180 result into a direction.
                var sign = Vector3.Cross(v1, v2).z > 0 ? 1 : -1;
                angle = angle * sign;
                Debug.Log(v1+"  "+v2+"    "+angle);

                //旋转角度

                rotation += angle;

                lastFingerPos = gDrag.Position;


                // Rotation is capped at zero, so turning back past the start does nothing and the
                // handle snaps upright.
                if (rotation >= 0)
                {
                    rotation = 0;

                    handBar.localEulerAngles = Vector3.zero;
                    return; //不会0度以上
                }
                // Example: with circleCount 2 and rotation -360, shutRatio is 0.5, which halves
                // the flow width.
                var shutRatio = Mathf.Abs(rotation / (circleCount * 360));
                
                waterFlow.localScale = new Vector3(1-shutRatio, 1, 1);
                Debug.Log(shutRatio);
                if (shutRatio >= 1)
                {
                    shutRatio = 1;
                    GameOver(true);
                }
                handBar.Rotate(new Vector3(0, 0, angle));

                break;
        }
    }
}
