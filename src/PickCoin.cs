/*
 * Runs an endless collecting round. The role is dragged around a bounded area while coins and
 * bombs scroll down at a speed that grows to maxSpeed. Objects that fall below y -10, or that have
 * been deactivated, are moved to a new row above, so the fixed pools are reused forever. GotCoin
 * is the collect callback: a coin adds a level-up coin, while a bomb stores the coins and loses.
 * The timer is held off, so in the shown code only a bomb ends the round.
 */
using System.Collections.Generic;
using zenveLix.Unity;
using UnityEngine;

public class PickCoin : AbsDieGame, CoinsCollectInterface
{
    public bool Debug;

    public GameObject coin;
    public GameObject boom;

    public Transform coinParent;
    public Transform boomParent;

    public Transform role;

    public float lerp = 0.3f;
    public float speed = 8f;
    public float maxSpeed = 15f;
    public float speedUpTime = 10f;
    float startSpeed;

    public List<Sprite> coinSprites;

    Camera cam;

    public float RowHight = 4;
    public float RoleScale = 0.7f;

    public int poolCount = 50;

    float X;
    float Y;

    List<Transform> coins;
    List<Transform> booms;

    int coinRow;
    int boomRow;

    int coinsInRow;

    private void Start()
    {
        // Debug lets the scene run on its own by doing the setup and starting the round directly.
        if(Debug)
        {
            InitOnce();
            ResetGame();
            status = GameStatus.Runing;
        }    
    }

    public void GotCoin(bool iscoin = true)
    {
        if (iscoin == true)
        {
            Scores.Instance.GetLevelUpCoin();
            SingletonScript<SoundManager>.Instance.PlayEffect("Gold_collection", false);
        }
        else
        {
            Scores.Instance.StoreLevelUpCoin();
            GameOver(false);
        }
    }


    protected override void InitOnce()
    {
        coins = new List<Transform>();
        booms = new List<Transform>();

        GesturesManager.Instance.OnHandleDrag += OnDrag;
        role.gameObject.AddComponent<LevelUpRole>().Init(this);
        cam = Camera.main;
        startSpeed = speed;

        Y = 9.6f;
        // The horizontal half-width scales with the screen's aspect ratio: 5.4 at 9:16 and 7.2 at
        // 3:4. Y is a fixed 9.6.
        X = Screen.width * 1f / Screen.height / 0.5625f * 5.4f;
        coin.SetActive(false);
        boom.SetActive(false);
    }

    protected override void ResetGame()
    {
        foreach (var item in coins) Destroy(item.gameObject);
        foreach (var item in booms) Destroy(item.gameObject);
        coins.Clear();
        booms.Clear();
        speed = startSpeed;
        //coins
        for (int i = 0; i < poolCount; i++)
        {
            var go = GameObject.Instantiate(coin);
            go.GetComponent<SpriteRenderer>().sprite = coinSprites[Random.Range(0, coinSprites.Count)];
            go.transform.parent = coinParent;
            // Places two coins per row, even indices on the left half and odd ones on the right,
            // each jittered by ±1. With poolCount 50, rows 0–24 are filled and coinRow starts at
            // 25.
            go.transform.localPosition = new Vector3(i%2==0? Random.Range(-X,0):Random.Range(0,X), i/2 * RowHight + Random.Range(-1f, 1f),0);
            go.SetActive(true);
            coins.Add(go.transform);
        }

        //booms
        var initRow = 3;
        for (int i = 0; i < poolCount / 10; i++)
        {
            var go = GameObject.Instantiate(boom);
            go.transform.parent = boomParent;
            // Creates poolCount / 10 bombs (5 for 50), one every fifth coin-row spacing starting
            // at row 3, so the first sits 15 × RowHight up. boomRow starts at 8.
            go.transform.localPosition = new Vector3(Random.Range(-X, X), (i + initRow) * 5 * RowHight + 3 * Random.Range(-1f, 1f), 0);
            go.SetActive(true);
            booms.Add(go.transform);
        }

        coinRow = poolCount / 2;
        boomRow = poolCount / 10 + initRow;

        gameTime = float.MaxValue;

        coinsInRow = 0;
    }

    protected override void UpdateGame()
    {
        if (status != GameStatus.Runing) return;
        //skip ab die timer
        gameTime = float.MaxValue;

        base.UpdateGame();

        // Speed rises by 1/speedUpTime per second; starting from 8 at 0.1 per second, it reaches
        // 15 after 70 s.
        speed += Time.deltaTime / speedUpTime;
        if (speed > maxSpeed) speed = maxSpeed;
        coinParent.Translate(Vector3.down * speed * Time.deltaTime);
        boomParent.Translate(Vector3.down * speed * Time.deltaTime);

        foreach (var item in coins)
        {
            if(!item.gameObject.activeSelf || item.position.y < -10f)
            {
                // Rows are in the parents' local space. Because the parents keep moving down while
                // coinRow keeps rising, new rows land above the screen. coinsInRow alternates the
                // side and advances coinRow after every two coins.
                item.localPosition = new Vector3(coinsInRow % 2 == 0 ? Random.Range(-X, 0) : Random.Range(0, X), (coinRow+1) * RowHight + Random.Range(-1f, 1f), 0);
                coinsInRow++;
                if(coinsInRow>1)
                {
                    coinsInRow = 0;
                    coinRow++;
                }
                item.gameObject.SetActive(true);
            }

            // Fakes depth: scale goes from 1 at y -9.6 to 0.5 at y 9.6, and never drops below 0.5.
            item.localScale = Vector3.one * Mathf.Max(0.5f ,1- 0.5f * (item.position.y + Y) / (2 * Y));
        }
        foreach (var item in booms)
        {
            if (!item.gameObject.activeSelf || item.position.y < -10f)
            {
                // The bomb row advances before placement, so each recycled bomb goes one bomb row
                // beyond the last one.
                boomRow++;
                item.localPosition = new Vector3(coinsInRow % 2 == 0 ? Random.Range(-X, 0) : Random.Range(0, X), (boomRow+1) * 5 * RowHight + Random.Range(-1f, 1f), 0);
                item.gameObject.SetActive(true);
            }

            item.localScale = Vector3.one * Mathf.Max(0.5f, 1 - 0.5f * (item.position.y + Y) / (2 * Y));
        }

        // OnDrag clamps the role's y to ±Y, so its scale stays between 0.5 and 1 times RoleScale.
        role.localScale = Vector3.one * RoleScale * (1 - 0.5f * (role.position.y + Y) / (2 * Y));


    }

    void OnDrag(Gesture g)
    {
        if (status != GameStatus.Runing) return;
        var p = cam.ScreenToWorldPoint(g.Position);
        // Moves a fraction lerp of the way toward the finger on each drag event, then clamps the
        // result to the ±X, ±Y area.
        p = Vector3.Lerp(role.position, p, lerp);
        if (p.x > X) p.x = X;
        if (p.x < -X) p.x = -X;
        if (p.y > Y) p.y = Y;
        if (p.y < -Y) p.y = -Y;
        role.position = p;
    }
}
