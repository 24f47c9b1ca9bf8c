/*
 * Coin-collecting bonus minigame. ResetGame spawns coinSums[level] coins under coinParent,
 * alternating left and right in rows RowHight apart. UpdateGame scrolls them down at
 * LevelSpeeds[level] and shrinks the coins and the role as they move higher. Dragging moves the
 * role, and its LevelUpRole trigger hides what it touches and calls GotCoin. TimeOverGameResult is
 * set true.
 */
using System.Collections.Generic;
using UnityEngine;
using zenveLix.Unity;

public interface CoinsCollectInterface
{
    void GotCoin (bool iscoin = true);
}

public class LevelUpGame : AbsDieGame, CoinsCollectInterface
{
    public GameObject coin;
    public Transform coinParent;
    public Transform role;
    public List<Sprite> coinSprites;
    public float[] LevelSpeeds;
    public float[] coinSums;
    private Camera cam;

    public float lerp = 0.3f;
    public float RowHight = 4f;
    private float X;
    private float Y;
    public float RoleScale = 0.7f;
    private float speed;
    private List<Transform> coins;

    private Dictionary<Transform, float> initXDict;

    private void Start()
    {
    }

    public void GotCoin(bool iscoin = true)
    {
        Scores.Instance.GetLevelUpCoin();
        SoundManager.Instance.PlayEffect("Gold_collection");
    }

    protected override void InitOnce()
    {
        coins = new List<Transform>();
        initXDict = new Dictionary<Transform, float>();
        TimeOverGameResult = true;
        GesturesManager.Instance.OnHandleDrag += OnDrag;
        role.gameObject.AddComponent<LevelUpRole>().Init(this);
        cam = Camera.main;
        Y = 9.6f;
        // X scales 5.4 by the aspect ratio compared with 9:16. A 9:16 screen gives 5.4, and a 3:4
        // screen gives 0.75 / 0.5625 × 5.4 = 7.2.
        X = Screen.width * 1f / Screen.height / (9f / 16) * 5.4f;
        coin.SetActive(false);
    }

    protected override void ResetGame()
    {
        speed = LevelSpeeds[gameConfig.level];
        for (int i = 0; i < coinSums[gameConfig.level]; i++)
        {
            GameObject newCoin = Instantiate(coin);
            newCoin.GetComponent<SpriteRenderer>().sprite = coinSprites[Random.Range(0, coinSprites.Count)];
            newCoin.transform.parent = coinParent;
            // Even indices go in the left half and odd ones in the right. i / 2 puts two coins in
            // each row, with up to one unit of vertical jitter.
            newCoin.transform.localPosition = new Vector3((i % 2 == 0) ? Random.Range(-X, 0) : Random.Range(0, X),
                                                            i / 2 * RowHight + Random.Range(-1, 1f), 0);
            // The spawn x is stored so that UpdateGame can scale it toward the centre.
            initXDict.Add(newCoin.transform, newCoin.transform.position.x);
            newCoin.SetActive(true);
            coins.Add(newCoin.transform);
        }

        // This gives the scroll enough time for every row: 20 coins, RowHight 4 and speed 5 give
        // (9.6 + 40) / 5 = 9.92 seconds.
        gameTime = (9.6f + 0.5f * (coinSums[gameConfig.level] * RowHight)) / speed;
    }

    protected override void UpdateGame()
    {
        base.UpdateGame();
        coinParent.Translate(Vector3.down * speed * Time.deltaTime);
        foreach (Transform t in coins)
        {
            // Scale is 1 at y = -9.6 and 0.5 at y = 9.6, so y = 0 gives 0.75.
            t.localScale = Vector3.one * (1f - 0.5f * (t.position.y + 9.6f) / 19.2f);
            Vector2 pos = t.position;
            // Scaling x together with size pulls coins toward the centre as they rise.
            pos.x = initXDict[t] * t.localScale.x;
            t.position = pos;
        }
        role.localScale = Vector3.one * RoleScale * (1f- 0.5f* (role.position.y+9.6f) / 19.2f);
    }


    private void OnDrag(Gesture g)
    {
        if (status != GameStatus.Runing)
            return;
        Vector3 temp = cam.ScreenToWorldPoint(g.Position);
        // The role moves only a lerp fraction of the way to the finger each drag event and is then
        // clamped to ±X and ±Y.
        temp = Vector3.Lerp(role.position, temp, lerp);
        if (temp.x > X)
            temp.x = X;
        if (temp.x < -X)
            temp.x = -X;
        if (temp.y > Y)
            temp.y = Y;
        if (temp.y < -Y)
            temp.y = -Y;
        role.position = temp;
    }
}

public class LevelUpRole : MonoBehaviour
{
    private CoinsCollectInterface game;

    public void Init(CoinsCollectInterface game)
    {
        this.game = game;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any trigger that touches the role is hidden. The name check passes true for objects
        // named Coin, but GotCoin does not read the flag.
        collision.gameObject.SetActive(false);
       game.GotCoin(collision.gameObject.name.StartsWith("Coin"));
    }
}
