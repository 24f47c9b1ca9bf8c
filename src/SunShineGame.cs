/*
 * Drives a finger-drawing game in which each stroke is drawn as a DrawWireLine and check points
 * are switched off when the line passes near them. EraserTexture keeps a fresh writable copy of
 * the ink sprite's texture, which is restored on each ResetGame. FingerMove decides when to start
 * a new line, and AddFingerPoint appends points and clears the nearby check points. Once the
 * cleared fraction reaches winErasePercent, the game is won and GameOver destroys all lines. Input
 * is ignored until ReadyToErase sets the status to running.
 */
using System.Collections.Generic;
using UnityEngine;

public class EraserTexture :MonoBehaviour
{
	Camera cam;
	public Texture2D texRender;
	
	public SpriteRenderer render;
	public Texture2D originPic;

	/// <summary>
	/// Must run before ResetTexture: it records the sprite's current texture as the original that
	/// later copies are made from.
	/// </summary>
	internal void Init()
	{
		cam = Camera.main;
		render = GetComponent<SpriteRenderer>();
		originPic = render.sprite.texture;
	}
	/// <summary>
	/// Copies the original's mip-0 pixels into a new texture of the same size and swaps in a sprite
	/// built on it, so later changes never touch originPic. The previous copy is destroyed first,
	/// so repeated resets don't pile up textures. originPic must be readable for GetPixels32 to
	/// succeed.
	/// </summary>
	public void ResetTexture()
	{
		var pix = originPic.GetPixels32(0);
		
		if (texRender!=null)
		{
			Destroy(texRender);
		}
		texRender = new Texture2D(originPic.width, originPic.height);
		texRender.SetPixels32(pix);
		texRender.Apply();
		// The new sprite reuses the current sprite's rect with a centred pivot.
		render.sprite = Sprite.Create(texRender, render.sprite.rect, new Vector2(0.5f, 0.5f));

		
	}
}
public class SunShineGame : AbsDieGame
{
    public GameObject inkPic;

    public GameObject inkpic2;

    public Material lineMaterial;
    public Transform checkPoints;

    public bool checkTarget = true;
    /// <summary>
    /// World z given to every line point.
    /// </summary>
    public float lineZ = -1f;

    Camera cameraMain;
    private List<DrawWireLine> lineList; //线集合
    EraserTexture eraserTexture;
    private Vector2 lastMousePos = Vector2.zero;

    private int checkPointCount;
    private int remainingCount;//剩余未擦掉数量
    private bool hasStart;
    protected override void InitOnce()
    {
        eraserTexture = inkPic.AddComponent<EraserTexture>();
        eraserTexture.Init();
        lineList = new List<DrawWireLine>();
        cameraMain = Camera.main;
        GesturesManager.Instance.OnHandleFingerMove += FingerMove;
        last3points = new Vector2[3];
        // Minimum finger travel in pixels before a new direction sample is taken: 25 px at a width
        // of 1080, scaling with screen width, e.g. 50 px at 2160.
        minD = 25 * Screen.width / 1080.0f;

        // Stretches both ink images horizontally by the aspect ratio relative to 9:16; on a
        // 1080x2340 screen the x scale is 0.4615 / 0.5625 ≈ 0.82.
        var whp = Screen.width * 1.0f / Screen.height;
        
        var s = Vector3.one;
        s.x = whp / 0.5625f;

        inkPic.transform.localScale = s;
        inkpic2.transform.localScale = s;
    }

    /// <summary>
    /// Reactivates and counts every direct child of checkPoints; the status returns to Inited, so
    /// strokes are ignored until ReadyToErase.
    /// </summary>
    protected override void ResetGame()
    {
        eraserTexture.ResetTexture();
        
        checkPointCount = 0;
        foreach (Transform o in checkPoints)
        {
            checkPointCount++; //单位检测数
            o.gameObject.SetActive(true);

        }

        remainingCount = checkPointCount; //剩余检测数

        status = GameStatus.Inited;
        hasStart = false;
    }
    
    
    /// <summary>
    /// Fraction of check points that must be cleared to win; with 4 points, the third cleared one
    /// wins, since 1 - 1/4 = 0.75.
    /// </summary>
    public float winErasePercent = 0.7f;

