using UnityEngine;

public class FlyBirdGame : AbsDieGame
{
    [SerializeField]
    GameObject player;
    [SerializeField]
    private FlyBird.FlyBirdSceneGenerate sceneGenerate;

    float currentInterval;

    [SerializeField]
    float upForce = 100;
    [SerializeField]
    float pressInterval = 1f;

    public void GenerateTest()
    {
        sceneGenerate.Init(levelHard, gameTime);
    }

    protected override void InitOnce()
    {
        player.GetComponent<PlayerTrigger>().overFun += GameOver;
        TimeOverGameResult = true;
        GesturesManager.Instance.OnHandleFingerDown += PressNumber;
    }

    protected override void UpdateGame()
    {
        if (status != GameStatus.Runing)
        {
            return;
        }
        sceneGenerate.UpdateScene(Time.deltaTime);

        if (sceneGenerate.IsRunAll())
        {
            GameOver(true);
        }

        if (currentInterval <= 0)
        {

        }
        else
        {
            currentInterval -= Time.deltaTime;
        }

    }

    protected override void ResetGame()
    {
        sceneGenerate.Init(levelHard, gameTime);
    }

    void PressNumber(FingerEvent e)
    {
        if (status != GameStatus.Runing)
        {
            return;
        }
        if (currentInterval <= 0)
        {
            currentInterval = pressInterval;
            player.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, upForce));
        }

    }

}
