/*
 * Shown when the locked island is tapped on the map: the best score against the score that
 * unlocks it. Once the best score reaches it, the island is unlocked and the map refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class _UnlockPanel : UIBasePanel
{
    public Text scoreTxt;
    public Button exitBtn;

    void Start()
    {
        exitBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.PopObject();
        });
    }

    public override void OnEnter(UI_Type uI_Type)
    {
        base.OnEnter(uI_Type);
        int best = GameContext.Instance.tophighscore;
        scoreTxt.text = best + "/" + GameContext.unlocklevelscores;
        if (best >= GameContext.unlocklevelscores)
        {
            GameRandomManager.Instance.StartNewGame(GameManager.GameEntry.Normal, 0);
            GameRandomManager.Instance.UnlockGame();
            UI_GamePanelButton.Instance.RefreshIsland();
        }
    }
}