    /// <summary>
    /// Also sets the clearing radius: a check point clears when a line point is within 0.6 ×
    /// LineWidth of it, which is 0.12 world units by default.
    /// </summary>
    public float LineWidth = 0.2f;
    
    
    public int vertexCount = 80;

    

    /// <summary>
    /// 玩家准备开始擦除
    /// </summary>
    public void ReadyToErase()
    {
        status = GameStatus.Runing;
    }

    private Vector2 lastPoint;

    /// <summary>
    /// 滑动效果
    /// </summary>
    /// <param name="fe"></param>
    
    private void FingerMove(FingerEvent fe)
    {
        if (status != GameStatus.Runing || fe.Finger.Index != 0)
        {
            return;
        }

        var feDl = fe as FingerMotionEvent;
        if (hasStart)
        {
            if ((fe.Position-last3points[2]).magnitude>minD)
            {
                last3points[0] = last3points[1];
                last3points[1] = last3points[2];
                last3points[2] = fe.Position;
                var v1 = last3points[1] - last3points[0] ;
                var v2 = last3points[2] - last3points[1] ;
                var angle = Vector2.Angle(v1, v2);
                // Example: moving right and then straight back left gives 180 degrees and breaks
                // the line.
                if (angle>90)
                {
                    hasStart = false;
                }   
            }
            
        }

        // Seeding all three samples at the current point makes the next steps measure from here.
        if (!hasStart)
        {
            last3points[0] = last3points[1] = last3points[2] =fe.Position ;
        }
        

        //当满足条件时添加新线
        if (feDl.Phase == FingerMotionPhase.Started || !hasStart)
        {
            GameObject g = new GameObject("Line_" + lineList.Count);

            g.transform.parent = this.transform;
            g.transform.localPosition = Vector3.zero;


            var v = g.AddComponent<DrawWireLine>();
            v.Init(LineWidth, lineMaterial, vertexCount);
            lineList.Add(v);
            hasStart = true;
        }

        // The end point is still added below, and the next move starts a new line.
        if (feDl.Phase == FingerMotionPhase.Ended) //滑动结束 线和中断
        {
            hasStart = false;
        }

        AddFingerPoint(fe.Position);
    }


    float minD;

    Vector2[] last3points;

    protected override void GameOver(bool win)
    {
        base.GameOver(win);
        // Lines are destroyed on every game end, win or lose, after the base handling.
        for (int i = lineList.Count - 1; i >= 0; i--)
        {
            Destroy(lineList[i].gameObject);
        }
        lineList.Clear();
    }

    /// <summary>
    /// 添加一个点
    /// </summary>
    private void AddFingerPoint(Vector2 fingerPos)
    {
        // There is nothing to draw into until the first line exists.
        if (lineList.Count == 0)
            return;
        // The screen point has z 0; the resulting world z is then replaced by lineZ.
        var wordPos = cameraMain.ScreenToWorldPoint(fingerPos);
        wordPos.z = lineZ;


        var l = lineList[lineList.Count - 1];

        // Points too close to the previous one are skipped entirely, including the check-point
        // test.
        if (!l.IsTooCloseToLastPoint(wordPos))
        {
            l.AddPoint(wordPos);
            //判断通过
            foreach (Transform checkPos in checkPoints)
            {
                if (!checkPos.gameObject.activeSelf)
                {
                    continue;
                }

                
                // The distance ignores z, so only the position in the screen plane matters.
                var dis = ((Vector2)(checkPos.position - wordPos)).magnitude;
                if (dis < LineWidth*0.6f)
                {
                    checkPos.gameObject.SetActive(false);
                    remainingCount--;
                }
            }
            // Checked after every accepted point; since check points only switch off until the
            // next ResetGame, this fraction only grows.
            if ((1 - remainingCount * 1.0f / checkPointCount) >= winErasePercent)
            {
                GameOver(true);
            }
        }
    }
}
